using UnityEngine;
using QuariRix.Config;

public class SuperBall : BaseSkill{

    /// <summary>
    /// Data, id and owner are set before Init because Init reads mSkillData and the button handlers
    /// use mOwner.
    /// </summary>
    public SuperBall(Player owner,RectTransform buttonTransform){
        mSkillData = GFramework.Singleton<ConfigManager>.instance.configSkill.GetSkill(Skill.eSkillId.EST_SuperBall);
        SkillId     = Skill.eSkillId.EST_SuperBall;
        mOwner  = owner;

        Init(buttonTransform);
    }

    public override void OnCastSkill ()
    {
        base.OnCastSkill();
        // The base call hides the arrow first; if the owner cannot kick, the cast ends there.
        if(!mOwner.CheckCanKickBall())
        {
            return ;
        }     
        mOwner.GetBall().Kicked(mLastArrowDir.normalized * 1000);
        mOwner.GetBall().mTargetScale = new Vector3(0.4f, 0.4f, 1);
        mOwner.GetBall().OnHitEffectList = mSkillData.Effects;
    }

    protected override bool CanCastSkill ()
    {
        // Keeps the button enabled only while the owner is the ball's holder.
        return mOwner == mOwner.GetBall().Holder;
    }
}
