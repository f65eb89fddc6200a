using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds the view references for one league entry, filled in by PopupStadiums.
/// </summary>
public class LeagueContentInPopup : MonoBehaviour
{
    public GameObject mLockImage;
    public GameObject mYourLeagueTxt;
    public Text mLeagueNameTxt;
    public Text mPointToReachTxt;
    public Text mLeagueDescriptionTxt;
    public Image mLeagueIconImage;


    
}
