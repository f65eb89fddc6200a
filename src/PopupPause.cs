using UnityEngine;
using UnityEngine.UI;
using RalraLia;
using GFramework;

public class PopupPause : PopupBase
{

    public Button mResumeBtn;
    public Button mQuitBtn;

    float mfSaveTimeScale = 1.0f;

    void Start()
    {
        mResumeBtn.onClick.RemoveAllListeners();
        mResumeBtn.onClick.AddListener(()=>{
            OnButtonClose();
        });

        mQuitBtn.onClick.RemoveAllListeners();
        mQuitBtn.onClick.AddListener(()=>{
            MainMenuState mainMenuState = new MainMenuState();
            LoadingState loadingState = new LoadingState();
            loadingState.SetNextState(mainMenuState);
            GameStateManager.instance.SetNextState(loadingState);
        });
    }

    /// <summary>
    /// Pausing is tied to enable and disable so any way of hiding the popup resumes the match.
    /// </summary>
    void OnEnable(){
        (SingletonMono<GameStateManager>.instance.CurrentState as ActionPhaseState).Pause();
    }

    void OnDisable(){
        (SingletonMono<GameStateManager>.instance.CurrentState as ActionPhaseState).Resume();
    }
}
