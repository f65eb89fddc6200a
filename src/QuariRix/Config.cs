using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;
using GFramework;
using QuariRix.Skill;

namespace QuariRix.Config.Skill
{
	/// <summary>
	/// One effect of a hit: BASE_DAMAGE takes Value hit points, STUN stuns for Value x Multiply seconds.
	/// </summary>
	public class SkillEffectConfig
	{
		public eEffectId Id;
		public float Value;
		public float Multiply = 1f;
	}
}

namespace QuariRix.Config
{
	public class CharacterConfigInfo
	{
		public string Name;
		public string Description;
		public string IconPath;
		public int BaseStr;
		public int BaseAgi;
		public int BaseDex;
		public int MaxStat;
	}

	public class CasinoItemConfig
	{
		public string image_path;
		public float probability;
	}

	public class ConfigCasinoRecord
	{
		public int cost;
		public CasinoItemConfig[] items;
	}

	public class ConfigWaveRecord
	{
		public EnemyInfo[] wave;
	}

	/// <summary>
	/// Config/league.json: the leagues in ascending Point2Reach, the index being the ID.
	/// </summary>
	public class ConfigLeague
	{
		private List<LeagueInfo> mLeagueInfos;

		public ConfigLeague(JSONNode root)
		{
			mLeagueInfos = JsonClass.DeserializeObject<List<LeagueInfo>>(root);
		}

		public List<LeagueInfo> GetConfigLeagueInfos()
		{
			return mLeagueInfos;
		}
	}

	/// <summary>
	/// Config/skill.json: one entry a skill, keyed by its eSkillId name.
	/// </summary>
	public class ConfigSkills
	{
		private Dictionary<global::Skill.eSkillId, global::Skill.ConfigSkill> mSkills = new Dictionary<global::Skill.eSkillId, global::Skill.ConfigSkill>();

		public ConfigSkills(JSONNode root)
		{
			foreach (global::Skill.eSkillId id in System.Enum.GetValues(typeof(global::Skill.eSkillId)))
			{
				if (root[id.ToString()] != null)
				{
					mSkills[id] = JsonClass.DeserializeObject<global::Skill.ConfigSkill>(root[id.ToString()]);
				}
			}
		}

		public global::Skill.ConfigSkill GetSkill(global::Skill.eSkillId id)
		{
			return mSkills.ContainsKey(id) ? mSkills[id] : null;
		}
	}

	/// <summary>
	/// Config/character.json: the characters, the index being the character ID.
	/// </summary>
	public class ConfigCharacter
	{
		private CharacterConfigInfo[] mCharacters;

		public ConfigCharacter(JSONNode root)
		{
			mCharacters = JsonClass.DeserializeObject<CharacterConfigInfo[]>(root);
		}

		public CharacterConfigInfo GetConfigCharacter(int id)
		{
			return (id >= 0 && id < mCharacters.Length) ? mCharacters[id] : null;
		}
	}

	/// <summary>
	/// Config/casino.json: the roll's diamond cost and the rewards on the board.
	/// </summary>
	public class ConfigCasino
	{
		private ConfigCasinoRecord mRecord;

		public ConfigCasino(JSONNode root)
		{
			mRecord = JsonClass.DeserializeObject<ConfigCasinoRecord>(root);
		}

		public ConfigCasinoRecord GetConfig()
		{
			return mRecord;
		}
	}

	/// <summary>
	/// Config/wave.json: the waves, the index being the wave ID that a league's match lists.
	/// </summary>
	public class ConfigWave
	{
		private ConfigWaveRecord[] mWaves;

		public ConfigWave(JSONNode root)
		{
			mWaves = JsonClass.DeserializeObject<ConfigWaveRecord[]>(root);
		}

		/// <summary>
		/// Null for an unknown wave ID.
		/// </summary>
		public ConfigWaveRecord GetWave(int id)
		{
			return (id >= 0 && id < mWaves.Length) ? mWaves[id] : null;
		}
	}

	/// <summary>
	/// All the config data, read from the TextAssets under Resources/Config by Init, which
	/// MainMenuState.Init calls.
	/// </summary>
	public class ConfigManager : Singleton<ConfigManager>
	{
		public ConfigLeague configLeague;
		public ConfigSkills configSkill;
		public ConfigCharacter configCharacter;
		public ConfigCasino configCasino;
		public ConfigWave configWave;

		public void Init()
		{
			configLeague = new ConfigLeague(Load("league"));
			configSkill = new ConfigSkills(Load("skill"));
			configCharacter = new ConfigCharacter(Load("character"));
			configCasino = new ConfigCasino(Load("casino"));
			configWave = new ConfigWave(Load("wave"));
		}

		private static JSONNode Load(string name)
		{
			return JSON.Parse(Resources.Load<TextAsset>("Config/" + name).text);
		}
	}
}
