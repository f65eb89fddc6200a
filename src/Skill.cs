using QuariRix.Config.Skill;

/// <summary>
/// Skill ids and the config record of one skill. It sits in the global namespace because
/// QuariRix.Config.Skill is a namespace.
/// </summary>
public class Skill
{
	public enum eSkillId
	{
		EST_BodySlam = 0,
		EST_NormalKick,
		EST_SuperBall,
	}

	public class ConfigSkill
	{
		public ButtonWithHoldValue.eButtonType Type;
		/// <summary>
		/// The button's normal and held sprites.
		/// </summary>
		public string[] Image;
		public float Cooldown;
		public SkillEffectConfig[] Effects;
		public string mPrepareSkillAniName;
		public string mSkillAniName;
	}
}
