using System.IO;
using System.Text;
using SimpleJSON;

namespace GFramework
{
	/// <summary>
	/// Save files under RalraLia.Utility.GetSavePath(). The bool picks the store: true is the local
	/// store (the game's own files), false the online copy, a folder of its own standing in for the
	/// cloud. Also keeps the small money profile of the profile test scene.
	/// </summary>
	public class ProfileMgr : Singleton<ProfileMgr>
	{
		public class ProfileData
		{
			public uint mMoney;
		}

		public const string kLocalProfileName = "profile";
		public const string kOnlineProfileName = "onlinesave";
		private const string kOnlineFolder = "online/";

		private ProfileData mProfile;

		private static string GetFilePath(string name, bool isLocal)
		{
			string folder = RalraLia.Utility.GetSavePath() + (isLocal ? string.Empty : kOnlineFolder);
			Directory.CreateDirectory(folder);
			return folder + name;
		}

		public void SaveToFile(string name, byte[] data, bool isLocal)
		{
			File.WriteAllBytes(GetFilePath(name, isLocal), data);
		}

		/// <summary>
		/// False, with data null, when there is no such file.
		/// </summary>
		public bool LoadFromFile(string name, out byte[] data, bool isLocal)
		{
			string path = GetFilePath(name, isLocal);
			data = File.Exists(path) ? File.ReadAllBytes(path) : null;
			return data != null;
		}

		public uint GetMoney()
		{
			return GetProfile().mMoney;
		}

		public void SetMoney(uint money)
		{
			GetProfile().mMoney = money;
		}

		public void SaveProfile()
		{
			SaveToFile(kLocalProfileName, Encoding.UTF8.GetBytes(JsonClass.SerializeObject(GetProfile())), true);
		}

		/// <summary>
		/// A missing file gives an empty profile.
		/// </summary>
		public ProfileData LoadProfile(string name, bool isLocal)
		{
			byte[] data;
			if (!LoadFromFile(name, out data, isLocal))
			{
				return new ProfileData();
			}
			return JsonClass.DeserializeObject<ProfileData>(JSON.Parse(Encoding.UTF8.GetString(data)));
		}

		private ProfileData GetProfile()
		{
			if (mProfile == null)
			{
				mProfile = LoadProfile(kLocalProfileName, true);
			}
			return mProfile;
		}
	}
}
