/*
 * A kicker enemy that goes for the ball, takes it, and kicks it with a NormalKick skill using
 * KickForce. It chases only when the ball is loose, moving slower than 0.5, and at least 1 unit
 * from the target; the 1-unit test is done on the squared distance. It attacks only while it is
 * the ball's holder.
 */
using RalraLia;
using GFramework;
using QuariRix;
using QuariRix.Config.Skill;
using QuariRix.Skill;
using UnityEngine;

	public class EnemyKicker : BaseEnemy
	{
		public float KickForce = 800;

		public override void Init()
		{
			base.Init();
			mCanUseBall = true;
			mCurrentSkill = SkillManager.instance.CreateSkill(Skill.eSkillId.EST_NormalKick, this);
			((NormalKick)mCurrentSkill).DefaultForce = KickForce;
			mAttackRate = 40;
		}

		protected override bool CanChaseTarget()
		{
			if (mBall == null)
				return false;
			Vector3 diffPos = mTarget.transform.position - mBall.transform.position;
			diffPos.z = 0;
			return mBall.Holder == null && mBall.GetVelocity().magnitude < 0.5f && diffPos.sqrMagnitude >= 1;
		}

		protected override bool CanAttack()
		{
			return mBall != null && mBall.Holder != null && mBall.Holder.gameObject == gameObject && base.CanAttack();
		}

		protected override bool IsCloseToTarget(float length)
		{
			// Counts as close when within 0.02, or, when not moving randomly, as soon as anyone
			// holds the ball.
			return base.IsCloseToTarget(0.02f) || (!mMoveRandom && mBall != null && mBall.Holder != null);
		}

		protected override void SetMovePosToTarget()
		{
			mTargetPos = mBall.transform.position;
			// Clamps the ball position into the limit box, inset by half the collider size plus
			// 0.1 on each side. For example, a box starting at x 0 with a collider 1 wide gives a
			// minimum x of 0.6.
			if (mTargetPos.x < mLimitBox.min.x + mCollider.bounds.size.x / 2 + 0.1f)
				mTargetPos.x = mLimitBox.min.x + mCollider.bounds.size.x / 2 + 0.1f;
			else if (mTargetPos.x > mLimitBox.max.x - mCollider.bounds.size.x / 2 - 0.1f)
				mTargetPos.x = mLimitBox.max.x - mCollider.bounds.size.x / 2 - 0.1f;
			if (mTargetPos.y < mLimitBox.min.y + mCollider.bounds.size.y / 2 + 0.1f)
				mTargetPos.y = mLimitBox.min.y + mCollider.bounds.size.y / 2 + 0.1f;
			else if (mTargetPos.y > mLimitBox.max.y - mCollider.bounds.size.y / 2 - 0.1f)
				mTargetPos.y = mLimitBox.max.y - mCollider.bounds.size.y / 2 - 0.1f;
		}

		protected override void Update_EPS_PREPARE_SKILL(float dt)
		{
			base.Update_EPS_PREPARE_SKILL(dt);
			mCurrentSkill.mLastArrowDir = mAttackDir;
		}
	}
