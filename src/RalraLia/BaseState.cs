using System.Collections.Generic;
using UnityEngine;
using GFramework;

namespace RalraLia
{
	/// <summary>
	/// One screen of the game: an optional menu (mUIMenuName, a prefab under Prefabs/UI/Menu) and the
	/// prefabs a LoadingState loads before it (mPrefabsList).
	/// </summary>
	public class BaseState
	{
		protected string mUIMenuName;
		public List<string> mPrefabsList = new List<string>();
		protected BaseMenu mUIMenu;

		public BaseMenu GetMenu()
		{
			return mUIMenu;
		}

		/// <summary>
		/// Makes the menu under UIManager's menu group and makes it the current menu.
		/// </summary>
		public virtual bool Init()
		{
			if (!string.IsNullOrEmpty(mUIMenuName))
			{
				mUIMenu = SingletonMono<MenuManager>.instance.GetMenu(mUIMenuName);
				mUIMenu.transform.SetParent(SingletonMono<UIManager>.instance.mMenuGroup, false);
				SingletonMono<MenuManager>.instance.mCurrentMenu = mUIMenu;
			}
			return true;
		}

		/// <summary>
		/// Runs while this state is still current: every popup is popped first (a popup's OnDisable
		/// may still talk to this state), then the menu is destroyed.
		/// </summary>
		public virtual void Destroy()
		{
			SingletonMono<PopUpManager>.instance.PopAllPopup();
			if (mUIMenu != null)
			{
				Object.Destroy(mUIMenu.gameObject);
				mUIMenu = null;
			}
		}

		public virtual void Update(float dt)
		{
		}
	}
}
