/*
 * A string-keyed UI event hub. Each UIEventListener registers itself under its mEventID in Awake,
 * and UIEventManager.Notify fires the UnityEvent of every listener under that id, in registration
 * order.
 */
using UnityEngine;
using System.Collections.Generic;
using GFramework;
using UnityEngine.UI;
using System;

namespace RalraLia
{
    public class UIEventListener: MonoBehaviour
	{
		public string mEventID;
        public UnityEngine.Events.UnityEvent mOnEvent;

		void Awake()
		{
			// The key is taken once, here, so changing mEventID later does not move the listener.
			Singleton<UIEventManager>.instance.SubScribe(this);
		}

		public void Notify()
		{
			mOnEvent.Invoke();
		}
	}



	public class UIEventManager : Singleton<UIEventManager>
	{
		private Dictionary<string, List<UIEventListener>> mSubscribers = new Dictionary<string, List<UIEventListener>>();

		public void SubScribe(UIEventListener listener)
		{
			// Create new table entry if none for new type
			if (!mSubscribers.ContainsKey(listener.mEventID))
			{
				mSubscribers[listener.mEventID] = new List<UIEventListener>();
			}
			mSubscribers[listener.mEventID].Add(listener);
		}

		public void Notify(string eventID, System.Object sender = null, string callback = null, float delay = 0.0f)
		{
			if(!mSubscribers.ContainsKey(eventID))
			{
				return;
			}
            List<UIEventListener> aListenerList = mSubscribers[eventID];
			// Destroyed listeners are dropped, not notified.
			aListenerList.RemoveAll(listener => listener == null);
			// Several listeners can share one id. An id that was never registered returned above.
			for (int i = 0; i < aListenerList.Count; ++i)
			{
				aListenerList[i].Notify();
			}
		}
	}
}
