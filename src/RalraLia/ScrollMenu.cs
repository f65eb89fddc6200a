/*
 * A menu of side-by-side pages with a top bar and a bottom bar of page buttons. PreLoad must run
 * first: it loads the bar and page prefabs from Resources. Init then instantiates them, places the
 * pages one mContentSize apart and links the bottom buttons back to this menu. SetActiveContent
 * changes page by sliding every page by the distance between the old and new index, then updates
 * the bottom-bar images.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using GFramework;

namespace RalraLia
{
	public class ScrollMenu : BaseMenu
	{
		public string mScrollMenuTopBarPrefabPath;
		public string mScrollMenuBottomBarPrefabPath;
		public string[] mMiddleContentsPrefabPath;
		private ScrollMenuTopBar mScrollMenuTopBar;
		private ScrollMenuBottomBar mScrollMenuBottomBar;
		public Transform mScrollMenuMiddleContentGroup;
		private List<ScrollMenuMiddleContent> mMiddleContentList = new List<ScrollMenuMiddleContent>();
		private List<ScrollMenuMiddleContent> mMiddleContentPrefabs = new List<ScrollMenuMiddleContent>();
		public int mDefaultContent = 0;
		public bool mHaveButtonContentInBottomBar = true;
		/// <summary>
		/// Gap between page origins. Init replaces this default with 1.5 times the UI canvas width.
		/// </summary>
		private float mContentSize = 1000;
		/// <summary>
		/// Index of the page now at the origin. It starts at 0, where Init places the first page.
		/// </summary>
		private int mCurrentContent;

		public void PreLoad()
		{
			mScrollMenuTopBar = Resources.Load<ScrollMenuTopBar>("Prefabs/UI/Menu/" + mScrollMenuTopBarPrefabPath);
			mScrollMenuBottomBar = Resources.Load<ScrollMenuBottomBar>("Prefabs/UI/Menu/" + mScrollMenuBottomBarPrefabPath);
			for (int i = 0; i < mMiddleContentsPrefabPath.Length;++i )
			{
				mMiddleContentPrefabs.Add(Resources.Load<ScrollMenuMiddleContent>("Prefabs/UI/Menu/" + mMiddleContentsPrefabPath[i]));
			}
		}
		public void Init()
		{
			mContentSize = SingletonMono<UIManager>.instance.GetUIScreenSize().x*1.5f;
			// The prefab reference in this field is replaced by its instance, so Init expects
			// PreLoad to have filled it.
			mScrollMenuTopBar = Object.Instantiate<ScrollMenuTopBar>(mScrollMenuTopBar);
			mScrollMenuTopBar.gameObject.transform.SetParent(transform, false);
			mScrollMenuBottomBar = Object.Instantiate<ScrollMenuBottomBar>(mScrollMenuBottomBar);
			mScrollMenuBottomBar.gameObject.transform.SetParent(transform, false);
			float aOffset = 0;
			for (int i = 0; i < mMiddleContentPrefabs.Count; ++i )
			{
				ScrollMenuMiddleContent aContent = Object.Instantiate<ScrollMenuMiddleContent>(mMiddleContentPrefabs[i]);
				aContent.gameObject.transform.SetParent(mScrollMenuMiddleContentGroup, false);
				// Page i starts i * mContentSize to the right, so on an 800-wide canvas the pages
				// sit at 0, 1200 and 2400.
				aContent.gameObject.transform.position += new Vector3(aOffset, 0);
				aOffset += mContentSize;
				mMiddleContentList.Add(aContent);
			}
			// The prefab list is emptied once its pages exist, so calling Init again adds no pages
			// unless PreLoad runs first.
			mMiddleContentPrefabs.Clear();



			if (mHaveButtonContentInBottomBar)
			{
				for (int i = 0; i < mScrollMenuBottomBar.mButtons.Length; ++i )
				{
					mScrollMenuBottomBar.mButtons[i].mOwner = this;
				}
			}
			SetActiveContent(mDefaultContent);
			
		}

		public void SetActiveContent(int index)
		{
			// Out-of-range indices and the page already shown are ignored.
			if (index < 0 || index >= mMiddleContentList.Count)
			{
				return;
			}
			if(mCurrentContent == index)
			{
				return;
			}
			for (int i = 0; i < mMiddleContentList.Count;++i )
			{
				ScrollMenuMiddleContent aContent = mMiddleContentList[i];
				// Every page moves by (old - new) * mContentSize. Going from page 0 to page 2 with
				// size 1200 shifts all pages by -2400, so page 2 lands where page 0 was.
				aContent.gameObject.transform.position += new Vector3((mCurrentContent - index) * mContentSize, 0);
			}
			if(mHaveButtonContentInBottomBar)
			{
				for (int i = 0; i < mScrollMenuBottomBar.mButtons.Length; ++i)
				{
					if (mScrollMenuBottomBar.mButtons[i].mActiveBGImage!= null)
					{
				
						// The images follow the button's position in the array, not its
						// mContentIndex.
						mScrollMenuBottomBar.mButtons[i].mActiveBGImage.gameObject.SetActive(i == index);

					}
					if (mScrollMenuBottomBar.mButtons[i].mInactiveBGImage != null)
					{
					
						mScrollMenuBottomBar.mButtons[i].mInactiveBGImage.gameObject.SetActive(i != index);
					}
				}

			
			}
			mCurrentContent = index;
		}

		void Update()
		{
		}
	}
}
