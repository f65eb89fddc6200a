using System.Text;

namespace GFramework
{
	/// <summary>
	/// Online copy of the test profile. With no online copy yet, the local profile is uploaded as it is;
	/// after that the state is RESOLVE_CONFLICT whenever the online copy differs from the local one.
	/// </summary>
	public class OnlineMgr : SingletonMono<OnlineMgr>
	{
		public enum OnlineState
		{
			SYNCED = 0,
			RESOLVE_CONFLICT,
		}

		public OnlineState GetCurrentState()
		{
			ProfileMgr profileMgr = Singleton<ProfileMgr>.instance;
			byte[] data;
			if (!profileMgr.LoadFromFile(ProfileMgr.kOnlineProfileName, out data, false))
			{
				ProfileMgr.ProfileData local = new ProfileMgr.ProfileData();
				local.mMoney = profileMgr.GetMoney();
				profileMgr.SaveToFile(ProfileMgr.kOnlineProfileName, Encoding.UTF8.GetBytes(JsonClass.SerializeObject(local)), false);
				return OnlineState.SYNCED;
			}

			ProfileMgr.ProfileData online = profileMgr.LoadProfile(ProfileMgr.kOnlineProfileName, false);
			return online.mMoney != profileMgr.GetMoney() ? OnlineState.RESOLVE_CONFLICT : OnlineState.SYNCED;
		}
	}
}
