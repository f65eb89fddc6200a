/*
 * A charger enemy that uses the body slam skill. It chases only when the target isn't stunned and
 * it isn't moving randomly. From idle it starts a chase with a 30% chance per check, and once
 * moving it keeps chasing. While preparing, it copies the current attack direction into the skill
 * every frame, so the slam aims at the latest direction.
 */
using UnityEngine;
using System;
using DG.Tweening;
using GFramework;
using RalraLia;
using QuariRix;
using QuariRix.Skill;
using QuariRix.Config.Skill;

	public class EnemyCharger : BaseEnemy
	{
		// Attack : Force Pushing
		float mAttackTime;

		public float AttackForce = 1000f;

		public override void Init ()
		{
			base.Init();
			mCurrentSkill = SkillManager.instance.CreateSkill (Skill.eSkillId.EST_BodySlam, this);
			IDLE_TIME = 1.5f;
			PREPARE_TIME = 2f;
			mAttackRate = 30;
			mEvadeMC = false;
		}

		protected override bool CanChaseTarget ()
		{
			return !mTarget.IsStunned() && !mMoveRandom && ((mCurrentState == ePlayerState.EPS_IDLE && UnityEngine.Random.Range(0,100) < mAttackRate) || mCurrentState == ePlayerState.EPS_MOVE); // attacking need some time
		}

		protected override bool CanAttack ()
		{
			return !mMoveRandom && !mTarget.IsStunned();
		}

		protected override bool IsCloseToTarget (float length)
		{
			// The length argument is ignored and a fixed 1 is used instead.
			return base.IsCloseToTarget (1f);
		}

		protected override void Update_EPS_PREPARE_SKILL (float dt)
		{
			base.Update_EPS_PREPARE_SKILL (dt);
			mCurrentSkill.mLastArrowDir = mAttackDir;
		}
	}
