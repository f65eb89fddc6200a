/*
 * An archer enemy. When its skill preparation hands over to the skill state, it fires a bullet
 * picked at random from mBullerList along the attack direction, then drops back to idle. Each
 * bullet carries two hit effects, base damage 1 and a stun with value 1.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using QuariRix.Skill;
using GFramework;
using QuariRix.Config.Skill;

	public class EnemyArcher : BaseEnemy
	{
		public List<GameObject> mBullerList;
		public List<Transform> mBullerStartPos;

		float mAttackTime;

		public override void Init ()
		{
			base.Init ();
			mAttackRate = 35;
		}

		protected override void Update_EPS_PREPARE_SKILL (float dt)
		{
			base.Update_EPS_PREPARE_SKILL (dt);
			if (mNextState == ePlayerState.EPS_SKILL)
			{
				Bullet bullet = Instantiate(mBullerList[UnityEngine.Random.Range(0, mBullerList.Count)]).GetComponent<Bullet>();
				// mBullerStartPos is indexed by the facing enum's integer value, so it needs one
				// entry per direction.
				bullet.transform.position = mBullerStartPos[(int)mPlayerDirection].position;

				// The direction is normalized here; the 3 is passed through to Bullet.Init
				// unchanged.
				bullet.Init(mAttackDir.normalized, 3);
				bullet.OnHitEffectList = new SkillEffectConfig[2];
				bullet.OnHitEffectList[0] = new SkillEffectConfig();
				bullet.OnHitEffectList[0].Id = eEffectId.BASE_DAMAGE;
				bullet.OnHitEffectList[0].Value = 1;
				bullet.OnHitEffectList[1] = new SkillEffectConfig();
				bullet.OnHitEffectList[1].Id = eEffectId.STUN;
				bullet.OnHitEffectList[1].Value = 1;
				bullet.OnHitEffectList[1].Multiply = 1f;
				SetPlayerNextState(ePlayerState.EPS_IDLE);
			}
		}
	}
