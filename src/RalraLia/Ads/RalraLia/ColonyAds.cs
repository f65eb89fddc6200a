/*
 * Adapts the AdColony SDK to AdsProvider for a single zone. InitializeAds configures the SDK and
 * hooks its finish event. PlayeVideo shows an ad and stores the caller's callback. The SDK's
 * finish event then passes the shown flag through OnWatchVideoFinish to that callback.
 */
using UnityEngine;
using UnityEngine.UI;

namespace RalraLia.Ads.RalraLia
{
    public class ColonyAds : AdsProvider
    {
        private const string appID = "YOUR_ADCOLONY_APP_ID";
        private const string zoneID = "YOUR_ADCOLONY_ZONE_ID";

        public Text debugtext;

        public override void InitializeAds()
        {
            AdColony.Configure("version:1.0,store:google", appID, new string[] { zoneID });
            // Without this hookup, the callback stored by PlayeVideo would never be reached for
            // AdColony ads.
            AdColony.OnVideoFinished = OnVideoFinished;
        }

        /// <summary>
        /// Reports the video as watched to the end only when ad_shown says it was shown.
        /// </summary>
        void OnVideoFinished(bool ad_shown)
        {
            OnWatchVideoFinish(ad_shown);
        }

        public override bool IsVideoAvailable()
        {
            if (AdColony.IsVideoAvailable(zoneID))
            {
                return true;
            }

            return false;
        }

        public override void CheckInit()
        {
        }

        public override void PlayeVideo(CallbackOnVideoFinish afterWatch)
        {
            if (AdColony.IsVideoAvailable(zoneID))
            {
                AdColony.ShowVideoAd(zoneID);
                // The stored callback stays in place until a later successful play replaces it.
                callbackvideo = afterWatch;
            }
            else
            {
                Debug.Log("Video Not Available");
            }
        }
    }
}
