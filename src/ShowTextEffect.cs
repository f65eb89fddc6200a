using UnityEngine;
using GFramework;
using RalraLia;

using UnityEngine.UI;

/// <summary>
/// Animated text banner. Init parents it under UIManager and sets the text. With mAutoStart off,
/// Start freezes both Animators at speed 0. OnDoneAnimation calls mOnDone and then destroys the
/// banner.
/// </summary>
public class ShowTextEffect : MonoBehaviour {
    public delegate void OnEffectDone();
    public bool mAutoStart;
    public OnEffectDone mOnDone;
    public Text mContentTxt;
    public Animator mLineAnimator;
    public bool mAutoDestroyOnDone = true;
    
    // Use this for initialization
    void Start ()
	{
        if (!mAutoStart)
        {
            GetComponent<Animator>().speed = 0f;
            mLineAnimator.speed = 0f;
        }
	}
    public void Init(string content)
    {
        this.transform.SetParent(SingletonMono<UIManager>.instance.transform, false);
        mContentTxt.text = content;
    }
    public void OnDoneAnimation()
    {
        if (mOnDone != null)
        {
            mOnDone();
        }
        // The callback runs before Destroy, which only takes effect at the end of the frame
        // anyway.
        if (mAutoDestroyOnDone)
        {
            Destroy(this.gameObject);
        }
       
    }
}
