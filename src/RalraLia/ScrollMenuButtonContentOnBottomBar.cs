/*
 * A bottom-bar button that asks its owning ScrollMenu to show page mContentIndex. mOwner is read
 * at click time, so ScrollMenu.Init can set it after Start.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

namespace RalraLia
{
	public class ScrollMenuButtonContentOnBottomBar : MonoBehaviour
	{
		public int mContentIndex;
		public Button mButton;
		public ScrollMenu mOwner;
		public Image mInactiveBGImage;
		public Image mActiveBGImage;
		void Start()
		{
			mButton.onClick.AddListener(() => { mOwner.SetActiveContent(mContentIndex); });
		}
	}
}
