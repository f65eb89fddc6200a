/*
 * Base behaviour for moving objects: Awake runs the virtual CharacterStart, Update hands frame
 * time to CharacterUpdate, and FixedUpdate applies friction through CharacterFixedUpdate. One
 * static flag pauses all characters at once. Each instance saves its velocity and animation speed
 * on the first paused frame and restores them on the first unpaused one. When friction leaves a
 * body barely moving, OnCharacterStopMove is called, and subclasses extend it.
 */
using UnityEngine;
using QuariRix;

public class BaseCharacter : MonoBehaviour
{
	protected Rigidbody2D mRigidbody2D;
	protected eObjectType mObjectType;
	/// <summary>
	/// Static, so SetPause affects every character; each instance keeps its own mLastPause to
	/// detect the change.
	/// </summary>
	protected static bool mIsPaused;
	private bool mLastPause;

	protected CharacterController mGraphic;
	protected float mCharacterMass;
    protected QuariRix.Config.Skill.SkillEffectConfig[] mAttackEffects;
    public QuariRix.Config.Skill.SkillEffectConfig[] OnHitEffectList{ get{ return mAttackEffects; } set{ mAttackEffects = value; } }
	protected static float kFriction = 100;
    public static int zLayerBall = -1;
    public static int zLayerPlayer = -2;

    private float mBackupAnimeTimeScale = 1f;
    private Vector2 mBackupVelocity = Vector2.zero;

	protected float mfArea = 1f;
	public eObjectType ObjectType { get{ return mObjectType; } }

	/// <summary>
	/// Unity calls this once per instance, so subclasses do their setup by overriding
	/// CharacterStart.
	/// </summary>
	void Awake()
	{
		CharacterStart ();
	}

	public static void SetPause(bool state)
	{
		mIsPaused = state;
	}

	void FixedUpdate()
	{
		if (mIsPaused) 
			return;

		CharacterFixedUpdate ();
	}

	void LateUpdate()
	{
		// Copies y into z every frame so objects lower on screen get a smaller z.
		float zCache = transform.position.y;
		transform.position = new Vector3 (transform.position.x, transform.position.y, zCache);
	}

	void Update()
	{
		if (mIsPaused) 
		{
			// Only on the first paused frame are the animation speed and velocity saved, the
			// animation frozen and the body stopped; later paused frames just return.
			if (!mLastPause) 
			{
				mLastPause = true;

				if (mGraphic != null) 
				{
                    mBackupAnimeTimeScale = mGraphic.GetTimeScale();
				    mGraphic.OnCharacterIdle();
				}

                mBackupVelocity = mRigidbody2D.velocity;
                mRigidbody2D.velocity = Vector2.zero;
			}
			return; 
		}
		else if (mLastPause)
		{
			// On the first unpaused frame the saved animation speed and velocity are restored
			// before normal updates resume.
			mLastPause = false;

			if (mGraphic != null) 
			{
                mGraphic.SetTimeScale(mBackupAnimeTimeScale);
            }

            mRigidbody2D.velocity = mBackupVelocity;
		}

		CharacterUpdate (Time.deltaTime);
	}

	public Vector2 GetVelocity()
	{
		return mRigidbody2D.velocity;
	}

	public void ResetForce()
	{
		mRigidbody2D.velocity = Vector2.zero;
	}

    public virtual void CharacterStart()
	{
		mRigidbody2D = GetComponent<Rigidbody2D> ();
        mCharacterMass = mRigidbody2D.mass;
        mObjectType = eObjectType.BASE;
	}

	public virtual void CharacterFixedUpdate()
	{
		if (mRigidbody2D == null)
			return;
		
	    Vector2 dir = mRigidbody2D.velocity;

        // Speeds above zero but at most 0.1 count as stopped, and friction is skipped for that
        // step.
        if (dir.sqrMagnitude > 0 && dir.sqrMagnitude <= 0.01f)
        {
            OnCharacterStopMove ();
            return;
        }

        dir.Normalize();
        // The force opposes motion with size mass × fixedDeltaTime × kFriction × mfArea. For mass
        // 1 and a 0.02 step that is 2, which removes 0.04 speed per step whatever the mass. A zero
        // velocity normalizes to zero, so it gets no force.
        mRigidbody2D.AddForce(-dir * mRigidbody2D.mass * Time.fixedDeltaTime * kFriction * mfArea);
	}

	public virtual void CharacterUpdate(float dt)
	{
		
	}

	public virtual void OnCharacterStopMove()
	{
		mRigidbody2D.velocity = Vector2.zero;
	}
}
