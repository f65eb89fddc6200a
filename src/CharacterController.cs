/*
 * Wraps a Spine SkeletonAnimation for a character's graphic. Awake fills a direction-by-state
 * table from the inspector animation names, and ChangeAnimation(direction, state) plays the
 * matching loop and mirrors the transform. The time-scale methods let BaseCharacter freeze and
 * restore animation when pausing. Init links the parent Player so that animation completions
 * trigger its OnCastSkill.
 */
using UnityEngine;
using Spine.Unity;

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
	/// Indexed [direction][state] by the enums' values, with the prepare-skill slot reusing idle.
	/// </summary>
	private string[][] mAnimationNames;
	private Player mPlayer = null;

	void Awake()
	{
		mSkeletonAnimation = GetComponent <SkeletonAnimation> ();
		// The table is four directions by six states, so the enum values must stay below these
		// sizes; state slots left null make ChangeAnimation(direction, state) do nothing.
		mAnimationNames = new string[4][];

		for (int i = 0; i < 4; ++i) 
		{
			mAnimationNames [i] = new string[6];
		}

        // Left and right both use side animations; ChangeAnimation mirrors all but EPD_Right.
        mAnimationNames[(int)Player.ePlayerDirectionEnum.EPD_Left][(int)Player.ePlayerState.EPS_IDLE] = side_idle;
		mAnimationNames[(int)Player.ePlayerDirectionEnum.EPD_Left][(int)Player.ePlayerState.EPS_MOVE] = side_run;
		mAnimationNames[(int)Player.ePlayerDirectionEnum.EPD_Left][(int)Player.ePlayerState.EPS_PREPARE_SKILL] = side_idle;
		mAnimationNames[(int)Player.ePlayerDirectionEnum.EPD_Left][(int)Player.ePlayerState.EPS_STUNNED] = side_stun;

        mAnimationNames[(int)Player.ePlayerDirectionEnum.EPD_Right][(int)Player.ePlayerState.EPS_IDLE] = side_idle;
		mAnimationNames[(int)Player.ePlayerDirectionEnum.EPD_Right][(int)Player.ePlayerState.EPS_MOVE] = side_run;
		mAnimationNames[(int)Player.ePlayerDirectionEnum.EPD_Right][(int)Player.ePlayerState.EPS_PREPARE_SKILL] = side_idle;
		mAnimationNames[(int)Player.ePlayerDirectionEnum.EPD_Right][(int)Player.ePlayerState.EPS_STUNNED] = side_stun;

        mAnimationNames[(int)Player.ePlayerDirectionEnum.EPD_Up][(int)Player.ePlayerState.EPS_IDLE] = back_idle;
		mAnimationNames[(int)Player.ePlayerDirectionEnum.EPD_Up][(int)Player.ePlayerState.EPS_MOVE] = back_run;
		mAnimationNames[(int)Player.ePlayerDirectionEnum.EPD_Up][(int)Player.ePlayerState.EPS_PREPARE_SKILL] = back_idle;
		mAnimationNames[(int)Player.ePlayerDirectionEnum.EPD_Up][(int)Player.ePlayerState.EPS_STUNNED] = back_stun;

        mAnimationNames[(int)Player.ePlayerDirectionEnum.EPD_Down][(int)Player.ePlayerState.EPS_IDLE] = front_idle;
		mAnimationNames[(int)Player.ePlayerDirectionEnum.EPD_Down][(int)Player.ePlayerState.EPS_MOVE] = front_run;
		mAnimationNames[(int)Player.ePlayerDirectionEnum.EPD_Down][(int)Player.ePlayerState.EPS_PREPARE_SKILL] = front_idle;
		mAnimationNames[(int)Player.ePlayerDirectionEnum.EPD_Down][(int)Player.ePlayerState.EPS_STUNNED] = front_stun;
    }

	public void Init()
	{
		mPlayer = transform.parent.GetComponent<Player> ();
        // Every Complete event Spine raises, for any track or animation, calls the parent Player's
        // OnCastSkill. Init must run after Awake, with a Player on the parent object.
        mSkeletonAnimation.state.Complete += (Spine.AnimationState state, int trackIndex, int loopCount) =>
        {
            mPlayer.OnCastSkill();
        };
    }

	public void OnCharacterIdle()
	{
		// Freezing works through time scale 0; BaseCharacter saves the previous scale and restores
		// it on unpause.
		mSkeletonAnimation.timeScale = 0.0f;
	}

	public void OnCharacterRun()
	{
		mSkeletonAnimation.timeScale = 1f;
	}

	public string GetCurrentAnimationName()
	{
		// Returns an empty string when no SkeletonAnimation was found.
		return mSkeletonAnimation != null ? mSkeletonAnimation.AnimationName : string.Empty;
	}

	public void ChangeAnimation(string animationName)
	{
		// Plays a named animation as a loop without touching speed or facing.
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
		if (mAnimationNames [(int)direction] [(int)state] == null)
			return;
        
        // Speed is reset to 1 so that an animation frozen by OnCharacterIdle starts moving again.
        mSkeletonAnimation.timeScale = 1.0f;
        mSkeletonAnimation.loop = true;
        mSkeletonAnimation.AnimationName = mAnimationNames[(int)direction][(int)state];
        // The mirror is a 180 degree turn of this transform about y, applied on every call.
        transform.localEulerAngles = direction == Player.ePlayerDirectionEnum.EPD_Right
            ? Vector3.zero
            : new Vector3(0, 180, 0);
    }
}
