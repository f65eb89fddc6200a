/*
 * Drives whole matches through the host's commands and frame stepping, then checks match state,
 * profile rewards and scene objects. Each test boots a fresh profile with Boot and usually enters
 * play with StartMatch. From there it either runs timed commands through Run, or calls mHost.Frame
 * in bounded loops that stop early once a condition holds. StartMatchHoldingTheBall and SpawnWave
 * set up the common starting points: a ball already held, or one wave's enemy in play. Private
 * reads non-public fields such as hit points and flags by reflection.
 */
using System.Collections.Generic;
using QuariRix;
using RalraLia;
using QuariRix.Config.Skill;
using QuariRix.Skill;
using UnityEngine;
using Xunit;

public class MatchTests : GameTest
{
	[Fact]
	public void MatchIsWonAfterTheLastWaveAndASecondMatchStarts()
	{
		// The match starts at ten points. The win later raises them to 20 and gold from 0 to 20,
		// so one win here is worth ten points and twenty gold.
		Boot(points: 10);
		StartMatch();
		string screen = mHost.Show();
		Assert.Contains("InGameHUD/Time: 01:2", screen);
		Assert.Contains("InGameHUD/Wave: Wave: 1/3", screen);
		// Each banner text is kept once, in the order it is first seen, so a banner that stays up
		// over many frames counts only once.
		List<string> banners = new List<string>();
		int enemies = 0;
		// At most 900 frames, stopping as soon as the match leaves APG_PlayGame. enemies counts
		// frames in which any enemy existed; because all are destroyed in that same frame, each
		// wave adds exactly one, giving 3.
		for (int i = 0; i < 900 && Match.GameplayState == ActionPhaseState.eAPGameplay.APG_PlayGame; i++)
		{
			ShowTextEffect banner = Object.FindObjectOfType<ShowTextEffect>();
			if (banner != null && !banners.Contains(banner.mContentTxt.text))
			{
				banners.Add(banner.mContentTxt.text);
			}
			if (Object.FindObjectsOfType<BaseEnemy>().Length > 0)
			{
				enemies++;
				// The player's part: the wave is cleared.
				EnemiesManager.instance.DestroyAllEnemy();
			}
			mHost.Frame();
		}
		Assert.Equal(new string[] { "Wave 1/3", "Wave 2/3", "Final Wave" }, banners);
		Assert.Equal(3, enemies);
		Run("wait 0.2");
		Assert.Contains("PopupComplete/Result: Win", mHost.Show());
		Assert.Equal(20, Profile.mGold);
		Assert.Equal(20, Profile.mLeaguePoint);
		// OK leads back to the main menu, whose top bar shows the gold won. A second StartMatch
		// then proves that a new match begins with a fresh timer.
		Run("click OK", "wait 0.2");
		Assert.Contains("MainMenuTopBar/Gold: 20", mHost.Show());
		StartMatch();
		Assert.Contains("InGameHUD/Time: 01:2", mHost.Show());
	}

	[Fact]
	public void LosingOnTimeTakesTwentyPercentOfThePointReward()
	{
		Boot(points: 40);
		StartMatch();
		// Ninety seconds outlasts the timer, which showed 01:2x at the start, so play ends on
		// time. A win is worth ten points and twenty percent of that is 2, so 40 less 2 leaves 38,
		// and no gold or diamonds are paid.
		Run("wait 90");
		Assert.Equal(0, Profile.mGold + Profile.mDiamond);
		Assert.Contains("PopupComplete/Result: Lose", mHost.Show());
		Assert.Contains("PopupComplete/LeaguePoint: -2", mHost.Show());
		Assert.Equal(38, Profile.mLeaguePoint);
	}

	[Fact]
	public void JoystickMovesThePlayerWhoTakesAndCarriesTheBall()
	{
		Boot();
		StartMatch();
		MainCharacter mc = Match.GetMC();
		Ball ball = Match.GetBall();
		// A ball that was never held, set rolling as by a collision, rolls and spins.
		ball.GetComponent<Rigidbody2D>().velocity = new Vector2(5, 0);
		Run("wait 0.1");
		// The spin shows as a non-zero z angle on the child sprite, not on the ball's own
		// transform.
		Assert.NotEqual(0f, ball.GetComponentInChildren<SpriteRenderer>().transform.localEulerAngles.z);
		ball.ResetForce();
		// Full right stick for three seconds, then released. By then the player has passed x = 3,
		// has taken the ball on the way and carries it in front, and the camera has followed away
		// from the origin.
		Run("axis 1 0", "wait 3", "axis 0 0");
		Assert.True(mc.transform.position.x > 3);
		Assert.Same(mc, ball.Holder);
		Assert.True(ball.transform.position.x > mc.transform.position.x);
		Assert.True(Camera.main.transform.position.x > 0);
		// The camera's first child is the arrow. It is hidden while the player holds the ball
		// nearby. Once the ball is dropped and moved to x = -20, the arrow shows, turned to 180
		// degrees (pointing left), checked to one decimal place.
		GameObject arrow = Camera.main.transform.GetChild(0).gameObject;
		Assert.False(arrow.activeSelf);
		ball.Holder = null;
		ball.transform.position = new Vector3(-20, 0, 0);
		Run("wait 0.1");
		Assert.True(arrow.activeSelf);
		Assert.Equal(180, arrow.transform.eulerAngles.z, 1);
	}

	/// <summary>
	/// A match in play, with the player walked onto the ball.
	/// </summary>
	Ball StartMatchHoldingTheBall()
	{
		Boot();
		StartMatch();
		// One second of right stick reaches the ball from the kick-off place. The assert stops any
		// test that needs a held ball from going on without one.
		Run("axis 1 0", "wait 1", "axis 0 0");
		Assert.Same(Match.GetMC(), Match.GetBall().Holder);
		return Match.GetBall();
	}

	[Fact]
	public void HeldKickSendsTheBallAlongTheAimThenCoolsDown()
	{
		Ball ball = StartMatchHoldingTheBall();
		// The button is pressed, held half a second and released over itself, which casts the
		// kick. Right after the release, the button reports that it cannot trigger.
		Run("down ButtonCooldown#2", "wait 0.5", "up ButtonCooldown#2");
		ButtonWithHoldValue kick = Find<ButtonWithHoldValue>("ButtonCooldown#2");
		Assert.False(kick.CanTriggered());
		// This is the ball's x at release. A second later it has left the player and travelled
		// more than 2 units further right.
		float start = ball.transform.position.x;
		Run("wait 1");
		Assert.Null(ball.Holder);
		Assert.True(ball.transform.position.x > start + 2);
		// Without the ball the kick cannot be cast: its button greys.
		Assert.False(kick.CanTriggered());
		// Once the ball has stopped, the kicker takes it again on the first touch.
		Run("wait 2", "axis 1 0", "wait 3", "axis 0 0");
		Assert.Same(Match.GetMC(), ball.Holder);
	}

	[Fact]
	public void ReleaseOutsideCancelsTheKick()
	{
		StartMatchHoldingTheBall();
		// cancel releases the press outside the button. A second later the ball is still held and
		// the player is idle, so no kick was made.
		Run("down ButtonCooldown#2", "wait 0.3", "cancel ButtonCooldown#2", "wait 1");
		Assert.Same(Match.GetMC(), Match.GetBall().Holder);
		Assert.Equal(Player.ePlayerState.EPS_IDLE, Match.GetMC().GetPlayerCurrentState());
	}

	[Fact]
	public void SuperBallKicksHardAndShrinksTheBall()
	{
		Ball ball = StartMatchHoldingTheBall();
		// The kick is held meanwhile.
		Run("down ButtonCooldown#2", "down ButtonCooldown#3", "up ButtonCooldown#3");
		// Frames are stepped one at a time, at most 100, until the super kick takes the ball from
		// its holder, so the checks below see the very start of its flight.
		for (int i = 0; i < 100 && ball.Holder != null; i++)
		{
			mHost.Frame();
		}
		Assert.Equal(new Vector3(0.4f, 0.4f, 1), ball.mTargetScale);
		// One more frame is stepped before the speed is read. The assert message prints the
		// velocity if the check fails.
		mHost.Frame();
		// A normal kick after the same short press leaves at about 4.
		Assert.True(ball.GetVelocity().magnitude > 10, ball.GetVelocity().ToString());
		Assert.NotNull(ball.OnHitEffectList);
		// The held kick lost its ball: it is cancelled, and its release casts nothing.
		Run("wait 0.1", "up ButtonCooldown#2", "wait 0.1");
		Assert.Equal(Player.ePlayerState.EPS_IDLE, Match.GetMC().GetPlayerCurrentState());
	}

	BaseEnemy SpawnWave(int wave)
	{
		// InitMatch gets a list holding only the given wave number. Frames are then stepped, at
		// most 150, until its first enemy exists; null comes back if none appeared in time.
		EnemiesManager.instance.InitMatch(new int[] { wave });
		for (int i = 0; i < 150 && Object.FindObjectOfType<BaseEnemy>() == null; i++)
		{
			mHost.Frame();
		}
		return Object.FindObjectOfType<BaseEnemy>();
	}

	[Fact]
	public void BodySlamHurtsAndStunsTheEnemyItHitsOnce()
	{
		Boot();
		StartMatch();
		BaseEnemy enemy = SpawnWave(0);
		// The enemy is put 1.2 units to the player's right before ButtonCooldown, with no suffix,
		// is pressed and released.
		enemy.transform.position = Match.GetMC().transform.position + new Vector3(1.2f, 0, 0);
		Run("down ButtonCooldown", "up ButtonCooldown", "wait 1");
		// mCurrentHP is private and read by reflection. The HP bar shows after the hit and is
		// hidden again three seconds later.
		Assert.Equal(2f, Private<float>(enemy, "mCurrentHP"));
		Assert.True(enemy.IsStunned());
		GameObject bar = Private<CharacterHPBar>(enemy, "mHPBar").gameObject;
		Assert.True(bar.activeSelf);
		Run("wait 3");
		Assert.False(bar.activeSelf);
	}

	[Fact]
	public void DeadEnemyDropsACoinThatThePlayerPicksUp()
	{
		Boot();
		StartMatch();
		BaseEnemy enemy = SpawnWave(0);
		// SetStat(1) is called so that the single slam leaves the enemy destroyed.
		enemy.SetStat(1);
		enemy.transform.position = Match.GetMC().transform.position + new Vector3(1.2f, 0, 0);
		Run("down ButtonCooldown", "up ButtonCooldown", "wait 1.5");
		// This uses == rather than Assert.Null: the reference is still held, and the engine's
		// Object equality treats a destroyed object as null.
		Assert.True(enemy == null);
		BaseItem item = Object.FindObjectOfType<BaseItem>();
		// The drop may already have been collected by now; if not, the player is put on it. Either
		// way no item remains, and the Gold and Diamond texts are not both 0.
		if (item != null)
		{
			Match.GetMC().transform.position = item.transform.position;
			Run("wait 0.2");
		}
		Assert.Null(Object.FindObjectOfType<BaseItem>());
		Assert.NotEqual("0 0", Find<UnityEngine.UI.Text>("Gold").text + " " + Find<UnityEngine.UI.Text>("Diamond").text);
	}

	[Fact]
	public void ItemsGoToTheirOwnReward()
	{
		Boot();
		StartMatch();
		Vector3 position = Match.GetMC().transform.position;
		// A diamond drop of 3 and a coin drop of 5 are made at the player's feet. After 0.2 s each
		// count shows in its own HUD text.
		EnemiesManager.instance.CreateItem(position, eObjectType.DIAMOND, 0, 3);
		EnemiesManager.instance.CreateItem(position, eObjectType.COIN, 0, 5);
		Run("wait 0.2");
		Assert.Equal("5", Find<UnityEngine.UI.Text>("Gold").text);
		Assert.Equal("3", Find<UnityEngine.UI.Text>("Diamond").text);
	}

	[Fact]
	public void BulletHurtsAndStunsOnceAndTheBallIsDropped()
	{
		StartMatchHoldingTheBall();
		MainCharacter mc = Match.GetMC();
		float hp = Private<float>(mc, "mCurrentHP");
		// A bullet is made from the enemy prefab and its effects are set by hand: BASE_DAMAGE of
		// 1, then STUN with Value 1 and Multiply 1.
		Bullet bullet = Object.Instantiate(Resources.Load<GameObject>("Prefabs/Enemy/Bullet")).GetComponent<Bullet>();
		bullet.OnHitEffectList = new SkillEffectConfig[] { new SkillEffectConfig(), new SkillEffectConfig() };
		bullet.OnHitEffectList[0].Id = eEffectId.BASE_DAMAGE;
		bullet.OnHitEffectList[0].Value = 1;
		bullet.OnHitEffectList[1].Id = eEffectId.STUN;
		bullet.OnHitEffectList[1].Value = 1;
		bullet.OnHitEffectList[1].Multiply = 1;
		// The bullet is placed on the player. After 0.2 s the player's HP is one lower, the player
		// is stunned and has dropped the ball, and the bullet is destroyed (again checked with
		// ==). After 1.2 s more the stun is over.
		bullet.transform.position = mc.transform.position;
		Run("wait 0.2");
		Assert.Equal(hp - 1, Private<float>(mc, "mCurrentHP"));
		Assert.True(mc.IsStunned());
		Assert.Null(Match.GetBall().Holder);
		Assert.True(bullet == null);
		Run("wait 1.2");
		Assert.False(mc.IsStunned());
	}

	[Theory]
	[InlineData(0)]
	[InlineData(1)]
	[InlineData(3)]
	public void EachEnemyAttacksThePlayer(int wave)
	{
		Boot();
		StartMatch();
		MainCharacter mc = Match.GetMC();
		Ball ball = Match.GetBall();
		// kicked latches to true once the ball is free, last held by this enemy and flagged as
		// kicked. Up to 900 frames run until the player has lost HP, and only the wave 3 enemy is
		// expected to have kicked.
		ball.transform.position = mc.transform.position + new Vector3(3, 2, 0);
		BaseEnemy enemy = SpawnWave(wave);
		bool kicked = false;
		for (int i = 0; i < 900 && Private<float>(mc, "mCurrentHP") == Private<float>(mc, "mMaxHP"); i++)
		{
			kicked |= ball.Holder == null && ball.LastHolder == enemy && ball.OnKicked;
			mHost.Frame();
		}
		Assert.True(Private<float>(mc, "mCurrentHP") < Private<float>(mc, "mMaxHP"));
		Assert.Equal(wave == 3, kicked);
	}

	[Fact]
	public void GiftPlaneFliesAcrossAndTakesOneTap()
	{
		Boot();
		StartMatch();
		// There is no plane 29.5 s into play, but one exists by 40.5 s. The tap command echoes its
		// target, the first tap sets mHaveTouched, and the plane is gone 10.5 s later.
		Run("wait 29.5");
		Assert.Null(Object.FindObjectOfType<GiftPlane>());
		Run("wait 11");
		GiftPlane plane = Object.FindObjectOfType<GiftPlane>();
		Assert.False(Private<bool>(plane, "mHaveTouched"));
		Assert.Equal("tapped GiftPlane", Run("tap GiftPlane").Trim());
		Assert.True(Private<bool>(plane, "mHaveTouched"));
		Run("wait 10.5");
		Assert.True(plane == null);
	}

	[Fact]
	public void PauseFreezesTheMatchUntilResumeAndQuitLeaves()
	{
		Boot();
		StartMatch();
		MainCharacter mc = Match.GetMC();
		// Pause is clicked before the stick is pushed right. Between the two readings a second
		// apart, neither the time text nor the player changes. Resume lets both go on, with the
		// stick still held.
		Run("click Pause", "axis 1 0", "wait 1");
		string time = Find<UnityEngine.UI.Text>("Time").text;
		Vector3 position = mc.transform.position;
		Run("wait 1");
		Assert.Equal(time, Find<UnityEngine.UI.Text>("Time").text);
		Assert.Equal(position, mc.transform.position);
		Run("click Resume", "wait 1");
		Assert.NotEqual(time, Find<UnityEngine.UI.Text>("Time").text);
		Assert.True(mc.transform.position.x > position.x);
		Run("click Pause", "click Quit", "wait 0.2");
		Assert.IsType<MainMenuState>(GameStateManager.instance.CurrentState);
		Assert.Contains("MainMenuTopBar", mHost.Show());
		// Leaving the match popped its popup and dropped its menu.
		Assert.Null(PopUpManager.instance.GetCurrentPopup());
		Assert.Null(Find<PopupBase>("PopupPause"));
		Assert.Null(Find<BaseMenu>("InGameHUD"));
	}

	[Fact]
	public void StadiumLightsShowAndHideAgain()
	{
		Boot();
		Run("click Play", "wait 0.2");
		MeshRenderer lights = Object.FindObjectOfType<LightingEffectOnStadium>().GetComponent<MeshRenderer>();
		string seen = "";
		// Each frame's lights.enabled is added as 0 or 1 only when it differs from the last one
		// kept, so seen lists the runs. Across 330 frames on the match screen they must start off,
		// on, off, on.
		for (int i = 0; i < 330; i++)
		{
			mHost.Frame();
			char state = lights.enabled ? '1' : '0';
			if (seen.Length == 0 || seen[seen.Length - 1] != state)
			{
				seen += state;
			}
		}
		Assert.StartsWith("0101", seen);
	}

	[Fact]
	public void QuitDuringAWaveBannerLeavesNothingOfTheMatchInTheMenu()
	{
		Boot();
		StartMatch();
		// A wave banner is up right after StartMatch. Quitting then and waiting 3 s must leave
		// neither the banner nor any enemy in the menu.
		Assert.NotNull(Object.FindObjectOfType<ShowTextEffect>());
		Run("click Pause", "click Quit", "wait 3");
		Assert.Null(Object.FindObjectOfType<ShowTextEffect>());
		Assert.Null(Object.FindObjectOfType<BaseEnemy>());
	}
}
