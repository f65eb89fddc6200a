using UnityEngine;
using UnityEngine.UI;
using GFramework;
public class PopupSetting : RalraLia.PopupBase
{
    public Button mSoundBtn;
    public Button mMusicBtn;
    public Button mRatingBtn;
    public Button mFBBtn;
    
    public Text txtSoundMusic;
    public Text txtSFX;

    // Use this for initialization
    void Start()
    {
        // Each button's runtime listeners are cleared before adding, leaving one code-added
        // handler per button.
        mSoundBtn.onClick.RemoveAllListeners();
        mSoundBtn.onClick.AddListener(() =>
        {
            TOSoundManager.instance.ChangeSoundSFX();
        });

        mMusicBtn.onClick.RemoveAllListeners();
        mMusicBtn.onClick.AddListener(() =>
        {
            TOSoundManager.instance.ChangeSoundMusic();
        });

        mRatingBtn.onClick.RemoveAllListeners();
        mRatingBtn.onClick.AddListener(() =>
        {
            Application.OpenURL(@"https://play.google.com/store/apps/details?id=com.example.footballgame");
        });

        mFBBtn.onClick.RemoveAllListeners();
        mFBBtn.onClick.AddListener(() =>
        {
            Application.OpenURL(@"http://studio.example/");
        });
        
    }

    /// <summary>
    /// Adds nothing to PopupBase.Show; the override only forwards the call.
    /// </summary>
    public override void Show()
    {
        base.Show();
    }

    public override void OnButtonClose()
    {
        base.OnButtonClose();
    }
}
