/*
 * Holds one service per enum value, built in Awake; Init and Login call the service at the
 * matching index.
 */
using System.Collections.Generic;
using GFramework;

/* Social service manager */
public class SocialMgr : SingletonMono<SocialMgr>
{
	public enum Social
	{
		FACEBOOK = 0,

		SOCIAL_NUM,
	};

	private List<SocialBase> mSocialList = new List<SocialBase>();

	private void Awake()
	{
		// The order of Add calls must match the enum values, because they are used as list
		// indices.
		mSocialList.Add (new SocialFacebook());
	}

	public void Init()
	{
		mSocialList [(int)Social.FACEBOOK].Init ();
	}

	private void Update()
	{

	}

	public static void Login(int network = (int)Social.FACEBOOK)
	{
		// Out-of-range numbers do nothing.
		if (network < 0 || network >= (int)Social.SOCIAL_NUM)
			return;

		instance.mSocialList [network].Login ();
	}
}
