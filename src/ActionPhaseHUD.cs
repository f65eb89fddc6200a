/*
 * Holds the in-match HUD references (skill slots, hero HP slider, timer, reward and wave texts)
 * and wires the pause button to push the pause popup.
 */
using UnityEngine;
using UnityEngine.UI;
using RalraLia;
using GFramework;

public class ActionPhaseHUD : BaseMenu {

    public Transform ButtonSkill1;
    public Transform ButtonSkill2;
    public Transform ButtonSkill3;

    public Slider mMCHPBar;
    public Button mPauseBtn;

    public Text mTimeTxt;

    public Text mGoldRewardTxt;
    public Text mDiamondRewardTxt;

    public Text mCurrentWaveTxt;

    // Use this for initialization
    void Start () {
        // Clearing runtime listeners first leaves exactly one code-added pause handler on the
        // button.
        mPauseBtn.onClick.RemoveAllListeners();
        mPauseBtn.onClick.AddListener(()=>{
            PopUpManager.instance.PushPopup("PopupPause");
        });
    }
}
