/*
 * Provides the canvas size and the popup and menu parent transforms. mCanvasTransform is set in
 * Start, so the size methods need Start to have run.
 */
using GFramework;
using UnityEngine;
using RalraLia;
using UnityEngine.UI;

namespace RalraLia
{
	public class UIManager : SingletonMono<UIManager>
	{
		public Transform mPopupGroup;
		public Transform mMenuGroup;
		private RectTransform mCanvasTransform;

		void Start()
		{
			mCanvasTransform = gameObject.GetComponent<RectTransform>();
		}

		public Vector2 WorldToUICanvasPos(Vector3 _pos)
		{
			Vector3 pos = Camera.main.WorldToViewportPoint(_pos);
			// The viewport centre maps to the canvas origin: viewport (0.75, 0.5) on an 800x600
			// canvas gives (200, 0).
			return new Vector2((pos.x - 0.5f) * mCanvasTransform.sizeDelta.x, (pos.y - 0.5f) * mCanvasTransform.sizeDelta.y);
		}
		
		public Vector2 GetUIScreenSize()
		{
			return mCanvasTransform.sizeDelta;
		}

    }
}
