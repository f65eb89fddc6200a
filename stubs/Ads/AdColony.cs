// Stand-in for the AdColony ad SDK: videos available in configured zones; a shown video finishes on the next frame.
using System;
using UnityEngine.Advertisements;

public static class AdColony
{
	public delegate void VideoFinishedDelegate(bool ad_shown);

	/// <summary>Called (with true) when a shown video finishes; game code registers it.</summary>
	public static VideoFinishedDelegate OnVideoFinished;

	static string[] sZones;

	public static void Configure(string appVersion, string appId, params string[] zoneIds)
	{
		sZones = zoneIds ?? new string[0];
	}

	public static bool IsVideoAvailable(string zoneId)
	{
		return sZones != null && Array.IndexOf(sZones, zoneId) >= 0;
	}

	public static bool ShowVideoAd(string zoneId)
	{
		if (!IsVideoAvailable(zoneId))
			return false;
		AdVideoPlayer.Play("AdColony video " + zoneId, delegate
		{
			if (OnVideoFinished != null)
				OnVideoFinished(true);
		});
		return true;
	}
}
