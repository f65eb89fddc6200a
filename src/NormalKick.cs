/*
 * Kick skill, castable only while the owner holds the ball. While aiming with a button, the arrow
 * grows and brightens with the hold value. A cast kicks the ball along the last aim direction,
 * with force set by the hold value or DefaultForce without a button, then gives the ball the
 * skill's hit effects.
 */
using UnityEngine;
using QuariRix.Config;
using RalraLia;
using GFramework;
public class NormalKick : BaseSkill
{
    public float DefaultForce = 800;

    public NormalKick(Player owner, RectTransform buttonTransform)
    {
        mSkillData = Singleton<ConfigManager>.instance.configSkill.GetSkill(Skill.eSkillId.EST_NormalKick);
        SkillId = Skill.eSkillId.EST_NormalKick;
        mOwner = owner;
        if (mButton != null)
        {
            mButton.Time2MaxValue = 0.5f;
        }

        Init(buttonTransform);
    }
    public override void Update(float dt)
    {
        base.Update(dt);
        if (mButton != null && mShowArrow)
        {
            MainCharacter owner = mOwner.GetComponent<MainCharacter>();
            owner.mDirectionArrowObj.SetActive(true);
            Vector3 defaultScale = new Vector3(0.2f, 0.2f, 0);
            Vector3 maxScale = new Vector3(0.8f, 0.8f, 0);
            // Hold 0.5 gives scale 0.5 and alpha 0.35, midway between the 0.2 and 0.8 scale and
            // the 0.2 and 0.5 alpha.
            owner.mDirectionArrowObj.transform.localScale = defaultScale + (maxScale - defaultScale) * mButton.HoldValue;
            owner.mDirectionArrowObj.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, Utility.Lerp(0.2f, 0.5f, mButton.HoldValue));
        }
    }

    public override void OnCastSkill()
    {
        base.OnCastSkill();
        if (!mOwner.CheckCanKickBall())
        {
            return;
        }

        if (mButton != null)
        {
            MainCharacter owner = mOwner.GetComponent<MainCharacter>();
            // With min force 500, max 1500 and hold 0.25, the kick force is 750.
            mOwner.GetBall().Kicked(mLastArrowDir.normalized * (owner.mfMinKickForce + (owner.mfMaxKickForce - owner.mfMinKickForce) * mButton.HoldValue));
            // After the kick, the arrow is left at full size and its highest alpha.
            owner.mDirectionArrowObj.transform.localScale = new Vector3(0.8f, 0.8f, 0);
            owner.mDirectionArrowObj.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0.5f);

        }
        else
        {
            mOwner.GetBall().Kicked(mLastArrowDir.normalized * DefaultForce);
        }
        // Effects are set on the ball, so they apply to what the kicked ball hits.
        mOwner.GetBall().OnHitEffectList = mSkillData.Effects;
    }
    protected override bool CanCastSkill()
    {
        return mOwner == mOwner.GetBall().Holder;
    }
}
