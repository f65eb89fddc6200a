/*
 * Runs a paid prize wheel whose rewards and cost come from the casino config, with each reward
 * icon laid out around the board. Roll pays the diamond cost and picks the reward index in
 * advance. Update then spins the board through FreeRoll, which ramps up and spins for
 * mFreeRollTime, and Roll2Reward, which brakes at the constant rate set in OnDoneFreeRoll so the
 * board comes to rest with the chosen icon at the top. The board then reaches Done. The board
 * state blocks a second roll while the board is turning.
 */
using UnityEngine;
using UnityEngine.UI;
using GFramework;
using System;
using QuariRix.Config;

public class CasinoBoard : SingletonMono<CasinoBoard> 
{
	public Image mBoardImage;
	public Image mCenterImage;
	public Button mRollBtn;
    public GameObject mRewardImagePrefab;
	public float mFreeRollTime = 2f;
	public float mFreeRollSpeed = 360;
	/// <summary>
	/// Seconds spent in FreeRoll since the last Roll.
	/// </summary>
	float mTimer = 0;
	/// <summary>
	/// Current spin in degrees per second. The board turns only while this is positive.
	/// </summary>
	float mRollSpeed;
    eBoardState mBoardState;
    int mDiamond2Roll;
    CasinoItemConfig[] mRewards;
	int mRewardIndex = -1;
	float mAcceleration;

	// Use this for initialization
	void Start () 
	{
		mRollBtn.onClick.AddListener(() => { Roll(); });
        mBoardState = eBoardState.EBS_Idle;
		Init();
	}

    public void Init()
    {
        ConfigCasinoRecord aConfigRecord = ConfigManager.instance.configCasino.GetConfig();
        mDiamond2Roll = aConfigRecord.cost;
        mRewards = aConfigRecord.items;
        for (int i = 0; i < mRewards.Length; ++i )
        {
            GameObject aRewardImageObj = GameObject.Instantiate<GameObject>(mRewardImagePrefab);
            aRewardImageObj.transform.SetParent(mBoardImage.transform, false);
            aRewardImageObj.GetComponentInChildren<Image>().sprite = Resources.Load<Sprite>(mRewards[i].image_path);
            // Icons sit on a circle of radius 200, placed clockwise from the top. With 4 rewards,
            // icon 1 sits at (200, 0), tilted -90 degrees so it faces outward like icon 0.
            float aXPos = 200 * Mathf.Sin(i * 360f / mRewards.Length * Mathf.Deg2Rad);
            float aYPos = 200 * Mathf.Cos(i * 360f / mRewards.Length * Mathf.Deg2Rad);
            aRewardImageObj.transform.localPosition = new Vector3(aXPos, aYPos);
            aRewardImageObj.transform.localEulerAngles = new Vector3(0, 0, -i * 360f / mRewards.Length);
        }
        mRewardImagePrefab.SetActive(false);
    }

    public void Roll()
    {
        // A spinning board, or too few diamonds, takes no roll.
        if (mBoardState == eBoardState.EBS_FreeRoll || mBoardState == eBoardState.EBS_Roll2Reward || Singleton<UserProfile>.instance.mDiamond < mDiamond2Roll)
            return;
        Singleton<UserProfile>.instance.PayDiamond(mDiamond2Roll);
		mRollSpeed = 0;
		mTimer = 0;
        mBoardState = eBoardState.EBS_FreeRoll;
		mRewardIndex = -1;
		// Cumulative pick: with probabilities 0.3, 0.3, 0.4 and a roll of 0.5, index 0 leaves 0.2
		// and index 1 leaves -0.1, so the loop stops on index 1. A roll larger than the sum of all
		// probabilities lands on the last reward.
		float aRandValue = UnityEngine.Random.Range(0f, 1f);
		for (int i = 0; i < mRewards.Length;++i )
		{
			if(aRandValue > 0)
			{
				mRewardIndex = i;
			}
			else
			{
				break;
			}
			aRandValue -= mRewards[i].probability;
		}
    }

	void Update () 
	{
        switch (mBoardState)
        {
            case eBoardState.EBS_Idle:
                break;
            case eBoardState.EBS_FreeRoll:
				{
					if (mTimer <= mFreeRollTime)
					{
						mTimer += Time.deltaTime;
						// Speed rises linearly from 0 to mFreeRollSpeed over the first 0.2
						// seconds, when mTimer * 5 reaches 1, and then holds. OnDoneFreeRoll
						// relies on this full speed.
						mRollSpeed = Mathf.Lerp(0, mFreeRollSpeed, mTimer * 5f);
					}
					else
					{
						OnDoneFreeRoll();
                        mBoardState = eBoardState.EBS_Roll2Reward;
					}
				}
                break;
            case eBoardState.EBS_Roll2Reward:
				{
					// mAcceleration is negative, so speed drops each frame until it reaches zero
					// and the roll finishes.
					mRollSpeed += mAcceleration * Time.deltaTime;
					if (mRollSpeed <= 0)
					{
						mRollSpeed = 0;
						OnDoneRoll();
					}
				}
                break;
        }
        if (mRollSpeed > 0)
        {
            mBoardImage.transform.localEulerAngles += new Vector3(0, 0, mRollSpeed * Time.deltaTime);
        }
	}

    /// <summary>
    /// Done is not checked by Roll, so a new roll can start from here.
    /// </summary>
    private void OnDoneRoll()
	{
        mBoardState = eBoardState.EBS_Done;
	}

	private void OnDoneFreeRoll()
	{
		// Braking distance is at least two full turns plus the chosen slot's angle, measured from
		// the current angle. With 8 rewards, index 2 and the board at 100 degrees: 720 + 90 - 100
		// = 710, which is raised to 1070, and the board stops at 1170, i.e. 90 degrees, reward 2's
		// slot.
		float aDesEulerAngle = 720 + mRewardIndex * 360f / mRewards.Length - mBoardImage.transform.localEulerAngles.z;
		if(aDesEulerAngle < 720)
		{
			aDesEulerAngle += 360;
		}
		// From v² = 2ad. At 360 degrees per second over 1070 degrees, this gives -129600 / 2140,
		// about -60.6 degrees per second squared.
		mAcceleration = -(mFreeRollSpeed * mFreeRollSpeed) / (2 * aDesEulerAngle);

	}

    private enum eBoardState
    {
        EBS_Idle = 0,
        EBS_FreeRoll,
        EBS_Roll2Reward,
        EBS_Done,
    }
}
