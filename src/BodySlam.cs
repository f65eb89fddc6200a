/*
 * Body-slam skill: it reads its config and, when cast, charges the owner along the last aim
 * direction with force 1000.
 */
using UnityEngine;
using GFramework;
using QuariRix.Config;

public class BodySlam : BaseSkill
{
    public BodySlam(Player owner,RectTransform buttonTransform)
    {
        mSkillData = Singleton<ConfigManager>.instance.configSkill.GetSkill(Skill.eSkillId.EST_BodySlam);
        SkillId = Skill.eSkillId.EST_BodySlam;
        mOwner = owner;
        Init(buttonTransform);
    }

    public override void OnCastSkill()
    {
        base.OnCastSkill();
        mOwner.SetChargeForce(mLastArrowDir.normalized, 1000f);
        // The owner carries the skill's effects, so they apply to whatever the charge hits.
        mOwner.OnHitEffectList = mSkillData.Effects;
    }
}
