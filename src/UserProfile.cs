/*
 * Holds the player's gold, diamonds, league points and per-character upgrade records as a
 * singleton, and stores them in a local file through ProfileMgr as UTF-8 JSON. Every change raises
 * a UI update event and saves at once. Load reads each value by its field name, using 0 when it is
 * missing, and always leaves the character list with at least one entry.
 */
using UnityEngine;
using RalraLia;
using System.Text;
using System.Collections.Generic;
using SimpleJSON;
using GFramework;

public class UserProfile : Singleton<UserProfile> 
{
    public int mGold;
    public int mDiamond;
    public int mLeaguePoint;
    public List<CharacterUpgradeInfo> mOwnerCharacterUpdateInfo = new List<CharacterUpgradeInfo>();

    string mLocalFileSaveName = "zuenalea";
    void RefreshUI()
    {
        UIEventManager.instance.Notify("UIEvent_Update_UserProfile", null, null, 0f);
    }
	
    public void AddLeaguePoint(int _point)
    {
        mLeaguePoint += _point;
        // Only league points are clamped at 0. PayGold and PayDiamond can take a balance below
        // zero unless the caller checks first, as PopupUpgradeMC does with EnoughGold.
        if (mLeaguePoint < 0)
            mLeaguePoint = 0;
        RefreshUI();
        Save();
    }

    public void AddGold(int _gold)
    {
        mGold += _gold;
        RefreshUI();
        Save();
    }
         

    public void AddDiamond(int _diamond)
    {
        mDiamond += _diamond;
        RefreshUI();
        Save();
    }
    public void PayDiamond(int _diamond)
    {
        mDiamond -=  _diamond;
        RefreshUI();
        Save();
    }


    public void PayGold(int _gold)
    {
        mGold -= _gold;
        RefreshUI();
        Save();
    }

    public bool EnoughGold(int _gold)
    {
        return mGold >= _gold;
    }

   

    public void Save()
    {
        // Load looks values up by the keys mGold, mDiamond, mLeaguePoint and
        // mOwnerCharacterUpdateInfo, so renaming these fields would stop saved values from
        // loading.
        string saveData=JsonClass.SerializeObject(this);
        byte[] bytes = Encoding.UTF8.GetBytes(saveData);
        ProfileMgr.instance.SaveToFile(mLocalFileSaveName, bytes, true);
    }


    public void Load()
    {
        byte[] bytes = null;
        if (ProfileMgr.instance.LoadFromFile(mLocalFileSaveName, out bytes, true))
        {
            string json = System.Text.Encoding.UTF8.GetString(bytes, 0, bytes.Length);
            JSONNode n = JSON.Parse(json);
            mGold = n["mGold"] != null ? n["mGold"].AsInt : 0;
            mDiamond = n["mDiamond"] != null ? n["mDiamond"].AsInt : 0;
            mLeaguePoint = n["mLeaguePoint"] != null ? n["mLeaguePoint"].AsInt : 0;

            if (n["mOwnerCharacterUpdateInfo"] != null)
            {
                // Only this branch clears the list; the other two branches append the default to
                // whatever the list already holds.
                mOwnerCharacterUpdateInfo.Clear();

                for (int i = 0; i < n["mOwnerCharacterUpdateInfo"].Count; i++)
                {
                    mOwnerCharacterUpdateInfo.Add(JsonClass.DeserializeObject<CharacterUpgradeInfo>(n["mOwnerCharacterUpdateInfo"][i]));
                }

                if (mOwnerCharacterUpdateInfo.Count == 0)
                {
                    // The default record is character 0 with no bought points.
                    mOwnerCharacterUpdateInfo.Add(new CharacterUpgradeInfo(0));//default static push
                }
            }
            else
            {
                mOwnerCharacterUpdateInfo.Add(new CharacterUpgradeInfo(0));//default static push
            }

           
        }
        else
        {
            mOwnerCharacterUpdateInfo.Add(new CharacterUpgradeInfo(0));//default static push
        }
    }

   
}

/// <summary>
/// Points bought on top of a character's config base stats; PopupUpgradeMC adds them to BaseStr,
/// BaseAgi and BaseDex. As a class it is shared by reference, so changes made through the list are
/// saved with the profile.
/// </summary>
public class CharacterUpgradeInfo
{
    public int CharacterID;
    public int UpdatedStr;
    public int UpdatedAgi;
    public int UpdatedDex;

    public CharacterUpgradeInfo() { }

    public CharacterUpgradeInfo(int id, int str = 0, int agi = 0, int dex = 0)
    {
        CharacterID = id;
        UpdatedStr = str;
        UpdatedAgi = agi;
        UpdatedDex = dex;
    }
}
