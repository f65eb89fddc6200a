// Stand-in for the Unity Ads SDK (UnityEngine.Advertisements): ready once initialised; a shown video finishes on the next frame.
using System;
using System.Collections.Generic;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback { get; set; }
	}

	public static class Advertisement
	{
		/// <summary>Test switch: false makes IsReady answer false.</summary>
		public static bool HasVideos = true;

		/// <summary>Set by Initialize; tests may clear it.</summary>
		public static bool isInitialized { get; set; }

		public static void Initialize(string gameId, bool testMode = false)
		{
			isInitialized = true;
		}

		public static bool IsReady(string placementId = null)
		{
			return isInitialized && HasVideos;
		}

		public static void Show(string placementId = null, ShowOptions options = null)
		{
			ShowResult result = IsReady(placementId) ? ShowResult.Finished : ShowResult.Failed;
			AdVideoPlayer.Play("Unity Ads video " + (placementId ?? "(default)"), delegate
			{
				if (options != null && options.resultCallback != null)
					options.resultCallback(result);
			});
		}
	}

	/// <summary>Plays the stand-in ad videos: each finishes in the frame after it was shown.</summary>
	internal class AdVideoPlayer : MonoBehaviour
	{
		static AdVideoPlayer sInstance;
		readonly List<KeyValuePair<int, Action>> mPlaying = new List<KeyValuePair<int, Action>>();

		internal static void Play(string what, Action onFinish)
		{
			if (sInstance == null)
				sInstance = new GameObject("[AdVideo]").AddComponent<AdVideoPlayer>();
			Debug.Log("Ad: showing " + what);
			sInstance.mPlaying.Add(new KeyValuePair<int, Action>(Time.frameCount, onFinish));
		}

		void Update()
		{
			foreach (KeyValuePair<int, Action> v in mPlaying.ToArray())
			{
				if (v.Key < Time.frameCount)
				{
					mPlaying.Remove(v);
					v.Value();
				}
			}
		}
	}
}
