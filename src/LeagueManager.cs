/*
 * LeagueInfo holds one league's config. LeagueManager.Init copies one entry per league type from
 * ConfigManager, then CheckLeaguePoint picks the current league from the user's points. A league
 * change after the first pick pushes a popup. InitMatch chooses one of the league's wave sets at
 * random for EnemiesManager. ConfigManager and UserProfile must be loaded before Init.
 */
using UnityEngine;
using System.Collections.Generic;
using GFramework;
using QuariRix.Config;

public class LeagueInfo
{
    public int ID;
    public int Point2Reach;
    public string Name;
    public string Description;
    public string IconPath;
    public int mPointReward;
    public int mGoldReward;
    public int mPlayerIDLeagueReward;
    public int mDiamondLeagueReward;
    public int mGoldLeagueReward;

    /// <summary>
    /// Each inner array is one match's wave set; InitMatch uses one of them.
    /// </summary>
    public int[][] mMatchWaves;
}
public class LeagueManager : Singleton<LeagueManager>
{
    public enum eLeagueType
    {
        ELT_LEAGUE_3,
        ELT_LEAGUE_2,
        ELT_LEAGUE_1,
        ELT_SUPER_LEAGUE,
        ELT_MASTER_LEAGUE,
        ELT_COUNT
    }
    LeagueInfo[] mLeagueInfos;
    /// <summary>
    /// ELT_COUNT means no league is picked yet; GetCurrentLeagueInfo returns null, and the first
    /// check shows no popup.
    /// </summary>
    eLeagueType mCurrentLeague = eLeagueType.ELT_COUNT;

    public eLeagueType CurrentLeague
    {
        get { return mCurrentLeague; }
    }
    public LeagueInfo GetCurrentLeagueInfo()
    {
        if (mCurrentLeague >=  eLeagueType.ELT_COUNT)
        {
            return null;
        }
        return mLeagueInfos[(int)mCurrentLeague];

    }
    public void Init()
    {
        // The config list needs at least five entries in league order; any extra entries are
        // ignored.
        mLeagueInfos = new LeagueInfo[(int)eLeagueType.ELT_COUNT];
        List<LeagueInfo> leaguesConfig = Singleton<ConfigManager>.instance.configLeague.GetConfigLeagueInfos();
        for (int i = 0; i < mLeagueInfos.Length; i++)
        {
            mLeagueInfos[i] = leaguesConfig[i];
        }
        CheckLeaguePoint();

    }
    public void CheckLeaguePoint()
    {
        eLeagueType newCurrentLeague = eLeagueType.ELT_LEAGUE_3;
        // Thresholds are read in order and the loop stops at the first one not reached. With
        // thresholds 0, 100, 300 and 150 points, it stops at the third and keeps the second
        // entry's ID. The ID is cast to the enum, so IDs must match enum values.
        for (int i = 0; i < mLeagueInfos.Length; i++)
        {
            if (Singleton<UserProfile>.instance.mLeaguePoint >= mLeagueInfos[i].Point2Reach)
            {
                newCurrentLeague = (eLeagueType)mLeagueInfos[i].ID;
            }
            else
            {
                break;
            }
        }
        bool showPopupChange = false;
        if (mCurrentLeague != eLeagueType.ELT_COUNT && mCurrentLeague != newCurrentLeague)
        {
            showPopupChange = true;
        }
        mCurrentLeague = newCurrentLeague;
        if (showPopupChange)
        {
            GFramework.SingletonMono<RalraLia.PopUpManager>.instance.PushPopup("PopupChangeLeague");
        }
    }
    public void InitMatch()
    {
        LeagueInfo leagueInfo = mLeagueInfos[(int)mCurrentLeague];
        // The integer Random.Range excludes its maximum, so the index runs from 0 to Length-1.
        int[] waves = leagueInfo.mMatchWaves[UnityEngine.Random.Range(0, leagueInfo.mMatchWaves.Length)];
        SingletonMono<EnemiesManager>.instance.InitMatch(waves);
    }

}
