/*
 * Chooses among the registered video ad providers. Start creates one provider per entry of the
 * priority list and initializes each. PlayeVideo and IsReadyVideo then scan the providers in that
 * same order, and the first provider that reports a ready video wins.
 */
using UnityEngine;
using System.Collections.Generic;
using RalraLia.Ads.RalraLia;

namespace RalraLia.Ads
{
	public class AdsManager : GFramework.SingletonMono<AdsManager>
	{

		private List<AdsProvider> mListAvailableAds;

		private enum LISTADS
		{ 
			UNITYADS = 0,
			COLONYADS = 1
		}

		private List<LISTADS> mListAds;

		public AdsManager()
		{
            // The order of entries sets provider priority, because Start adds providers in this
            // order and the scans below stop at the first ready one.
            mListAds = new List<LISTADS> ();
            mListAds.Add (LISTADS.UNITYADS);
            mListAds.Add (LISTADS.COLONYADS);

			mListAvailableAds = new List<AdsProvider>();
		}


		// Use this for initialization
		void Start () {
            //Init All List
            foreach (LISTADS ads in mListAds) {
				switch (ads) {
				case LISTADS.UNITYADS:
					mListAvailableAds.Add(new UnityAds());
					break;
				case LISTADS.COLONYADS:
					mListAvailableAds.Add(new ColonyAds());
					break;
				}
			}

            //Initialze Ads
            foreach (AdsProvider provider in mListAvailableAds) {
				provider.InitializeAds();
			}
		}
		
		void CheckVideoAgain () 
		{
			foreach (AdsProvider provider in mListAvailableAds) {
				provider.CheckInit ();
			}
		}

		public void PlayeVideo(CallbackOnVideoFinish afterWatch)
		{
			// With both providers ready, the UnityAds one plays because it was added first. With
			// none ready, only the log line runs and afterWatch is never called.
			foreach (AdsProvider provider in mListAvailableAds) {
				if(provider.IsVideoAvailable())
				{
					provider.PlayeVideo(afterWatch);
					return;
				}
			}

			Debug.Log ("Nothing Ads Available");
		}

		public bool IsReadyVideo()
		{
			foreach (AdsProvider provider in mListAvailableAds) {
				if(provider.IsVideoAvailable())
				{
					return true;
				}
			}

			return false;
		}
	}
}
