/*
 * Drives a physics ball that a Player can carry and kick, and animates it from its speed. Setting
 * Holder records the previous holder and toggles the collider, and Kicked pushes the body and
 * frees it. Once the ball is nearly still, BaseCharacter's friction step calls
 * OnCharacterStopMove, which undoes the kick's changes. Each frame CharacterUpdate squashes, spins
 * and trails a loose ball by its speed, or spins it at a fixed rate while its holder walks. The
 * collision callbacks use OnKicked to decide whether a contact halves the speed.
 */
using UnityEngine;
using QuariRix;

public class Ball : BaseCharacter
{
    public enum eBallType
    {
        EBT_Normal = 0,
        EBT_Fire,

        EBT_Count
    }

    /// <summary>
    /// Set by Kicked and cleared when the ball leaves any collision; while it is set, collisions
    /// keep full speed instead of halving it.
    /// </summary>
    public bool OnKicked;

    private float mBaseRadius;
    private Vector3 mBaseScale;
    private float mBallSize;
    private Player mLastHolder;
    private Player mHolder;
    private GameObject mShadow;

    public eBallType mBallType { get; set; }
    public Player LastHolder { get { return mLastHolder; } }

    public Player Holder
    {
        get { return mHolder; }
        set
        {
            if (mHolder == value)
                return;

            // The outgoing holder becomes LastHolder, which CharacterUpdate reads to choose which
            // trail to show.
            mLastHolder = mHolder;
            mHolder = value;

            // While held the ball takes a fixed small scale; the two-argument constructor leaves z
            // at 0.
            if (mHolder != null)
                transform.localScale = new Vector3 (0.12f, 0.12f);

            // The collider is off only while someone holds the ball, so a carried ball takes part
            // in no collisions.
            GetComponent<CircleCollider2D>().enabled = (mHolder == null);
            // Any attack effects attached earlier are dropped on every change of holder.
            OnHitEffectList = null;
        }
    }

    public GameObject mMCTrailEffect;
    public GameObject mEnemyTrailEffect;
    private SpriteRenderer mBallGraphic;
    /// <summary>
    /// Scale the loose ball eases toward; Vector3.zero means there is no target.
    /// </summary>
    public Vector3 mTargetScale = Vector3.zero;

    public void Kicked(Vector2 f)
    {
        // The force is applied before Holder is cleared; the Holder setter then re-enables the
        // collider, and the radius stays 20 percent larger until OnCharacterStopMove restores it.
        mRigidbody2D.AddForce(f);
        OnKicked = true;
        GetComponent<CircleCollider2D>().radius = mBaseRadius * 1.2f;
        Holder = null;
    }

    public float GetSize(){
        return mBallSize;
    }

    public override void CharacterStart()
    {
        // Parent
        base.CharacterStart();
        mObjectType = eObjectType.BALL;

        // Child
        mBaseRadius = GetComponent<CircleCollider2D>().radius;
        mBallGraphic = transform.GetComponentInChildren<SpriteRenderer>();
        // Diameter in world units, taken from the collider bounds at start.
        mBallSize = GetComponent<CircleCollider2D>().bounds.size.x;
        mBaseScale = transform.localScale;

        // A shadow instance is parented to the ball at half its prefab scale and placed one unit
        // further along z.
        mShadow = Instantiate(Resources.Load<GameObject>("Prefabs/Shadow"));
        mShadow.transform.SetParent(transform);
        mShadow.transform.localPosition = new Vector3(0, 0, 1);
        mShadow.transform.localScale = mShadow.transform.localScale / 2;
    }

    /// <summary>
    /// Runs when BaseCharacter's friction step finds the ball almost still, and resets every
    /// kick-time change: collider radius, ball type, spin and scale.
    /// </summary>
    public override void OnCharacterStopMove()
    {
        base.OnCharacterStopMove();

        GetComponent<CircleCollider2D>().radius = mBaseRadius;
        mBallType = eBallType.EBT_Normal;
        mRotateVelocity = 0;
        transform.localScale = mBaseScale;
        OnHitEffectList = null;
    }

    private float mRotateVelocity;

    public override void CharacterUpdate (float dt)
    {
        if (mHolder == null)
        {
            // shrink
            if (mTargetScale != Vector3.zero)
            {
                // Eases toward mTargetScale at 2 units per second and stops targeting once within
                // 0.1 (squared distance under 0.01).
                transform.localScale = Vector3.MoveTowards(transform.localScale, mTargetScale, 2 * dt);

                if ((transform.localScale - mTargetScale).sqrMagnitude < 0.01f)
                {
                    mTargetScale = Vector3.zero;
                }
            }

            // ball move
            if (GetVelocity().magnitude >= 7)
            {
                // Fast balls squash along the flight path: at speed 10 the parent's y scale is 1 -
                // 10 × 0.015 = 0.85.
                mBallGraphic.transform.parent.localScale = new Vector3(1, 1 - GetVelocity().magnitude * 0.015f, 0);
                // Aligns the squash with the velocity.
                mBallGraphic.transform.parent.localEulerAngles = new Vector3(0, 0, Mathf.Atan2(GetVelocity().y, GetVelocity().x) * Mathf.Rad2Deg);
                // Spin rate in degrees per second is 60 times the speed, so speed 7 gives 420.
                mRotateVelocity = GetVelocity().magnitude * 60;
            }
            else
            {
                // Below speed 7 the squash is removed and the scale drifts back to its starting
                // value at 0.4 units per second.
                transform.localScale = Vector3.MoveTowards(transform.localScale, mBaseScale, 0.4f * dt);
                mBallGraphic.transform.parent.localScale = Vector3.one;

                if (GetVelocity().magnitude >= 0.1f)
                {
                    mRotateVelocity = GetVelocity().magnitude * 60;
                }
                else
                {
                    mRotateVelocity = 0;
                }
            }

            // A ball that was never held shows no trail.
            mMCTrailEffect.SetActive(GetVelocity().magnitude >= 3 && mLastHolder != null && mLastHolder.ObjectType == eObjectType.PLAYER);
            mEnemyTrailEffect.SetActive(GetVelocity().magnitude >= 3 && mLastHolder != null && mLastHolder.ObjectType == eObjectType.ENEMY_BASE);
            // z mirrors y, the same depth ordering BaseCharacter.LateUpdate applies.
            transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.y);
        }
        else
        {
            // A held ball spins at 180 degrees per second only while its holder is walking.
            if (mHolder.GetPlayerCurrentState() == Player.ePlayerState.EPS_MOVE)
                mRotateVelocity = 360 / 2;
            else
                mRotateVelocity = 0;

            mMCTrailEffect.SetActive(false);
            mEnemyTrailEffect.SetActive(false);
        }

        // mRotateVelocity is never negative here, so zero means no spin this frame.
        if (mRotateVelocity > 0)
            mBallGraphic.transform.localEulerAngles += new Vector3 (0, 0, mRotateVelocity * dt);
    }

    void OnCollisionEnter2D(Collision2D coll)
    {
        // A ball that was not kicked loses half its speed on each contact.
        if (!OnKicked)
            mRigidbody2D.velocity /= 2;
    }

    void OnCollisionExit2D(Collision2D coll)
    {
        OnKicked = false;
    }
}
