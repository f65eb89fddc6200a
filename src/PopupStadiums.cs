using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using GFramework;

public class PopupStadiums : RalraLia.PopupBase
{
    public Text mPopupTitleTxt;
    public LeagueContentInPopup[] mLeagueContents;

    public override void Init()
    {
        
        List<LeagueInfo> infos = Singleton<QuariRix.Config.ConfigManager>.instance.configLeague.GetConfigLeagueInfos();
        
        // Row i shows config league i, so the config list must hold at least as many leagues as
        // there are rows.
        for (int i = 0; i < mLeagueContents.Length; i++) {
            mLeagueContents[i].mLeagueDescriptionTxt.text = infos[i].Description;
            mLeagueContents[i].mLeagueIconImage.sprite = Resources.Load<Sprite>(infos[i].IconPath);
            mLeagueContents[i].mLeagueNameTxt.text = infos[i].Name;
            mLeagueContents[i].mPointToReachTxt.text = infos[i].Point2Reach.ToString();
        }
    }

    void OnEnable(){
        
        for (int i = 0; i < mLeagueContents.Length; i++) {

            // With CurrentLeague at index 2, row 2 shows the marker, rows 3 and up are locked, and
            // rows 0 and 1 show neither.
            mLeagueContents[i].mYourLeagueTxt.SetActive(i==(int)Singleton<LeagueManager>.instance.CurrentLeague);

            mLeagueContents[i].mLockImage.SetActive((i>(int)Singleton<LeagueManager>.instance.CurrentLeague) );
        }
    }
}
