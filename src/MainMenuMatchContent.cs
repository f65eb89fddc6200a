using UnityEngine;
using UnityEngine.UI;
using RalraLia;
using GFramework;

public class MainMenuMatchContent : ScrollMenuMiddleContent {

    public Button mPlayBtn;
    public Button mSettingBtn;
    public Button mLeagueInfoBtn;

    public Image mLeagueIconImage;
    public Text mLeagueNameTxt;
	// Use this for initialization
    void Start () {
        // The loading state is given the action phase as its successor and becomes the next game
        // state, so the match starts after loading.
        mPlayBtn.onClick.AddListener(()=>{
            ActionPhaseState actionPhase = new ActionPhaseState();
            LoadingState loadingState = new LoadingState();
            loadingState.SetNextState(actionPhase);
            GameStateManager.instance.SetNextState(loadingState);
        });

        mSettingBtn.onClick.AddListener(()=>{
            PopUpManager.instance.PushPopup("PopupSetting");
        });

        mLeagueInfoBtn.onClick.AddListener(()=>{
            PopUpManager.instance.PushPopup("PopupStadiums");
        });
	}

    void OnEnable(){
        // Runs on every enable, so the league shown updates each time this tab reappears.
        mLeagueIconImage.sprite = Resources.Load<Sprite>(Singleton<LeagueManager>.instance.GetCurrentLeagueInfo().IconPath);
        mLeagueNameTxt.text = Singleton<LeagueManager>.instance.GetCurrentLeagueInfo().Name;
    }

}
