using UnityEngine;
using UnityEngine.UI;
using GFramework;

/// <summary>
/// Test scene that shows local money and, during a conflict, the cloud copy.
/// </summary>
public class TestProfileScene : MonoBehaviour 
{
	public InputField mLocalMoney;
	public InputField mCloudMoney;

    bool mStateConflict;

	// Use this for initialization
	void Start () 
	{
		mLocalMoney.text = Singleton<ProfileMgr>.instance.GetMoney().ToString();
		mLocalMoney.onValueChanged.AddListener(OnLocalChanged);
	}

	void Update()
    {
        // The cloud value is read once per conflict. The flag stops the online profile from being
        // reloaded every frame.
        if(!mStateConflict)
        {
    		if(SingletonMono<OnlineMgr>.instance.GetCurrentState() == OnlineMgr.OnlineState.RESOLVE_CONFLICT)
    		{
    			var profileData = Singleton<ProfileMgr>.instance.LoadProfile(ProfileMgr.kOnlineProfileName, false);
    			mCloudMoney.text = profileData.mMoney.ToString();            

                mStateConflict = true;
    		}
        }
	}

	void OnLocalChanged(string value)
	{
		// An empty field or a lone minus sign is not a number yet, and is not saved.
		uint money;
		// Values above uint.MaxValue also fail to parse and are not saved.
		if (!uint.TryParse(value, out money))
			return;
		Singleton<ProfileMgr>.instance.SetMoney(money);
		Singleton<ProfileMgr>.instance.SaveProfile();
	}
}
