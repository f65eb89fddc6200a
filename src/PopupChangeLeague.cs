using UnityEngine;
using UnityEngine.UI;
using RalraLia;
using GFramework;

public class PopupChangeLeague : PopupBase
{
    public Text mLeagueNameTxt;
    public Image mLeagueIconImage;
    public Text mLeagueDescriptionTxt;
    
    /// <summary>
    /// With no current league the previous texts and icon stay as they were.
    /// </summary>
    void OnEnable()
    {
        LeagueInfo info = Singleton<LeagueManager>.instance.GetCurrentLeagueInfo();

        if (info == null)
        {
            return;
        }

        mLeagueNameTxt.text = info.Name;
        mLeagueIconImage.sprite = Resources.Load<Sprite>(info.IconPath);
        mLeagueDescriptionTxt.text = info.Description;
    }
    
}
