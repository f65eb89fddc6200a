/*
 * Caches menu prefabs by name from Resources under Prefabs/UI/Menu. GetMenu returns a fresh
 * instance on each call, loading the prefab on first use.
 */
using GFramework;
using System.Collections.Generic;

namespace RalraLia
{
	public class MenuManager : SingletonMono<MenuManager>
	{
		public BaseMenu mCurrentMenu;
		private Dictionary<string, BaseMenu> mPreLoad = new Dictionary<string, BaseMenu>();
		
		public void PreLoad(string menuName)
		{
			if(mPreLoad.ContainsKey(menuName))
			{
				return;
			}
			BaseMenu aPrefabMenu = UnityEngine.Resources.Load<BaseMenu>("Prefabs/UI/Menu/" + menuName);
			mPreLoad[menuName] = aPrefabMenu;

		}
		
		public BaseMenu GetMenu(string menuName)
		{
			if(!mPreLoad.ContainsKey(menuName))
			{
				PreLoad(menuName);
			}

			// Each call makes a new copy. The cache keeps only the prefab, not a live menu.
			return UnityEngine.Object.Instantiate<BaseMenu>(mPreLoad[menuName]);
		}

		public BaseMenu GetCurrentMenu()
		{
			return mCurrentMenu;
		} 
	}
}
