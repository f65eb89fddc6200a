/*
 * Runs one football match as a game state. Init spawns the stadium, the main character and the
 * ball, has LeagueManager pick this match's enemy waves, and enters Prepare with the HUD hidden.
 * Update then drives a small state machine. In Prepare, a countdown's completion calls
 * ReadyToPlay, which starts the enemies and the timer and shows the HUD. PlayGame ticks the clock,
 * spawns gift planes and refreshes the wave text. Win and Lose each push the result popup once and
 * credit rewards. Pause and Resume go through the GameplayState setter, which remembers the prior
 * state.
 */
using UnityEngine;
using RalraLia;
using GFramework;
using System;

public class ActionPhaseState : BaseState
{
    private MainCharacter mMainCharacter;
    private Ball mBall;

    private Stadium mStadium;

    /// <summary>
    /// Seconds left in play; ReadyToPlay sets it from mMatchTime, and Update counts it down and
    /// clamps it at 0.
    /// </summary>
    private float mTimer;
    /// <summary>
    /// Match length in seconds; 90 shows as "01:30" on the HUD.
    /// </summary>
    private float mMatchTime = 90;
    /// <summary>
    /// Gold picked up during the match through AddGoldReward; it is paid out on both win and loss.
    /// </summary>
    private int mGoldReward;
    private int mDiamondReward;
    /// <summary>
    /// League points from the current league; a win adds all of them, a loss subtracts 20%.
    /// </summary>
    private int mPointReward;
    /// <summary>
    /// Match gold from the league; only a win adds it on top of mGoldReward.
    /// </summary>
    private int mGoldMatchReward;

    private CountdownEffect mCountdownEffect;
    private GameObject mGiftPlanePrefab;
    /// <summary>
    /// Seconds until the next gift plane; it only counts down during PlayGame.
    /// </summary>
    private float mGiftPlaneTimer;
    public enum eAPGameplay
    {
        APG_Prepare,
        APG_PlayGame,
        APG_PauseGame,
        APG_WinGame,
        APG_LoseGame,
        APG_Count,
    }
    eAPGameplay mCurrentGameplayState;
    /// <summary>
    /// State held before the latest assignment through GameplayState; Resume restores it.
    /// </summary>
    eAPGameplay mLastGameplayState;
    // Use this for initialization
    public ActionPhaseState()
    {
        // The HUD name and prefab paths are registered with the base state before its Init runs.
        mUIMenuName = "InGameHUD";

        mPrefabsList.Add("Prefabs/Stadium");
        mPrefabsList.Add("Prefabs/MC");
        mPrefabsList.Add("Prefabs/Ball");


    }
    public MainCharacter GetMC()
    {
        return mMainCharacter;
    }
    public Ball GetBall()
    {
        return mBall;
    }
    public Stadium GetStadium()
    {
        return mStadium;
    }
    public eAPGameplay GameplayState
    {
        get { return mCurrentGameplayState; }
        // Every assignment goes through here so the previous state is kept for Resume; writing the
        // field directly would lose it.
        set
        {
            mLastGameplayState = mCurrentGameplayState;
            mCurrentGameplayState = value;
        }
    }
    public override bool Init()
    {
        base.Init();
        // EnemiesManager is initialised before LeagueManager.InitMatch, which hands it the chosen
        // waves.
        SingletonMono<EnemiesManager>.instance.Init();

        mStadium = GameFactory.CreateObject(Resources.Load<GameObject>("Prefabs/Stadium")).GetComponent<Stadium>();
        mMainCharacter = GameFactory.CreateObject(Resources.Load<GameObject>("Prefabs/MC")).GetComponent<MainCharacter>();
        mBall = GameFactory.CreateObject(Resources.Load<GameObject>("Prefabs/Ball")).GetComponent<Ball>();
        mMainCharacter.Init();
        // Offsets the character by the stadium's x and y and keeps its own z.
        mMainCharacter.gameObject.transform.position += new Vector3(mStadium.transform.position.x, mStadium.transform.position.y);

        // InitMatch indexes the league table by the current league, so LeagueManager.Init must
        // already have set one; GetCurrentLeagueInfo returns null while none is set.
        Singleton<LeagueManager>.instance.InitMatch();
        mPointReward = Singleton<LeagueManager>.instance.GetCurrentLeagueInfo().mPointReward;
        mGoldMatchReward = Singleton<LeagueManager>.instance.GetCurrentLeagueInfo().mGoldReward;
        // The controller is added only when missing, and only then is the camera centred on the
        // stadium at z -10.
        if (Camera.main.GetComponent<APCameraController>() == null)
        {
            Camera.main.gameObject.AddComponent<APCameraController>();
            Camera.main.gameObject.transform.position = new Vector3(mStadium.transform.position.x, mStadium.transform.position.y, -10);
        }

        // Update creates the countdown while the state is Prepare.
        GameplayState = eAPGameplay.APG_Prepare;
        (mUIMenu as ActionPhaseHUD).mGoldRewardTxt.text = mGoldReward.ToString();
        (mUIMenu as ActionPhaseHUD).mDiamondRewardTxt.text = mDiamondReward.ToString();
        (mUIMenu as ActionPhaseHUD).mCurrentWaveTxt.text = "Wave: 1/" + SingletonMono<EnemiesManager>.instance.GetNumWave().ToString();
        // The HUD stays hidden until ReadyToPlay shows it.
        mUIMenu.gameObject.SetActive(false);
        mGiftPlanePrefab = Resources.Load<GameObject>("Prefabs/GiftPlane");
        // The first gift plane comes after 30 to 40 seconds of play.
        mGiftPlaneTimer = UnityEngine.Random.Range(30.0f, 40.0f);
        return true;
    }
    /// <summary>
    /// Set as the countdown's mOnDone, so play begins when the countdown finishes.
    /// </summary>
    public void ReadyToPlay()
    {
        SingletonMono<EnemiesManager>.instance.StartGame();
        GameplayState = eAPGameplay.APG_PlayGame;
        mTimer = mMatchTime;
        mUIMenu.gameObject.SetActive(true);
    }

    /// <summary>
    /// Adds to the running total and refreshes the HUD; the total is credited to the profile only
    /// when the match ends.
    /// </summary>
    public void AddGoldReward(int gold)
    {
        mGoldReward += gold;
        (mUIMenu as ActionPhaseHUD).mGoldRewardTxt.text = mGoldReward.ToString();

    }
    public void AddDiamondReward(int diamond)
    {
        mDiamondReward += diamond;
        (mUIMenu as ActionPhaseHUD).mDiamondRewardTxt.text = mDiamondReward.ToString();

    }
    /// <summary>
    /// Each spawned object is destroyed only if it still exists, since the character can already be
    /// gone during play.
    /// </summary>
    public override void Destroy()
    {
        base.Destroy();
        if (Camera.main.GetComponent<APCameraController>() != null)
        {
            GameObject.Destroy(Camera.main.gameObject.GetComponent<APCameraController>());
        }
        if (mStadium != null)
        {
            GameObject.Destroy(mStadium.gameObject);
        }
        if (mMainCharacter != null)
        {
            GameObject.Destroy(mMainCharacter.gameObject);
        }
        if (mBall != null)
        {
            GameObject.Destroy(mBall.gameObject);
        }
        SingletonMono<EnemiesManager>.instance.EndGame();
    }
    public override void Update(float dt)
    {

        // Runs once per frame, so the Win and Lose branches guard against repeating their one-time
        // work.
        switch (mCurrentGameplayState)
        {

            case eAPGameplay.APG_Prepare:
                {
                    //show count down

                    if (mCountdownEffect == null)
                    {
                        // Created only while the field is null; its callback moves the state to
                        // PlayGame, which ends this branch.
                        mCountdownEffect = GameFactory.CreateObject(Resources.Load<GameObject>("Prefabs/Effect/Countdown")).GetComponent<CountdownEffect>();
                        mCountdownEffect.Init();
                        mCountdownEffect.mOnDone = ReadyToPlay;
                    }
                }
                break;
            case eAPGameplay.APG_PlayGame:
                {

                    // The time is shown before dt is subtracted; 75.4 s left gives Minutes 1 and
                    // Seconds 15, shown as "01:15".
                    TimeSpan t = TimeSpan.FromSeconds(mTimer);
                    (mUIMenu as ActionPhaseHUD).mTimeTxt.text = string.Format("{0:D2}:{1:D2}",
                                    t.Minutes,
                                    t.Seconds);
                    mTimer -= dt;
                    // Running out of time is a loss; the timer is clamped so the display never
                    // goes negative.
                    if (mTimer <= 0)
                    {
                        mTimer = 0;
                        GameplayState = eAPGameplay.APG_LoseGame;
                    }
                    // A destroyed character also compares equal to null here, so losing it ends
                    // the match as a loss.
                    if (mMainCharacter == null)
                    {
                        GameplayState = eAPGameplay.APG_LoseGame;
                    }
                    //play logic at this
                    mGiftPlaneTimer -= dt;
                    if (mGiftPlaneTimer <= 0)
                    {
                        GameFactory.CreateObject(mGiftPlanePrefab);
                        // Each spawn picks a fresh random delay of 30 to 40 seconds.
                        mGiftPlaneTimer = UnityEngine.Random.Range(30.0f, 40.0f);
                    }
                    (mUIMenu as ActionPhaseHUD).mCurrentWaveTxt.text = "Wave: " + (SingletonMono<EnemiesManager>.instance.GetCurrentWaveIndex()+1).ToString() + "/" + SingletonMono<EnemiesManager>.instance.GetNumWave().ToString();
                }
                break;

            // Nothing ticks here, so the match timer and gift-plane timer stay frozen.
            case eAPGameplay.APG_PauseGame:
                {
                    //do nothing
                }
                break;
            case eAPGameplay.APG_WinGame:
                {
                    //show win popup
                    if (SingletonMono<PopUpManager>.instance.GetCurrentPopup() == null || SingletonMono<PopUpManager>.instance.GetCurrentPopup().GetPopupName() != "PopupComplete")
                    {
                        SingletonMono<PopUpManager>.instance.PushPopup("PopupComplete");
                        PopupComplete popupComplete = SingletonMono<PopUpManager>.instance.GetCurrentPopup() as PopupComplete;
                        popupComplete.mGameResultTxt.text = "Win";
                        // With match gold 100 and 35 gold collected, this shows "+100 + 35", and
                        // 135 is added.
                        popupComplete.mGoldRewardTxt.text ="+" + mGoldMatchReward.ToString() + " + " + mGoldReward.ToString();
                        popupComplete.mLeaguePointRewardTxt.text = "+" + mPointReward.ToString();
                        Singleton<UserProfile>.instance.AddGold(mGoldMatchReward + mGoldReward);
                        Singleton<UserProfile>.instance.AddDiamond(mDiamondReward);
                        Singleton<UserProfile>.instance.AddLeaguePoint(mPointReward);
                    }
                }
                break;

            case eAPGameplay.APG_LoseGame:
                {
                    //show lose popup
                    if (SingletonMono<PopUpManager>.instance.GetCurrentPopup() == null || SingletonMono<PopUpManager>.instance.GetCurrentPopup().GetPopupName() != "PopupComplete")
                    {
                        SingletonMono<PopUpManager>.instance.PushPopup("PopupComplete");
                        PopupComplete popupComplete = SingletonMono<PopUpManager>.instance.GetCurrentPopup() as PopupComplete;
                        popupComplete.mGameResultTxt.text = "Lose";
                        popupComplete.mGoldRewardTxt.text = "+" + mGoldReward.ToString();
                        // The loss penalty is 20% truncated; a point reward of 25 costs 5, and 7
                        // costs 1.
                        int minusPoint = (int)(mPointReward * 0.2f);
                        popupComplete.mLeaguePointRewardTxt.text = "-" + minusPoint.ToString();
                        // A loss still pays the collected gold and diamonds, but not the match
                        // gold.
                        Singleton<UserProfile>.instance.AddGold(mGoldReward);
                        Singleton<UserProfile>.instance.AddDiamond(mDiamondReward);
                        Singleton<UserProfile>.instance.AddLeaguePoint(-minusPoint);
                    }
                }
                break;

        }
    }

    public void Pause()
    {
        // The pause flag is set on BaseCharacter as a whole, not on one character.
        BaseCharacter.SetPause(true);
        GameplayState = eAPGameplay.APG_PauseGame;
    }
    public void Resume()
    {
        BaseCharacter.SetPause(false);
        GameplayState = mLastGameplayState;
    }
}
