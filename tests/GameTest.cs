using System;
using System.IO;
using System.Reflection;
using GFramework;
using RalraLia;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Base of every test: one data folder for the run, and the host booted on a profile of the test's own.
/// </summary>
public class GameTest
{
	protected static readonly string sDataPath = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
	protected GameHost mHost = new GameHost();

	static GameTest()
	{
		Environment.SetEnvironmentVariable("GAME_DATA_PATH", sDataPath);
	}

	/// <summary>
	/// As a first start on a machine whose saved profile holds these values.
	/// </summary>
	protected void Boot(int gold = 0, int diamond = 0, int points = 0)
	{
		Host.Reset();
		UnityEngine.Random.InitState(7);
		if (Directory.Exists(sDataPath))
		{
			Directory.Delete(sDataPath, true);
		}
		UserProfile profile = Singleton<UserProfile>.instance;
		profile.mGold = gold;
		profile.mDiamond = diamond;
		profile.mLeaguePoint = points;
		profile.mOwnerCharacterUpdateInfo.Clear();
		profile.Save();
		Singleton<GameSetting>.instance.mMusic = 0;
		Singleton<GameSetting>.instance.mSound = 0;
		// A new process has not placed the player in a league yet.
		typeof(LeagueManager).GetField("mCurrentLeague", BindingFlags.NonPublic | BindingFlags.Instance)
			.SetValue(Singleton<LeagueManager>.instance, LeagueManager.eLeagueType.ELT_COUNT);
		mHost.Boot();
	}

	protected string Run(params string[] commands)
	{
		string output = "";
		foreach (string command in commands)
		{
			output += mHost.Execute(command) + "\n";
		}
		return output;
	}

	protected T Find<T>(string name) where T : class
	{
		return mHost.Find<T>(name);
	}

	protected static T Private<T>(object obj, string field)
	{
		for (Type type = obj.GetType(); type != null; type = type.BaseType)
		{
			FieldInfo info = type.GetField(field, BindingFlags.NonPublic | BindingFlags.Instance);
			if (info != null)
			{
				return (T)info.GetValue(obj);
			}
		}
		throw new ArgumentException(field);
	}

	protected static UserProfile Profile
	{
		get { return Singleton<UserProfile>.instance; }
	}

	protected static ActionPhaseState Match
	{
		get { return GameStateManager.instance.CurrentState as ActionPhaseState; }
	}

	/// <summary>
	/// Play, then the tap on the countdown and its three numbers.
	/// </summary>
	protected void StartMatch()
	{
		Run("click Play", "wait 0.2", "click Countdown", "wait 3.2");
		Assert.Equal(ActionPhaseState.eAPGameplay.APG_PlayGame, Match.GameplayState);
	}
}
