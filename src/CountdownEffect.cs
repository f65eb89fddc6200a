/*
 * Tap-to-start countdown overlay. It waits for a click, then fades each entry of mNumberImages in
 * turn and, after the last, calls mOnDone. Each step schedules the next from its tween's
 * OnComplete. Clicking removes the tap text, restarts from the first number and disables the
 * button so the countdown starts once.
 */
using UnityEngine;
using UnityEngine.UI;
using GFramework;
using RalraLia;
using DG.Tweening;


public class CountdownEffect : MonoBehaviour {
    public delegate void OnEffectDone();
    public bool mAutoStart;
    int mCounter;
    public Text[] mNumberImages;
    public Text mTap2PlayTxt;
    public OnEffectDone mOnDone;
    public bool mAutoDestroyOnDone = true;


    void Start()
    {
        if (mAutoStart)
        {
            StartEffect();
        }
        GetComponent<Button>().onClick.AddListener(() =>
        {
            Destroy(mTap2PlayTxt.gameObject);
            mCounter = 0;
            CountdownStep();
            GetComponent<Button>().interactable = false;
        }
        );
    }
    public void Init()
    {
        this.transform.SetParent(SingletonMono<UIManager>.instance.transform, false);
    }

    public void StartEffect()
    {
        Sequence seq = DOTween.Sequence();
        // -1 loops the tap prompt pulse forever.
        seq.SetLoops(-1);
        seq.Append(mTap2PlayTxt.DOFade(1f, 1f)).Append(mTap2PlayTxt.DOFade(1f, 0.5f)).Append(mTap2PlayTxt.DOFade(0f, 1f));
    }

    void CountdownStep()
    {
        // Destroy is deferred to the end of the frame, so mOnDone still runs after it is
        // requested.
        if (mCounter >= mNumberImages.Length)
        {
            if (mAutoDestroyOnDone)
            {
                Destroy(this.gameObject);
            }

            if (mOnDone != null)
            {
                mOnDone();
            }
            return;
        }
        Text textImage = mNumberImages[mCounter];

        if (textImage != null)
        {
            Sequence seq = DOTween.Sequence();
            // Each number takes 1 second: fade in over 0.2, hold for 0.6, fade out over 0.2.
            seq.Append(textImage.DOFade(1f, 0.2f)).Append(textImage.DOFade(1f, 0.6f)).Append(textImage.DOFade(0f, 0.2f)).OnComplete(CountdownStep);
        }

        mCounter++;
    }
}
