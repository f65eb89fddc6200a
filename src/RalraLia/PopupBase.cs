using UnityEngine;
using UnityEngine.UI;
using GFramework;

namespace RalraLia
{
	/* Base class for popup. */
	public class PopupBase : MonoBehaviour
	{
		public string mPopupName;
		public bool mCanCloseWhenTouchOutside = true; // Close popup when touching outside
		protected Button mButtonClose;

		public virtual void Init()
		{
			
		}

		private void Awake()
		{
			/* ButtonBackground is very important to popup that get focus from user. 
			**  Make popup non-click penetrable and more
			*/
			GameObject btnGo = MonoBehaviour.Instantiate (Resources.Load ("Prefabs/UI/Popup/btn_background")) as GameObject;
			if (btnGo != null) {
				btnGo.transform.SetParent (base.gameObject.transform, false);
				mButtonClose = btnGo.GetComponent<UnityEngine.UI.Button> ();
				mButtonClose.onClick.AddListener (() => {
					OnButtonClose ();
				});
				
				// The flag is read only here in Awake, so it must be set beforehand, for example
				// in the prefab.
				mButtonClose.interactable = mCanCloseWhenTouchOutside;

				// As first sibling the backdrop draws behind the popup content, so it only
				// receives taps that miss the content.
				mButtonClose.gameObject.transform.SetAsFirstSibling ();
			}
		}
	
		public virtual void Show()
		{
			gameObject.SetActive (true);
		}

		public virtual void Close()
		{
			gameObject.SetActive (false);
		}

		public virtual void OnButtonClose()
		{
			PopUpManager.instance.PopPopup (false);
		}
			
		public string GetPopupName()
		{
			return mPopupName;
		}

		/* For back key */
		public virtual void OnBackKey()
		{
			// The back key closes the popup even when closing by tapping outside is disabled.
			OnButtonClose ();
		}
	}
}
