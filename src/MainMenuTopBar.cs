using UnityEngine;
using UnityEngine.UI;
using RalraLia;
using GFramework;

public class MainMenuTopBar : ScrollMenuTopBar {

    public Text mLeaguePointTxt;

    public Text mGoldTxt;
    public Text mDiamondTxt;
    


	// Use this for initialization
    void Start () {
        mLeaguePointTxt.text = Singleton<UserProfile>.instance.mLeaguePoint.ToString();
        mGoldTxt.text = Singleton<UserProfile>.instance.mGold.ToString();
        mDiamondTxt.text = Singleton<UserProfile>.instance.mDiamond.ToString();
	}

    public void RefreshUI(){
        mLeaguePointTxt.text = Singleton<UserProfile>.instance.mLeaguePoint.ToString();
        mGoldTxt.text = Singleton<UserProfile>.instance.mGold.ToString();
        mDiamondTxt.text = Singleton<UserProfile>.instance.mDiamond.ToString();
    }
}
