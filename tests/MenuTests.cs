/*
 * Checks the main menu and its popups through the same host commands, together with what the
 * profile and settings keep on disk. Tests click buttons by name, then compare mHost.Show's text,
 * fields of found components, or the UserProfile singleton. Restart rebuilds the scene without
 * deleting the data folder, so saved files survive it, unlike Boot. CaptureOut collects what
 * commands write to the console, where opened URLs and played sounds appear.
 */
using System;
using System.Collections.Generic;
using System.IO;
using GFramework;
using QuariRix.Config;
using RalraLia;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
	[Fact]
	public void BootShowsProfileFiguresAndLeague()
	{
		// 60 points is past the 50 needed for League 2 and short of 150, so that league's name
		// shows, with the sprite named league1.
		Boot(gold: 120, diamond: 7, points: 60);
		string screen = mHost.Show();
		Assert.Contains("MainMenuTopBar/LeaguePoint: 60", screen);
		Assert.Contains("MainMenuTopBar/Gold: 120", screen);
		Assert.Contains("MainMenuTopBar/Diamond: 7", screen);
		Assert.Contains("LeagueName: League 2", screen);
		Assert.Equal("league1", Find<MainMenuMatchContent>("MainMenuMatchContent").mLeagueIconImage.sprite.name);
	}

	/// <summary>A restart: the engine emptied and the scene built again, settings read back from the saved file.</summary>
	void Restart()
	{
		// No folder is deleted here, so unlike Boot the saved profile and settings files stay.
		Host.Reset();
		Singleton<GameSetting>.instance.mMusic = Singleton<GameSetting>.instance.mSound = 0;
		mHost.Boot();
	}

	static string CaptureOut(Action action)
	{
		// Console.Out is swapped for a StringWriter and put back in finally, so a failing command
		// still restores it for later tests.
		TextWriter old = Console.Out;
		StringWriter writer = new StringWriter();
		Console.SetOut(writer);
		try
		{
			action();
		}
		finally
		{
			Console.SetOut(old);
		}
		return writer.ToString();
	}

	[Fact]
	public void BottomBarBringsEachPageIntoPlaceAndHighlightsItsButton()
	{
		Boot();
		string[] tabs = { "MatchTab", "ShopTab", "CasinoTab" };
		string[] pages = { "MainMenuMatchContent", "MainMenuShopContent", "MainMenuSoccerContent" };
		// The first page's starting position is where a selected page is moved to. Pages are
		// visited in the order 2, 1, 0, so the last click brings page 0 back.
		Vector3 place = Find<Transform>(pages[0]).position;
		foreach (int page in new[] { 2, 1, 0 })
		{
			Run("click " + tabs[page]);
			for (int i = 0; i < 3; i++)
			{
				// For each tab, only the selected page sits at that place and only its button
				// shows the active background.
				Assert.Equal(i == page, place == Find<Transform>(pages[i]).position);
				MainMenuBottomButton button = Find<MainMenuBottomButton>(tabs[i]);
				Assert.Equal(i == page, button.mActiveBGImage.gameObject.activeSelf);
				Assert.Equal(i != page, button.mInactiveBGImage.gameObject.activeSelf);
			}
		}
	}

	[Fact]
	public void SettingsCycleLevelsKeepThemAndOpenAddresses()
	{
		Boot();
		// Each click steps a level from Off to Slow, Mid, High and back to Off. Starting from Off,
		// four rounds bring both back to Off.
		Run("wait 2.2", "click Setting");
		foreach (string level in new[] { "Slow", "Mid", "High", "Off" })
		{
			Run("click Music", "click SFX");
			Assert.Contains("PopupSetting/Music/Label: Music: " + level, mHost.Show());
			Assert.Contains("PopupSetting/SFX/Label: SFX: " + level, mHost.Show());
		}
		// Music once and SFX twice leaves Slow and Mid, which the restart must bring back. One
		// more click each then gives Mid and High.
		Run("click Music", "click SFX", "click SFX");
		Restart();
		// Open while the music starts, so its saved levels write the labels.
		Run("click Setting", "wait 2.2");
		Assert.Contains("Music/Label: Music: Slow", mHost.Show());
		Assert.Contains("SFX/Label: SFX: Mid", mHost.Show());
		Run("click Music", "click SFX");
		Assert.Contains("Music/Label: Music: Mid", mHost.Show());
		Assert.Contains("SFX/Label: SFX: High", mHost.Show());
		// Rating and Studio are checked by the OpenURL lines they print.
		string output = CaptureOut(() => Run("click Rating", "click Studio"));
		Assert.Contains("OpenURL https://play.google.com/store/apps/details?id=com.example.footballgame", output);
		Assert.Contains("OpenURL http://studio.example/", output);
	}

	[Fact]
	public void LeagueInfoMarksYoursAndLocksThoseAbove()
	{
		// 160 points reaches League 1 at 150 but not Super League at 300. So entry 2 is marked as
		// yours, and entries 3 and 4 are locked.
		Boot(points: 160);
		Run("click LeagueInfo");
		string[] names = { "League 3", "League 2", "League 1", "Super League", "Master League" };
		string[] points = { "0", "50", "150", "300", "500" };
		for (int i = 0; i < 5; i++)
		{
			LeagueContentInPopup league = Find<LeagueContentInPopup>("League" + i);
			Assert.Equal(names[i], league.mLeagueNameTxt.text);
			Assert.Equal(points[i], league.mPointToReachTxt.text);
			Assert.Equal(i == 2, league.mYourLeagueTxt.activeSelf);
			Assert.Equal(i > 2, league.mLockImage.activeSelf);
		}
	}

	[Fact]
	public void CrossingAThresholdShowsChangeLeagueBackInTheMenu()
	{
		// 40 points is below League 2's 50. Adding 20 makes 60, but the change popup only appears
		// once a match has been left and the menu is back.
		Boot(points: 40);
		Assert.Null(Find<PopupChangeLeague>("PopupChangeLeague"));
		Profile.AddLeaguePoint(20);
		StartMatch();
		Run("click Pause", "click Quit", "wait 0.5");
		PopupChangeLeague popup = Find<PopupChangeLeague>("PopupChangeLeague");
		Assert.NotNull(popup);
		Assert.Equal("League 2", popup.mLeagueNameTxt.text);
		Assert.Equal("league1", popup.mLeagueIconImage.sprite.name);
	}

	[Fact]
	public void ShopPacksNeedPaymentTradesNeedDiamondsUpgradeOpensPopup()
	{
		Boot(diamond: 15);
		// With 15 diamonds ConvertMediumPack changes nothing, and ConvertTinnyPack turns 10
		// diamonds into 100 gold. TinnyPack adds nothing until purchases complete, then adds 100
		// diamonds: 5 + 100 = 105.
		Run("click ShopTab", "click ConvertMediumPack");
		Assert.Equal(0, Profile.mGold);
		Assert.Equal(15, Profile.mDiamond);
		Run("click ConvertTinnyPack", "click TinnyPack");
		Assert.Equal(100, Profile.mGold);
		Assert.Equal(5, Profile.mDiamond);
		try
		{
			// The static flag is put back in finally so it does not carry into other tests.
			Unibiller.CompletePurchases = true;
			Run("click TinnyPack");
		}
		finally
		{
			Unibiller.CompletePurchases = false;
		}
		Assert.Equal(105, Profile.mDiamond);
		Run("click UpgradeMC");
		Assert.NotNull(Find<PopupUpgradeMC>("PopupUpgrade"));
	}

	[Fact]
	public void UpgradeCostsItsValueStopsAtMaxOrShortGoldAndReachesTheMatch()
	{
		Boot(gold: 10);
		// Strength starts at 5 and each step costs its current value. 10 gold pays one step of 5,
		// which leaves 5 gold, too little for the next step at 6.
		Run("click ShopTab", "click UpgradeMC", "click StrUpgrade", "click StrUpgrade");
		Assert.Equal(5, Profile.mGold);
		string screen = mHost.Show();
		Assert.Contains("PopupUpgrade/StrValue: 6/20", screen);
		Assert.Contains("PopupUpgrade/StrUpgrade/Price: 6", screen);
		Assert.Contains("PopupUpgrade/AgiValue: 5/20", screen);
		Profile.AddGold(995);
		// 16 clicks: the 14 steps from 6 to 20 cost 6 + 7 + ... + 19 = 175, leaving 825 gold, and
		// the last two clicks at 20/20 cost nothing.
		for (int i = 0; i < 16; i++)
		{
			Run("click StrUpgrade");
		}
		Assert.Contains("PopupUpgrade/StrValue: 20/20", mHost.Show());
		Assert.Equal(1000 - (6 + 19) * 14 / 2, Profile.mGold);
		// Closing the popup and starting a match carries the upgraded strength into the MC's
		// private mPlayerStr.
		Run("click btn_background", "click MatchTab", "click Play", "wait 0.5");
		Assert.Equal(20, Private<int>(Find<MainCharacter>("MC"), "mPlayerStr"));
	}

	[Fact]
	public void CasinoPaysSpinsAndStopsOnTheDrawnReward()
	{
		Boot(diamond: 15);
		Transform board = Find<CasinoBoard>("CasinoBoard").mBoardImage.transform;
		// The seed is set after Boot's own seed, so the same reward is drawn on every run.
		UnityEngine.Random.InitState(6);
		// Only one roll is paid: diamonds drop from 15 to 5, although Roll is clicked again a
		// second into the spin.
		Run("click CasinoTab", "click Roll", "wait 1", "click Roll");
		Assert.Equal(5, Profile.mDiamond);
		Assert.NotEqual(0f, board.localEulerAngles.z);
		// After 8 s the board has stopped, so its angle is unchanged one second later.
		Run("wait 8");
		float angle = board.localEulerAngles.z;
		Run("wait 1");
		Assert.Equal(angle, board.localEulerAngles.z);
		int reward = Private<int>(Find<CasinoBoard>("CasinoBoard"), "mRewardIndex");
		// The stop angle less reward × 45 is wrapped into -180..180. Adding 540 before the second
		// % turns C#'s negative remainders positive. For example, with angle 352 and reward 0:
		// (352 + 540) % 360 = 172, and 172 - 180 = -8, within ten degrees.
		Assert.InRange(((angle - reward * 45f) % 360 + 540) % 360 - 180, -10f, 10f);
		// Too few diamonds for another roll.
		Run("click Roll", "wait 1");
		Assert.Equal(5, Profile.mDiamond);
		Assert.Equal(angle, board.localEulerAngles.z);
	}

	[Fact]
	public void ProfileChangesAreThereAfterARestart()
	{
		Boot(gold: 50, diamond: 30, points: 10);
		// The conversion turns 10 diamonds into 100 gold, and the two upgrades together cost 10
		// gold. That gives 50 + 100 - 10 = 140 gold, 30 - 10 = 20 diamonds and 10 + 25 = 35
		// points.
		Run("click ShopTab", "click ConvertTinnyPack", "click UpgradeMC", "click AgiUpgrade", "click DexUpgrade");
		Profile.AddLeaguePoint(25);
		// A separate UserProfile loads the file, so these figures come from disk, not from the
		// singleton.
		UserProfile saved = new UserProfile();
		saved.Load();
		Assert.Equal(140, saved.mGold);
		Assert.Equal(20, saved.mDiamond);
		Assert.Equal(35, saved.mLeaguePoint);
		Assert.Equal(new[] { 0, 1, 1 }, new[] { saved.mOwnerCharacterUpdateInfo[0].UpdatedStr, saved.mOwnerCharacterUpdateInfo[0].UpdatedAgi, saved.mOwnerCharacterUpdateInfo[0].UpdatedDex });
	}

	[Fact]
	public void TopBarShowsProfileChanges()
	{
		Boot(gold: 5, diamond: 5, points: 5);
		// The first boot's top bar is destroyed; it is no longer notified.
		Restart();
		// After the restart, 5 + 40 = 45 gold, 5 - 3 = 2 diamonds and 5 + 12 = 17 points reach the
		// new top bar. The profile event's subscriber list holds only one listener.
		Profile.AddGold(40);
		Profile.PayDiamond(3);
		Profile.AddLeaguePoint(12);
		string screen = mHost.Show();
		Assert.Contains("MainMenuTopBar/LeaguePoint: 17", screen);
		Assert.Contains("MainMenuTopBar/Gold: 45", screen);
		Assert.Contains("MainMenuTopBar/Diamond: 2", screen);
		Assert.Single(Private<Dictionary<string, List<UIEventListener>>>(UIEventManager.instance, "mSubscribers")["UIEvent_Update_UserProfile"]);
	}

	[Fact]
	public void MusicPlaysAtSavedLevelsAboutTwoSecondsAfterBoot()
	{
		Boot();
		// Levels 2 and 1 are saved before the restart. Music starts between 1.8 and 2.2 s after
		// boot and is muted until then; after that, music plays at volume 0.5 and sound effects at
		// 0.2.
		Singleton<GameSetting>.instance.mMusic = 2;
		Singleton<GameSetting>.instance.mSound = 1;
		Singleton<GameSetting>.instance.Save();
		Restart();
		Assert.DoesNotContain("Sound: music", CaptureOut(() => Run("wait 1.8")));
		Assert.True(SoundManager.MusicMuted);
		Assert.Contains("Sound: music music looped", CaptureOut(() => Run("wait 0.4")));
		Assert.False(SoundManager.MusicMuted || SoundManager.SFXMuted);
		Assert.Equal(0.5f, SoundManager.MusicVolume);
		Assert.Equal(0.2f, SoundManager.SFXVolume);
	}
}
