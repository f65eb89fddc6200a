using UnityEngine;
using UnityEngine.UI;
using RalraLia;
using GFramework;

public class PopupComplete : PopupBase
{
    public Text mGameResultTxt;
    public Text mLeaguePointRewardTxt;
    public Text mGoldRewardTxt;

    public Button mOkBtn;
    void Start()
    {
        // Returns to the main menu through the loading state.
        mOkBtn.onClick.AddListener(()=>{
            MainMenuState mainMenuState = new MainMenuState();
            LoadingState loadingState = new LoadingState();
            loadingState.SetNextState(mainMenuState);
            GameStateManager.instance.SetNextState(loadingState);
        });
    }
}
