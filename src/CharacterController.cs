using UnityEngine;
using Spine.Unity;

/// <summary>
/// Spine wrapper choosing animations by facing and state.
/// </summary>
public class CharacterController : MonoBehaviour
{
    protected SkeletonAnimation mSkeletonAnimation;

    [SpineAnimation("", "")]
    public string side_run;
    [SpineAnimation("", "")]
    public string side_idle;
	[SpineAnimation("", "")]
	public string side_stun;
    [SpineAnimation("", "")]
    public string back_run;
	[SpineAnimation("", "")]
	public string back_idle;
	[SpineAnimation("", "")]
	public string back_stun;
	[SpineAnimation("", "")]
	public string front_run;
	[SpineAnimation("", "")]
	public string front_idle;
	[SpineAnimation("", "")]
	public string front_stun;

	/// <summary>
	/// Indexed [direction][state]; cast order of both enums must match these slots, with slot 3
	/// reusing idle.
	/// </summary>
	private string[][] mAnimationNames;
	private Player mPlayer = null;

	void Awake()
	{
		mSkeletonAnimation = GetComponent <SkeletonAnimation> ();
		mAnimationNames = new string[4][];

		for (int i = 0; i < 4; ++i) 
		{
			mAnimationNames [i] = new string[6];
		}

        // Index 2 and index 0 both use side animations; ChangeAnimation mirrors all but
        // EPDE_RIGHT.
        mAnimationNames[2][0] = side_idle;
		mAnimationNames[2][2] = side_run;
		mAnimationNames[2][3] = side_idle;
		mAnimationNames[2][1] = side_stun;

        mAnimationNames[0][0] = side_idle;
		mAnimationNames[0][2] = side_run;
		mAnimationNames[0][3] = side_idle;
		mAnimationNames[0][1] = side_stun;

        mAnimationNames[1][0] = back_idle;
		mAnimationNames[1][2] = back_run;
		mAnimationNames[1][3] = back_idle;
		mAnimationNames[1][1] = back_stun;

        mAnimationNames[3][0] = front_idle;
		mAnimationNames[3][2] = front_run;
		mAnimationNames[3][3] = front_idle;
		mAnimationNames[3][1] = front_stun;
    }

	public void Init()
	{
		mPlayer = transform.parent.GetComponent<Player> ();
        // Every completed animation, looping ones included, calls OnCastSkill on the parent
        // Player.
        mSkeletonAnimation.state.Complete += (Spine.AnimationState state, int trackIndex, int loopCount) =>
        {
            mPlayer.OnCastSkill();
        };
    }

	public void OnCharacterIdle()
	{
		// Idle here freezes the current pose by stopping playback rather than switching clips.
		mSkeletonAnimation.timeScale = 0.0f;
	}

	public void OnCharacterRun()
	{
		mSkeletonAnimation.timeScale = 1f;
	}

	public string GetCurrrentAnimationName()
	{
		return mSkeletonAnimation != null ? mSkeletonAnimation.AnimationName : string.Empty;
	}

	public void ChangeAnimation(string animationName)
	{
		mSkeletonAnimation.loop = true;
		mSkeletonAnimation.AnimationName = animationName;
	}

    public void SetTimeScale(float timeScale)
    {
        mSkeletonAnimation.timeScale = timeScale;
    }

    public float GetTimeScale()
    {
        return mSkeletonAnimation.timeScale;
    }

	public virtual void ChangeAnimation(Player.ePlayerDirectionEnum direction, Player.ePlayerState state)
	{
		// Unfilled slots keep the current animation.
		if (mAnimationNames [(int)direction] [(int)state] == null)
			return;
        
        mSkeletonAnimation.timeScale = 1.0f;
        mSkeletonAnimation.loop = true;
        mSkeletonAnimation.AnimationName = mAnimationNames[(int)direction][(int)state];
        transform.localEulerAngles = direction == Player.ePlayerDirectionEnum.EPDE_RIGHT
            ? Vector3.zero
            : new Vector3(0, 180, 0);
    }
}
