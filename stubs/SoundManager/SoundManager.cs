// Stand-in for the SoundManager audio package: keeps mute and volume state and prints what it plays.
using System.Collections.Generic;
using UnityEngine;

public class SoundConnection
{
	public SoundConnection(string level, SoundManager.PlayMethod method, params AudioClip[] clips)
	{
		this.level = level;
		playMethod = method;
		soundsToPlay = new List<AudioClip>(clips ?? new AudioClip[0]);
	}

	public string level;
	public SoundManager.PlayMethod playMethod;
	public List<AudioClip> soundsToPlay;
}

public static class SoundManager
{
	public enum PlayMethod { ContinuousPlayThrough, OncePlayThrough, ShufflePlayThrough }

	public static bool MusicMuted { get; private set; }
	public static bool SFXMuted { get; private set; }
	public static float MusicVolume { get; private set; } = 1f;
	public static float SFXVolume { get; private set; } = 1f;

	public static SoundConnection CreateSoundConnection(string level, PlayMethod method, params AudioClip[] clips)
	{
		return new SoundConnection(level, method, clips);
	}

	public static void MuteMusic(bool toggle) { MusicMuted = toggle; }
	public static void MuteSFX(bool toggle) { SFXMuted = toggle; }
	public static void SetVolumeMusic(float volume) { MusicVolume = Mathf.Clamp01(volume); }
	public static void SetVolumeSFX(float volume) { SFXVolume = Mathf.Clamp01(volume); }

	/// <summary>
	/// Nothing is played: the clip and the mute or volume state are only written to the log, where
	/// SoundManager starts the music.
	/// </summary>
	public static void Play(AudioClip clip, bool loop = false)
	{
		Debug.Log("Sound: music " + (clip != null ? clip.name : "(none)") + (loop ? " looped" : "") + State(MusicMuted, MusicVolume));
	}

	public static void PlaySFX(string clipName, bool looping = false, float delay = 0f)
	{
		Debug.Log("Sound: sfx " + clipName + (looping ? " looped" : "") + (delay > 0f ? " after " + delay + " s" : "") + State(SFXMuted, SFXVolume));
	}

	static string State(bool muted, float volume)
	{
		return muted ? " (muted)" : " at volume " + volume.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture);
	}
}
