using UnityEngine;

namespace RalraLia.Ads
{
    /// <summary>
    /// Base for one ad network. Every virtual member does nothing here, so a provider that
    /// overrides nothing never reports a video ready and is never picked to play.
    /// </summary>
    public class AdsProvider
    {
        public CallbackOnVideoFinish callbackvideo;

        public AdsProvider()
        {
        }

        /// <summary>
        /// Initializ your ads provider
        /// </summary>
        public virtual void InitializeAds()
        {

        }

        public virtual bool IsVideoAvailable()
        {
            return false;
        }

        /// <summary>
        /// CheckInitilziation Ads
        /// </summary>
        public virtual void CheckInit()
        {

        }

        /// <summary>
        /// Play Ads 
        /// </summary>
        public virtual void PlayeVideo(CallbackOnVideoFinish afterWatch)
        {

        }

        /// <summary>
        /// Call method if watch are finish
        /// </summary>
        public virtual void OnWatchVideoFinish(bool isfinished)
        {
            // Null until a video has been played, and the result is then dropped.
            if (callbackvideo != null)
                callbackvideo(isfinished);
        }
    }
}
