/*
 * Shows one owned character's stats and lets the player raise strength, agility or dexterity by
 * one point for gold. The upgrade record comes from UserProfile.mOwnerCharacterUpdateInfo at index
 * mCharacterID, and the config comes from the record's CharacterID. Each stat's current value is
 * config base plus bought points, shown as a slider fraction of MaxStat and as "current/max" text.
 * The same current value is shown as the upgrade cost. OnEnable fills the whole popup, and each
 * upgrade handler checks the cap and the gold, raises the stat, pays, and calls Refresh to redraw.
 */
using UnityEngine;
using UnityEngine.UI;
using RalraLia;
using QuariRix.Config;
using GFramework;
using DG.Tweening;
using Random = UnityEngine.Random;

public class PopupUpgradeMC : PopupBase
{
    public Text mPopupTitleTxt;
    public Image mMCAvatarImage;
    public Text mMCDescriptionTxt;
    public Image mSkillImage;
    public Text mSkillNameTxt;
    public Slider mStrSlider;
    public Text mStrCurrentTxt;
    public Button mStrUpgradeBtn;
    public Text mStrGold2UpgradeTxt;

    public Slider mAgiSlider;
    public Text mAgiCurrentTxt;
    public Button mAgiUpgradeBtn;
    public Text mAgiGold2UpgradeTxt;

    public Slider mDexSlider;
    public Text mDexCurrentTxt;
    public Button mDexUpgradeBtn;
    public Text mDexGold2UpgradeTxt;

    /// <summary>
    /// This is a list index, not a config id. Nothing in this class assigns it, so it stays 0, the
    /// first record. UserProfile.Load leaves that list with at least one entry.
    /// </summary>
    int mCharacterID;

    void OnEnable()
    {
        var profile = Singleton<UserProfile>.instance.mOwnerCharacterUpdateInfo[mCharacterID];
        var info = Singleton<ConfigManager>.instance.configCharacter.GetConfigCharacter(profile.CharacterID);
        mPopupTitleTxt.text = info.Name;
        mMCAvatarImage.sprite = Resources.Load<Sprite>(info.IconPath);
        mMCDescriptionTxt.text = info.Description;

        int currentStr = info.BaseStr + profile.UpdatedStr;
        // Multiplying by 1.0f forces float division; integer division would give 0 below the cap.
        // Example: base 3 plus 2 bought is 5, and with MaxStat 10 the slider is 0.5 and the text
        // reads "5/10".
        mStrSlider.value = currentStr * 1.0f / info.MaxStat;
        mStrCurrentTxt.text = currentStr + "/" + info.MaxStat;

        // Listeners are cleared before one is added, so enabling the popup again does not stack
        // handlers that would upgrade several times per click.
        mStrUpgradeBtn.onClick.RemoveAllListeners();
        mStrUpgradeBtn.onClick.AddListener(() =>
        {
            OnUpgradeStrBtn();
        });

        // The displayed cost is the current stat value, the same amount OnUpgradeStrBtn checks and
        // pays.
        mStrGold2UpgradeTxt.text = (currentStr).ToString();

        
        int currentAgi = info.BaseAgi + profile.UpdatedAgi;
        mAgiSlider.value = currentAgi * 1.0f / info.MaxStat;
        mAgiCurrentTxt.text = currentAgi + "/" + info.MaxStat;

        mAgiUpgradeBtn.onClick.RemoveAllListeners();
        mAgiUpgradeBtn.onClick.AddListener(() =>
        {
            OnUpgradeAgiBtn();
        });
        mAgiGold2UpgradeTxt.text = (currentAgi).ToString();

        int currentDex = info.BaseDex + profile.UpdatedDex;
        mDexSlider.value = currentDex * 1.0f / info.MaxStat;
        mDexCurrentTxt.text = currentDex + "/" + info.MaxStat;

        mDexUpgradeBtn.onClick.RemoveAllListeners();
        mDexUpgradeBtn.onClick.AddListener(() =>
        {
            OnUpgradeDexBtn();
        });

        mDexGold2UpgradeTxt.text = (currentDex).ToString();
    }

    /// <summary>
    /// Repeats the stat part of OnEnable and leaves the title, avatar and description as they are.
    /// </summary>
    void Refresh()
    {
        var profile = Singleton<UserProfile>.instance.mOwnerCharacterUpdateInfo[mCharacterID];
        var info = Singleton<ConfigManager>.instance.configCharacter.GetConfigCharacter(profile.CharacterID);
        int currentStr = info.BaseStr + profile.UpdatedStr;
        mStrSlider.value = currentStr * 1.0f / info.MaxStat;
        mStrCurrentTxt.text = currentStr + "/" + info.MaxStat;

        mStrUpgradeBtn.onClick.RemoveAllListeners();
        mStrUpgradeBtn.onClick.AddListener(() =>
        {
            OnUpgradeStrBtn();
        });

        mStrGold2UpgradeTxt.text = (currentStr).ToString();

        
        int currentAgi = info.BaseAgi + profile.UpdatedAgi;
        mAgiSlider.value = currentAgi * 1.0f / info.MaxStat;
        mAgiCurrentTxt.text = currentAgi + "/" + info.MaxStat;

        mAgiUpgradeBtn.onClick.RemoveAllListeners();
        mAgiUpgradeBtn.onClick.AddListener(() =>
        {
            OnUpgradeAgiBtn();
        });
        mAgiGold2UpgradeTxt.text = (currentAgi).ToString();

        int currentDex = info.BaseDex + profile.UpdatedDex;
        mDexSlider.value = currentDex * 1.0f / info.MaxStat;
        mDexCurrentTxt.text = currentDex + "/" + info.MaxStat;

        mDexUpgradeBtn.onClick.RemoveAllListeners();
        mDexUpgradeBtn.onClick.AddListener(() =>
        {
            OnUpgradeDexBtn();
        });

        mDexGold2UpgradeTxt.text = (currentDex).ToString();
    }

    void OnUpgradeStrBtn()
    {
        var profile = Singleton<UserProfile>.instance.mOwnerCharacterUpdateInfo[mCharacterID];
        var info = Singleton<ConfigManager>.instance.configCharacter.GetConfigCharacter(profile.CharacterID);
        // The cost is the current value. Example: base 3, 2 bought, MaxStat 10: 5 is below 10, and
        // with at least 5 gold UpdatedStr becomes 3 and 3+3-1 = 5 gold is paid. A stat at 9 can go
        // to 10; at 10 the check fails.
        if (profile.UpdatedStr + info.BaseStr < info.MaxStat && Singleton<UserProfile>.instance.EnoughGold(profile.UpdatedStr + info.BaseStr))
        {
            // profile is a reference to the list entry in UserProfile, so this changes the saved
            // record. The increment comes before PayGold because PayGold saves the whole profile,
            // new stat included; the -1 is needed only because of this order.
            profile.UpdatedStr++;
            Singleton<UserProfile>.instance.PayGold(profile.UpdatedStr + info.BaseStr - 1);
            Refresh();
        }
        
    }

    void OnUpgradeAgiBtn()
    {
        var profile = Singleton<UserProfile>.instance.mOwnerCharacterUpdateInfo[mCharacterID];
        var info = Singleton<ConfigManager>.instance.configCharacter.GetConfigCharacter(profile.CharacterID);
        // Same cap, cost and order as the strength upgrade, applied to agility.
        if (profile.UpdatedAgi + info.BaseAgi < info.MaxStat && Singleton<UserProfile>.instance.EnoughGold(profile.UpdatedAgi + info.BaseAgi))
        {
            profile.UpdatedAgi++;
            Singleton<UserProfile>.instance.PayGold(profile.UpdatedAgi + info.BaseAgi - 1);
            Refresh();
        }
    }

    void OnUpgradeDexBtn()
    {
        var profile = Singleton<UserProfile>.instance.mOwnerCharacterUpdateInfo[mCharacterID];
        var info = Singleton<ConfigManager>.instance.configCharacter.GetConfigCharacter(profile.CharacterID);
        // Same cap, cost and order as the strength upgrade, applied to dexterity.
        if (profile.UpdatedDex + info.BaseDex < info.MaxStat && Singleton<UserProfile>.instance.EnoughGold(profile.UpdatedDex + info.BaseDex))
        {
            profile.UpdatedDex++;
            Singleton<UserProfile>.instance.PayGold(profile.UpdatedDex + info.BaseDex - 1);
            Refresh();
        }
    }
}
