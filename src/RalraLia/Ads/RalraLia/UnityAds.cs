/*
 * Adapts Unity Ads to AdsProvider. It initializes the SDK, retries initialization whenever
 * availability is queried, and on play maps the ad's show result to a finished flag passed to the
 * stored callback.
 */
using UnityEngine;
using UnityEngine.Advertisements;

namespace RalraLia.Ads.RalraLia
{
    public class UnityAds : AdsProvider
    {
        public UnityAds()
        {
        }

        public override void InitializeAds()
        {
            Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID");
        }

        public override bool IsVideoAvailable()
        {
            // Re-running the check here retries initialization each time the manager polls for a
            // ready video, so an earlier failed start does not leave this provider unusable.
            CheckInit();
            if (Advertisement.IsReady())
            {
                return true;
            }

            return false;
        }

        public override void CheckInit()
        {
            if (!Advertisement.isInitialized)
            {
                Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID");
            }
        }

        public override void PlayeVideo(CallbackOnVideoFinish afterwatch)
        {
            if (Advertisement.IsReady())
            {
                ShowOptions Options = new ShowOptions();
                Options.resultCallback = delegate (ShowResult result)
                {
                    // Only ShowResult.Finished counts as watched, so skipped or failed results
                    // report false.
                    switch (result)
                    {
                        case ShowResult.Finished:
                            OnWatchVideoFinish(true);
                            break;
                        default:
                            OnWatchVideoFinish(false);
                            break;
                    }
                };
                Advertisement.Show(null, Options);
                callbackvideo = afterwatch;
            }
            else
            {
                Debug.Log("Not have Video");
            }
        }
    }
}
