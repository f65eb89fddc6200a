/*
 * Shows a health bar that appears when damage is taken, eases toward the new health fraction,
 * tints red at low health, then fades out and hides itself. OnTakeDamage sets the target, restarts
 * the countdown and makes every image opaque. Update counts the timer down, moves the slider, and
 * only starts fading once the slider has reached its target. mImages needs at least two entries:
 * index 0 is tinted black and index 1 is the fill that changes colour.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using System.Linq;

public class CharacterHPBar : MonoBehaviour {

	float mfTimer;
	float mfShowTime = 3;
	float mfFadeTime = 1;

	bool mbOnFade;
    public Slider mHpSlider;
    public List<Image> mImages;

	public float ShowTime{set{mfShowTime = value;}}
	public float FadeTime{set{mfFadeTime = value;}}

	private Color mTargetColor;

	void Awake()
	{
		gameObject.SetActive(false);
        mImages[0].color = Color.black;
        mImages[1].color = Color.green;
	}

    float mCurrentPercent = 1;
    float mTargetPercent = 1;

	public void OnTakeDamage( float targetHp )
	{
		gameObject.SetActive( true );
        mTargetPercent = targetHp;
		mfTimer = mfShowTime;
		// mbOnFade is cleared here; Update sets it again once the show time has run down to the
		// fade time.
		mbOnFade = false;
		foreach( Image img in mImages )
		{
			Color c = img.color;
			c.a = 1;
			img.color = c;
		}
	}

	void Update()
	{
		mfTimer -= Time.deltaTime;
		// Fading starts once the remaining time drops to mfFadeTime; with the defaults of 3 and 1
		// that is 2 seconds after the last hit.
		if (mfTimer <= mfFadeTime)
			mbOnFade = true;
        if (mTargetPercent != mCurrentPercent)
        {
            var dis = mTargetPercent - mCurrentPercent;
            // The step is at most 0.005 per frame toward the target. For example, current 0.52 and
            // target 0.5 give dis -0.02, so the step is -0.005 and the value becomes 0.515.
            // Because the step never exceeds the remaining distance, the value lands exactly on
            // the target and the inequality check above ends.
            mCurrentPercent += Mathf.Min(Mathf.Abs(dis), 0.005f) * dis / Mathf.Abs(dis);
            mHpSlider.value = mCurrentPercent;
        }
        else
        {
            if (mbOnFade)
            {
                foreach (Image img in mImages)
                {
                    Color c = img.color;
                    // Alpha follows the remaining time over the fade time, going from 1 down to 0
                    // during the last mfFadeTime seconds.
                    c.a = mfTimer / mfFadeTime;
                    img.color = c;
                }
                if (mfTimer <= 0)
                {
                    mbOnFade = false;
                    gameObject.SetActive(false);
                }
            }
        }

        // The fill blends toward red at or below 30% and toward green above it, at a rate of
        // deltaTime * 5 per frame.
        mTargetColor = (mCurrentPercent > 0.3f) ? Color.green : Color.red;
        if (mImages[1].color != mTargetColor)
        {
            mImages[1].color = Color.Lerp(mImages[1].color, mTargetColor, Time.deltaTime * 5);
        }
	}
}
