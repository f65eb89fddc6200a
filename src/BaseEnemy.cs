/*
 * Runs enemy behaviour as a state machine on top of Player, driven by the Update_EPS_* overrides.
 * Idle waits out mDisableTime and picks a goal, either the target or a random point nearby. Move
 * walks to that goal while steering around the target, then rolls mAttackRate to either idle again
 * or prepare a skill. Prepare faces the target for PREPARE_TIME before entering the skill state.
 * Init must run first to fetch the target and stadium box from the current ActionPhaseState, and
 * CharacterUpdate does nothing until a target exists; on death the enemy drops a coin or diamond
 * and unregisters from EnemiesManager.
 */
using UnityEngine;
using GFramework;
using RalraLia;
using QuariRix;

public class BaseEnemy : Player
{
    /// <summary>
    /// Lower bound in seconds for idle pauses; GetIdleTime picks between this and three times it.
    /// </summary>
    public float IDLE_TIME = 1.5f;
    /// <summary>
    /// Seconds spent facing the target in EPS_PREPARE_SKILL before switching to EPS_SKILL.
    /// </summary>
    public float PREPARE_TIME = 1.5f;

	protected Player mTarget;
	protected Bounds mLimitBox;
	protected Vector3 mTargetPos;
    protected Vector3 mAttackDir;
	/// <summary>
	/// Shared countdown, used as the idle pause in EPS_IDLE and as the wind-up in
	/// EPS_PREPARE_SKILL.
	/// </summary>
	protected float mDisableTime;
	protected bool mEvadeMC = true;
	protected bool mMoveRandom;
	/// <summary>
	/// Percent chance, checked on arrival, to attack instead of idling; 0 never attacks and 100 or
	/// more always does.
	/// </summary>
	protected int mAttackRate;
	/// <summary>
	/// Steering bias of the evade branch: 1 toward the goal, -1 away from the target, 0 neither.
	/// </summary>
	private int mEvadeDrift;

	protected float GetIdleTime()
	{
		return Random.Range (IDLE_TIME, IDLE_TIME * 3);
	}

    public override void CharacterStart()
    {
        base.CharacterStart();
        mObjectType = QuariRix.eObjectType.ENEMY_BASE;
    }

    /// <summary>
    /// Reads the target and the stadium bounds from the current state, which must be an
    /// ActionPhaseState; the enemy starts with a 1.7 second pause.
    /// </summary>
    public override void Init()
	{
		base.Init();

		// Parameter
		mfPlayerSpeed = 2.2f;

        // Graphic
		mGraphic = transform.GetChild (0).GetComponent<CharacterController> ();

        // Target
		mTarget = (GFramework.SingletonMono<RalraLia.GameStateManager>.instance.CurrentState as ActionPhaseState).GetMC();
		mLimitBox = (GFramework.SingletonMono<RalraLia.GameStateManager>.instance.CurrentState as ActionPhaseState).GetStadium().GetStadiumBox();

		mDisableTime = 1.7f;

		FaceTo (Vector3.down);
	}

	// return true of false
	protected virtual bool CanChaseTarget()
	{
		// Base enemies never chase, so they always wander to random points near themselves.
		return false;
	}

	protected virtual bool CanAttack()
	{
		// Random.Range with ints excludes 100, giving values from 0 to 99.
		return Random.Range(0, 100) < mAttackRate;
	}

	protected virtual bool IsCloseToTarget(float length = 0.02f)
	{
		// length is compared with the squared distance, so the default 0.02 means about 0.14
		// units.
		return (transform.position - mTargetPos).sqrMagnitude <= length;
	}

	protected override void Update_EPS_IDLE (float dt)
	{
		if (mDisableTime > 0f) 
		{
			mDisableTime -= dt;
			return;
		}

		// A new goal is picked only after the pause; mMoveRandom records whether it is a wandering
		// point, for the evade checks in EPS_MOVE.
		mMoveRandom = false;
		if (CanChaseTarget ()) {
			SetMovePosToTarget ();
		} else {
			mMoveRandom = true;
			SetMovePosToRandom (0.5f, 2.5f);
		}

		SetPlayerNextState (ePlayerState.EPS_MOVE);
	}

	protected override void Update_EPS_MOVE (float dt)
	{
		if (CanChaseTarget ()) {
			SetMovePosToTarget ();
			mMoveRandom = false;
		} else if(!mMoveRandom) {
			// With no chase and no random goal, the goal becomes the current position, so the
			// arrival check below ends the move at once.
			mTargetPos = transform.position;
		}

		// The goal takes the enemy's z so that distances are measured in the plane.
		mTargetPos.z = transform.position.z;

		if (IsCloseToTarget())
		{
			if (!CanAttack ()) {
				mDisableTime = GetIdleTime ();
				SetPlayerNextState (ePlayerState.EPS_IDLE);
			} else {
				mDisableTime = PREPARE_TIME;
				SetPlayerNextState (ePlayerState.EPS_PREPARE_SKILL);
			}

			return;
		}

		Vector3 target = transform.position;
		Vector3 MCPos = mTarget.transform.position;
		MCPos.z = transform.position.z;

        // A goal within 1 unit of the target is dropped in favour of a fresh idle pause.
        if ((mEvadeMC || mMoveRandom) && (mTargetPos - MCPos).sqrMagnitude < 1)
        {
            mEvadeDrift = 0;
            mDisableTime = GetIdleTime();
            SetPlayerNextState(ePlayerState.EPS_IDLE);
        }
		else if (mEvadeMC && (transform.position - mTargetPos).sqrMagnitude > 1 && (MCPos - transform.position).sqrMagnitude < 1.5f)
		{
			// calculate dir
			Vector3 vToMC = transform.position - MCPos;
			vToMC.Normalize ();
			Vector3 vToTarget = mTargetPos - transform.position;
			vToTarget.Normalize ();

			// The escape heading averages away-from-target and toward-goal; with the target due
			// west and the goal due north it points north-east.
			Vector3 dir = (vToMC + vToTarget).normalized;

			// dir to target
			float area = 2;
			// When the target is within 2 units of a side wall and the heading points toward that
			// wall, the horizontal part flips. The vertical part also flips if the target is
			// nearer the goal's y than the enemy is. The next branch handles the top and bottom
			// walls the same way.
			if ((dir.x < 0 && MCPos.x - mLimitBox.min.x < area) || (dir.x > 0 && mLimitBox.max.x - MCPos.x < area))
			{
				dir.x *= -1;

				if (Mathf.Abs(mTarget.transform.position.y - mTargetPos.y) < Mathf.Abs(transform.position.y - mTargetPos.y))
					dir.y *= -1;
			}
			else if ((dir.y < 0 && MCPos.y - mLimitBox.min.y < area) || (dir.y > 0 && mLimitBox.max.y - MCPos.y < area))
			{
				dir.y *= -1;

				if (Mathf.Abs(mTarget.transform.position.x - mTargetPos.x) < Mathf.Abs(transform.position.x - mTargetPos.x))
					dir.x *= -1;
			}

			// mEvadeDrift gives hysteresis: once drifting toward the goal, the threshold drops from
			// 0.7 to 0.6.
			if ((MCPos - transform.position).sqrMagnitude > 0.7f + (mEvadeDrift > 0 ? -0.1f : 0))
			{
			    mEvadeDrift = 1;
                dir = (dir + vToTarget).normalized;
			}
			else if((MCPos - transform.position).sqrMagnitude < 0.3f)
            {
                // Inside about 0.55 units (squared 0.3) the heading is pulled further away from
                // the target.
                mEvadeDrift = -1;
                dir = (dir + vToMC).normalized;
            }
            else
            {
                mEvadeDrift = 0;
            }

			// One step of speed × dt along the heading, measured from the current position.
			target = Vector3.MoveTowards (transform.position, transform.position + dir, mfPlayerSpeed * dt);
		}
        else
        {
            mEvadeDrift = 0;
            target = Vector3.MoveTowards (transform.position, mTargetPos, mfPlayerSpeed * dt);
        }

		// A step that would overlap the target's box is refused, and the enemy only turns toward
		// the goal.
		if (CanMoveTo (target))
		{
			FaceTo ((target - transform.position).normalized);
			transform.position = target;
		} else
			FaceTo (mTargetPos - transform.position);
	}

	protected override void Update_EPS_PREPARE_SKILL(float dt)
	{
		// Re-aimed on every frame of the wind-up so the attack direction tracks the target; z is
		// dropped before normalizing.
		mAttackDir = mTarget.transform.position - transform.position;
		mAttackDir.z = 0;
        FaceTo(mAttackDir);

        mAttackDir.Normalize ();

		if (mDisableTime > 0f) 
		{
			mDisableTime -= dt;
			return;
		}

		SetPlayerNextState (ePlayerState.EPS_SKILL);
		// The next idle pause is set here, as the skill starts.
		mDisableTime = GetIdleTime ();
	}

	public override void CharacterUpdate(float dt)
	{
		// Nothing runs until Init has found a target.
		if (mTarget == null)
			return;
		
		base.CharacterUpdate (dt);
	}

	protected void FaceTo(Vector3 target)
	{
		// Picks the dominant axis; ties go vertical, so (1, 1) faces up and a zero vector faces
		// down.
		if (Mathf.Abs (target.x) > Mathf.Abs (target.y))
			ChangeDirection (target.x > 0 ? ePlayerDirectionEnum.EPD_Right : ePlayerDirectionEnum.EPD_Left);
		else
			ChangeDirection (target.y > 0 ? ePlayerDirectionEnum.EPD_Up : ePlayerDirectionEnum.EPD_Down);
	}

	private bool CanMoveTo(Vector3 nextPos)
	{
		// Both rectangles use the object position as corner and the collider bounds as size, so
		// the two are built alike.
		Rect nextRect = new Rect (new Vector2 (nextPos.x, nextPos.y), GetComponent<Collider2D> ().bounds.size);
		Rect MCRect = new Rect (new Vector2 (mTarget.transform.position.x, mTarget.transform.position.y), mTarget.GetComponent<Collider2D> ().bounds.size);

	    if (nextRect.Overlaps(MCRect))
			return false;

		return true;
	}

	protected override void DestroyPlayer(float delayTime)
	{
		GameObject obj = null;
		// A shocked enemy drops a diamond 10 percent of the time and otherwise a coin worth
		// double; any other death drops an ordinary coin.
		if (mGraphic != null && mGraphic.GetCurrentAnimationName () == "shock")
		{
			if (UnityEngine.Random.Range (0, 100) < 10)
				obj = EnemiesManager.instance.CreateItem (transform.position, QuariRix.eObjectType.DIAMOND);
			else {
				obj = EnemiesManager.instance.CreateItem (transform.position, QuariRix.eObjectType.COIN);
				if (obj != null)
					obj.GetComponent<BaseItem> ().mValue *= 2;
			}
		}
		else
			obj = EnemiesManager.instance.CreateItem (transform.position, QuariRix.eObjectType.COIN);

		// CreateItem may return null, and then no pop animation plays.
		if (obj != null)
			obj.GetComponent<BaseItem> ().PopCoin ();

		// The enemy is unregistered from the manager now, while the object itself lasts delayTime
		// more seconds.
		EnemiesManager.instance.DestroyEnemy (this.gameObject);
		Destroy (this.gameObject, delayTime);
	}

    void OnDestroy()
    {
        // The HP bar object is destroyed along with the enemy.
        if (mHPBar != null)
        {
            DestroyImmediate(mHPBar.gameObject);
            mHPBar = null;
        }
    }

	protected virtual void SetMovePosToTarget()
	{
		if (mTarget != null) 
		{
		    mTargetPos = mTarget.transform.position;
		}
	}

	/*
	 * Use this method to make a random pos to move
	 */
	protected void SetMovePosToRandom()
	{
		// Random point inside the stadium box, inset on each side by the collider size.
		mTargetPos = new Vector3(
		    Random.Range(mLimitBox.min.x + mCollider.bounds.size.x, mLimitBox.max.x - mCollider.bounds.size.x),
		    Random.Range(mLimitBox.min.y + mCollider.bounds.size.y, mLimitBox.max.y - mCollider.bounds.size.y),
		    transform.position.z
		);
	}

	protected void SetMovePosToRandom(float minRadius, float maxRadius)
	{
		// An empty or inverted range leaves the goal unchanged.
		if (minRadius >= maxRadius)
			return;

		Vector3 v = Random.insideUnitCircle;
		// For a sample of length r the offset length is min + r × (max - min); with 0.5, 2.5 and r
		// = 0.5 that gives 1.5.
		v = (v.normalized * minRadius + v * (maxRadius - minRadius));

		mTargetPos.x = transform.position.x + v.x;
		mTargetPos.y = transform.position.y + v.y;

		// limit border
		if (transform.position.x - maxRadius < mLimitBox.min.x + mCollider.bounds.size.x)
		{
			mTargetPos.x = mTargetPos.x - ((transform.position.x - maxRadius) - (mLimitBox.min.x + mCollider.bounds.size.x));
		}
		else if (transform.position.x + maxRadius > mLimitBox.max.x - mCollider.bounds.size.x)
		{
			mTargetPos.x = mTargetPos.x - ((transform.position.x + maxRadius) - (mLimitBox.max.x - mCollider.bounds.size.x));
		}

		if (transform.position.y - maxRadius < mLimitBox.min.y + mCollider.bounds.size.y)
		{
			mTargetPos.y = mTargetPos.y - ((transform.position.y - maxRadius) - (mLimitBox.min.y + mCollider.bounds.size.y));
		}
		else if (transform.position.y + maxRadius > mLimitBox.max.y - mCollider.bounds.size.y)
		{
			mTargetPos.y = mTargetPos.y - ((transform.position.y + maxRadius) - (mLimitBox.max.y - mCollider.bounds.size.y));
		}
	}
		
	protected void SetMovePosAwayFromPlayer(float radius)
	{
		Vector2 distance = new Vector2(
			Mathf.Min (mLimitBox.max.x - mCollider.bounds.size.x, mTarget.transform.position.x + radius) - Mathf.Max (mLimitBox.min.x + mCollider.bounds.size.x, mTarget.transform.position.x - radius),
			Mathf.Min (mLimitBox.max.y - mCollider.bounds.size.y, mTarget.transform.position.y + radius) - Mathf.Max (mLimitBox.min.y + mCollider.bounds.size.y, mTarget.transform.position.y - radius)
		);
	}

    /// <summary>
    /// Sets both maximum and current health, so the enemy starts at full health.
    /// </summary>
    public void SetStat(float hp)
    {
        mMaxHP = hp;
        mCurrentHP = hp;
    }
}
