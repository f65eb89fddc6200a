/*
 * Keeps one hidden, live instance of each popup, created on first use under UIManager's popup
 * group, and a stack of the popups being shown. PushPopup loads the popup if needed, pushes it and
 * shows it. PopPopup closes the top popup and can also destroy its cached instance. UnLoad and
 * UnLoadAll destroy cached instances.
 */
using GFramework;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace RalraLia
{
	public class PopUpManager : SingletonMono<PopUpManager>
	{
		Stack<PopupBase> mStack = new Stack<PopupBase>();

		Dictionary<string, GameObject> mPreLoad = new Dictionary<string, GameObject>();


		public void PushPopup(string namepopup)
		{
			if (!mPreLoad.ContainsKey(namepopup))
			{
				PreLoad(namepopup);
			}
			// The stack holds the cached instance itself, so pushing the same name twice pushes
			// the same object twice.
			mStack.Push(mPreLoad[namepopup].GetComponent<PopupBase>());
			mStack.Peek().Show();
		}

		public void PopPopup(bool isUnload = false)
		{
			if (mStack.Count <= 0)
			{
				return;
			}
			PopupBase aPopup = mStack.Pop();
			aPopup.Close();
			if (isUnload)
			{
				// This destroys the shared instance, so a later push of this name builds a new
				// one.
				UnLoad(aPopup.GetPopupName());
			}
		}

		public void PopAllPopup(bool isUnload = false)
		{
			while (mStack.Count > 0)
			{
				PopPopup(isUnload);
			}
		}

		public PopupBase GetCurrentPopup()
		{
			if (mStack.Count > 0)
			{
				return mStack.Peek();
			}
			return null;
		}

		public void PreLoad(string popupName)
		{
			if (mPreLoad.ContainsKey(popupName))
			{
				return;
			}
			var aPopupPrefab = Resources.Load<GameObject>("Prefabs/UI/Popup/" + popupName);
			if (aPopupPrefab != null)
			{
				GameObject aPopup = Object.Instantiate<GameObject>(aPopupPrefab);
				aPopup.transform.SetParent(UIManager.instance.mPopupGroup,false);
				aPopup.SetActive(false);
				aPopup.GetComponent<PopupBase>().Init();
				
				mPreLoad.Add(popupName, aPopup);
			}
		}

		public void UnLoadAll()
		{
			foreach (var item in mPreLoad)
			{
				Destroy(item.Value);
			}
			mPreLoad.Clear();
		}

		public void UnLoad(string popupName)
		{
			if (mPreLoad.ContainsKey(popupName))
			{
				Destroy(mPreLoad[popupName]);
				mPreLoad.Remove(popupName);
			}
		}
	}
}
