/*
 * Singleton holding the music and sound settings; the constructor loads them from the profile
 * store, and Save writes the object as UTF-8 JSON under a fixed name.
 */
using System.Text;
using GFramework;

public class GameSetting : Singleton<GameSetting> {

	private const string SettingSaveName = "yolododo";

	public int mMusic;
	public int mSound;

	public GameSetting()
    {
		Load ();
	}

	public void Save()
	{
		string jsonData = JsonClass.SerializeObject (this);

		byte[] bin = Encoding.UTF8.GetBytes (jsonData);

		ProfileMgr.instance.SaveToFile(SettingSaveName, bin, true );
	}

	public void Load()
	{
		byte[] bin = null;
		
		if(ProfileMgr.instance.LoadFromFile(SettingSaveName, out bin, true))
		{
			string strJson = Encoding.UTF8.GetString(bin, 0, bin.Length);
	
			SimpleJSON.JSONNode root = SimpleJSON.JSON.Parse(strJson);

			// A missing key reads as 0; if no file loads, both fields keep their default of 0.
			mMusic = root["mMusic"]!=null?root["mMusic"].AsInt:0;
			mSound = root["mSound"]!=null?root["mSound"].AsInt:0;
		}
	}

}
