using UnityEngine;
using QuariRix.Config;

public class SkillManager : GFramework.Singleton<SkillManager>
{
    public enum eSkillType{
        EST_None = -1,
        EST_BodySlam = 0,
        EST_FireBall,
        EST_LightingBall,
        EST_SuperBall,
        EST_SuperMan,
        EST_FreezeTime,
        EST_Count
    }
    public BaseSkill GetSkill(eSkillType skillName,Player owner = null,UISkillButton btn= null){
        return null;
    }

    public BaseSkill CreateSkillWithButton(Skill.eSkillId id,Player owner,RectTransform buttonTransform = null){
        switch (id) {
        case Skill.eSkillId.EST_NormalKick:
            return new NormalKick(owner,buttonTransform);
        case Skill.eSkillId.EST_BodySlam:
            return new BodySlam(owner,buttonTransform);
        case Skill.eSkillId.EST_SuperBall:
            return new SuperBall(owner,buttonTransform);
        // Ids other than the three listed yield null, so callers get no skill for them.
        default:
            return null;
        }
    }
    public BaseSkill CreateSkill(Skill.eSkillId id,Player owner){
        // A null slot makes the skill buttonless, so preparing it sets EPS_PREPARE_SKILL on the
        // owner instead of aiming.
        return CreateSkillWithButton(id,owner,null);
    }
}
