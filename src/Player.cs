using UnityEngine;
using System.Collections.Generic;
using GFramework;
using RalraLia;
using QuariRix;
using QuariRix.Skill;
using QuariRix.Config.Skill;

/// <summary>
/// A character with a state machine, skills, hit points and the ball: the base of MainCharacter and
/// BaseEnemy. States change through SetPlayerNextState and take effect at the next CharacterUpdate.
/// </summary>
public class Player : BaseCharacter
{
	/// <summary>
	/// CharacterController's animation table takes the state as its column: idle, stun, run, idle.
	/// </summary>
	public enum ePlayerState
	{
		EPS_IDLE = 0,
		EPS_STUNNED = 1,
		EPS_MOVE = 2,
		EPS_PREPARE_SKILL = 3,
		EPS_SKILL = 4,
	}

	/// <summary>
	/// Right, up, left, down: times 90 gives the facing angle.
	/// </summary>
	public enum ePlayerDirectionEnum
	{
		EPD_Right = 0,
		EPD_Up = 1,
		EPD_Left = 2,
		EPD_Down = 3,
	}

	const float kHPPerStr = 2f;
	const float kBaseSpeed = 1.5f;
	const float kSpeedPerAgi = 0.2f;
	const float kKickAnglePerDex = 6f;
	const float kDeathDelay = 0.5f;

	public BaseSkill mCurrentSkill;

	protected ePlayerState mCurrentState = ePlayerState.EPS_IDLE;
	protected ePlayerState mNextState = ePlayerState.EPS_IDLE;
	protected ePlayerDirectionEnum mPlayerDirection = ePlayerDirectionEnum.EPD_Right;
	protected List<BaseSkill> mSkills = new List<BaseSkill>();
	protected Ball mBall;
	protected bool mCanUseBall;
	protected CharacterHPBar mHPBar;
	protected float mCurrentHP;
	protected float mMaxHP;
	protected int mPlayerStr;
	protected int mPlayerAgi;
	protected int mPlayerDex;
	protected float mfPlayerSpeed;
	protected float mfKickAngle;
	protected Collider2D mCollider;

	private float mfStunTime;
	private bool mIsDead;
	/// <summary>
	/// Who this charge has already hit, so a contact that lasts several steps hurts once.
	/// </summary>
	private List<Player> mChargeHits = new List<Player>();

	public override void CharacterStart()
	{
		base.CharacterStart();
		mCollider = GetComponent<Collider2D>();
	}

	/// <summary>
	/// Stats (Str, Agi, Dex) must be set before: they give max HP, speed and kick angle.
	/// </summary>
	public virtual void Init()
	{
		ActionPhaseState state = SingletonMono<GameStateManager>.instance.CurrentState as ActionPhaseState;
		if (state != null)
		{
			mBall = state.GetBall();
		}

		mMaxHP = mPlayerStr * kHPPerStr;
		mCurrentHP = mMaxHP;
		mfPlayerSpeed = kBaseSpeed + mPlayerAgi * kSpeedPerAgi;
		mfKickAngle = mPlayerDex * kKickAnglePerDex;

		mCurrentState = ePlayerState.EPS_IDLE;
		mNextState = ePlayerState.EPS_IDLE;

		mGraphic = transform.GetChild(0).GetComponent<CharacterController>();
		if (mGraphic != null)
		{
			mGraphic.Init();
		}

		GameObject hpBarPrefab = Resources.Load<GameObject>("Prefabs/UI/CharacterHPBar");
		if (hpBarPrefab != null)
		{
			mHPBar = Instantiate(hpBarPrefab).GetComponent<CharacterHPBar>();
			mHPBar.transform.SetParent(SingletonMono<CanvasManager>.instance.mCharacterHPBarGroup, false);
		}
	}

	public void SetPlayerNextState(ePlayerState state)
	{
		mNextState = state;
	}

	public ePlayerState GetPlayerCurrentState()
	{
		return mCurrentState;
	}

	public void ChangeDirection(ePlayerDirectionEnum direction)
	{
		mPlayerDirection = direction;
		// The skill animation plays whatever the facing.
		if (mGraphic != null && mCurrentState != ePlayerState.EPS_SKILL)
		{
			mGraphic.ChangeAnimation(mPlayerDirection, mCurrentState);
		}
	}

	public ePlayerDirectionEnum GetDirection()
	{
		return mPlayerDirection;
	}

	/// <summary>
	/// Starts a charge: the velocity that the force gives in one physics step. OnHitEffectList (set
	/// by the skill) is cleared when the charge stops.
	/// </summary>
	public void SetChargeForce(Vector3 dir, float force)
	{
		mChargeHits.Clear();
		mRigidbody2D.velocity = new Vector2(dir.x, dir.y) * (force / mRigidbody2D.mass * Time.fixedDeltaTime);
	}

	public bool CheckCanKickBall()
	{
		return CheckCanKickBall(mBall);
	}

	public bool CheckCanKickBall(Ball ball)
	{
		return ball != null && ball.Holder == this;
	}

	public Ball GetBall()
	{
		return mBall;
	}

	public bool IsStunned()
	{
		return mCurrentState == ePlayerState.EPS_STUNNED || mNextState == ePlayerState.EPS_STUNNED;
	}

	/// <summary>
	/// CharacterController calls this at every animation end; only the end of the skill animation
	/// casts, then the player goes back to idle.
	/// </summary>
	public void OnCastSkill()
	{
		if (mCurrentState != ePlayerState.EPS_SKILL)
			return;

		if (mCurrentSkill != null)
		{
			mCurrentSkill.OnCastSkill();
		}
		SetPlayerNextState(ePlayerState.EPS_IDLE);
	}

	public override void CharacterFixedUpdate()
	{
		base.CharacterFixedUpdate();

		// A charge ends when the body stops, a wall included.
		if (mRigidbody2D != null && mRigidbody2D.velocity.sqrMagnitude <= 0.01f)
		{
			mAttackEffects = null;
		}
	}

	public override void CharacterUpdate(float dt)
	{
		if (mIsDead)
			return;

		// Nothing but the end of the stun leaves it.
		if (mCurrentState == ePlayerState.EPS_STUNNED && mfStunTime > 0)
		{
			mNextState = ePlayerState.EPS_STUNNED;
		}

		if (mNextState != mCurrentState)
		{
			OnPlayerChangeState();
		}

		switch (mCurrentState)
		{
			case ePlayerState.EPS_IDLE:
				Update_EPS_IDLE(dt);
				break;
			case ePlayerState.EPS_STUNNED:
				Update_EPS_STUNNED(dt);
				break;
			case ePlayerState.EPS_MOVE:
				Update_EPS_MOVE(dt);
				break;
			case ePlayerState.EPS_PREPARE_SKILL:
				Update_EPS_PREPARE_SKILL(dt);
				break;
		}

		for (int i = 0; i < mSkills.Count; i++)
		{
			if (mSkills[i] != null)
			{
				mSkills[i].Update(dt);
			}
		}

		// A held ball rides in front of its holder.
		if (CheckCanKickBall())
		{
			float angle = (int)mPlayerDirection * 90 * Mathf.Deg2Rad;
			float distance = (mCollider != null ? Mathf.Max(mCollider.bounds.extents.x, mCollider.bounds.extents.y) : 0.2f) + mBall.GetSize() / 2;
			mBall.transform.position = transform.position + new Vector3(Mathf.Cos(angle), Mathf.Sin(angle), 0) * distance;
		}

		if (mHPBar != null && mHPBar.gameObject.activeSelf)
		{
			mHPBar.transform.localPosition = SingletonMono<UIManager>.instance.WorldToUICanvasPos(transform.position + Vector3.up);
		}
	}

	/// <summary>
	/// mNextState becomes current, with its animation: the skill's own for EPS_SKILL, else the
	/// controller's table by facing and state.
	/// </summary>
	protected virtual void OnPlayerChangeState()
	{
		mCurrentState = mNextState;
		if (mGraphic == null)
			return;

		if (mCurrentState == ePlayerState.EPS_SKILL)
		{
			if (mCurrentSkill != null)
			{
				mGraphic.ChangeAnimation(mCurrentSkill.GetSkillAnimationName());
			}
		}
		else
		{
			mGraphic.ChangeAnimation(mPlayerDirection, mCurrentState);
		}
	}

	protected virtual void Update_EPS_IDLE(float dt)
	{
	}

	protected virtual void Update_EPS_MOVE(float dt)
	{
	}

	protected virtual void Update_EPS_PREPARE_SKILL(float dt)
	{
	}

	protected virtual void Update_EPS_STUNNED(float dt)
	{
		mfStunTime -= dt;
		if (mfStunTime <= 0)
		{
			mfStunTime = 0;
			SetPlayerNextState(ePlayerState.EPS_IDLE);
		}
	}

	/// <summary>
	/// Every contact, on each physics step while it lasts: takes the free ball, and hits (a kicked
	/// ball of the other side, a bullet, a charging player of the other side) each once; the main
	/// character picks up items.
	/// </summary>
	public void HandleCollisionEnter2D(GameObject other)
	{
		if (mIsDead || other == null)
			return;

		Ball ball = other.GetComponent<Ball>();
		if (ball != null)
		{
			if (ball.Holder == null && ball.OnHitEffectList != null && IsOtherSide(ball.LastHolder))
			{
				SkillEffectConfig[] effects = ball.OnHitEffectList;
				ball.OnHitEffectList = null;
				TakeHit(effects);
			}

			// Not the ball it has just kicked while that still moves as a kicked ball (speed 3 and up,
			// as its trail shows); once slower it is free to take again.
			if (mCanUseBall && !IsStunned() && ball.Holder == null && !(ball.OnKicked && ball.LastHolder == this && ball.GetVelocity().magnitude >= 3))
			{
				mBall = ball;
				ball.Holder = this;
			}
			return;
		}

		Bullet bullet = other.GetComponent<Bullet>();
		if (bullet != null)
		{
			if (mObjectType == eObjectType.PLAYER && bullet.OnHitEffectList != null)
			{
				SkillEffectConfig[] effects = bullet.OnHitEffectList;
				bullet.OnHitEffectList = null;
				Destroy(bullet.gameObject);
				TakeHit(effects);
			}
			return;
		}

		BaseItem item = other.GetComponent<BaseItem>();
		if (item != null)
		{
			// A disabled item is one already taken, waiting for its destruction.
			if (mObjectType == eObjectType.PLAYER && item.enabled)
			{
				item.enabled = false;
				ActionPhaseState state = SingletonMono<GameStateManager>.instance.CurrentState as ActionPhaseState;
				if (state != null && item.mType == eObjectType.COIN)
					state.AddGoldReward(item.mValue);
				else if (state != null && item.mType == eObjectType.DIAMOND)
					state.AddDiamondReward(item.mValue);
				Destroy(item.gameObject);
			}
			return;
		}

		Player player = other.GetComponent<Player>();
		if (player != null && player.OnHitEffectList != null && IsOtherSide(player) && !player.mChargeHits.Contains(this))
		{
			player.mChargeHits.Add(this);
			TakeHit(player.OnHitEffectList);
		}
	}

	bool IsOtherSide(Player other)
	{
		return other != null && other.ObjectType != mObjectType;
	}

	/// <summary>
	/// BASE_DAMAGE takes Value hit points; STUN stuns for Value x Multiply seconds.
	/// </summary>
	protected void TakeHit(SkillEffectConfig[] effects)
	{
		float damage = 0;
		float stunTime = 0;
		foreach (SkillEffectConfig effect in effects)
		{
			if (effect == null)
				continue;
			if (effect.Id == eEffectId.BASE_DAMAGE)
				damage += effect.Value;
			else if (effect.Id == eEffectId.STUN)
				stunTime += effect.Value * effect.Multiply;
		}

		if (stunTime > 0)
		{
			Stun(stunTime);
		}

		if (damage > 0)
		{
			mCurrentHP = Mathf.Max(0, mCurrentHP - damage);
			if (mHPBar != null)
			{
				mHPBar.OnTakeDamage(mMaxHP > 0 ? mCurrentHP / mMaxHP : 0);
			}
			if (mCurrentHP <= 0)
			{
				mIsDead = true;
				DropBall();
				DestroyPlayer(kDeathDelay);
			}
		}
	}

	/// <summary>
	/// A skill being aimed or cast is cancelled, a held ball is dropped; idle when the time runs out.
	/// </summary>
	protected void Stun(float time)
	{
		if (mCurrentSkill != null)
		{
			mCurrentSkill.ForceCancel();
		}
		DropBall();
		mfStunTime = Mathf.Max(mfStunTime, time);
		SetPlayerNextState(ePlayerState.EPS_STUNNED);
	}

	void DropBall()
	{
		if (CheckCanKickBall())
		{
			mBall.Holder = null;
		}
	}

	protected virtual void DestroyPlayer(float delayTime)
	{
		Destroy(gameObject, delayTime);
	}
}
