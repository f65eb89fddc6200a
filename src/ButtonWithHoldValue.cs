/*
 * UI button that measures how long it is held. A press starts charging, Update raises the hold
 * value from 0 to 1 over Time2MaxValue seconds and reports it, and a release inside the image
 * fires the up event with that value. A release outside cancels the press. After an up event with
 * a cooldown, or while disabled, a child Slider shows a fill and presses are refused. Setup uses
 * the Image found in Awake, and Update reads the Slider found by Setup, so Setup must run before
 * the first frame.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Events;



public class ButtonWithHoldValue : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    public delegate void OnButtonUpEvent(float value);
    public delegate void OnButtonDownEvent();
    public delegate void OnHoldValueChangeEvent(float value);
    public delegate void OnButtonCancelEvent();
    public enum eButtonType
    {

        NONE = 0,
        ACTIVE_ON_PRESSED,
        ACTIVE_ON_RELEASED,
        TOTAL
    }
    public OnButtonUpEvent mButtonUpEvent;
    public OnButtonDownEvent mButtonDownEvent;
    public OnHoldValueChangeEvent mHoldValueChangeEvent;
    public OnButtonCancelEvent mButtonCancelEvent;

    public Sprite mNormalSprite;
    public Sprite mOnClickSprite;

    private Image mUIImage;
    /// <summary>
    /// Charge level, kept between 0 and 1; reset to 0 on each new press and on cancel.
    /// </summary>
    private float mfHoldValue = 0f;
    /// <summary>
    /// Seconds to charge from 0 to 1; 0.5 means full charge after half a second.
    /// </summary>
    private float mfTime2MaxValue = 1f;
    private bool isPointerDown = false;
    private eButtonType mType;
    private bool mEnable = true;
    public float HoldValue
    {
        get { return mfHoldValue; }

    }
    /// <summary>
    /// A coolDown of 0 means no cooldown after release; the Slider's image is given the normal
    /// sprite.
    /// </summary>
    public void Setup(eButtonType type, string imageNormal = null, string imageOnHold = null, float coolDown = 0)
    {
        mType = type;
        if (imageNormal != null)
        {
            mNormalSprite = Resources.Load<Sprite>(imageNormal);
            mUIImage.sprite = mNormalSprite;
        }
        if (imageOnHold != null)
        {
            mOnClickSprite = Resources.Load<Sprite>(imageOnHold);
        }

        mTimer = 0f;
        mCooldownTime = coolDown;
        mCooldownSlider = GetComponentInChildren<Slider>();
        mCooldownSlider.GetComponentInChildren<Image>().sprite = mNormalSprite;
        mCooldownSlider.interactable = false;
        mCooldownSlider.enabled = false;
    }
    public bool CanTriggered()
    {
        // Any type other than NONE is accepted alike here; a running cooldown or Disable blocks
        // triggering.
        return (mType != eButtonType.NONE && mTimer <= 0f && mEnable == true);


    }
    public virtual void OnPointerDown(PointerEventData _ped)
    {
        if (!CanTriggered())
            return;
        OnButtonDown();
    }

    public virtual void OnPointerUp(PointerEventData _ped)
    {
        // A release is ignored unless a press was accepted first.
        if (!isPointerDown)
            return;
        // The release counts only if its screen point lies inside the image rect, tested with the
        // press camera.
        if (RectTransformUtility.RectangleContainsScreenPoint(
                mUIImage.rectTransform,
                _ped.position,
                _ped.pressEventCamera))

        {
            OnButtonUp();
        }
        else
        {
            OnButtonCancel();
        }
    }
    // Use this for initialization
    void Awake()
    {
        mUIImage = GetComponentInChildren<Image>();
    }

    // Update is called once per frame
    void Update()
    {
        // The Slider is shown while disabled or cooling down.
        mCooldownSlider.enabled = (!mEnable || mTimer > 0f);

        if (mTimer > 0f)
        {
            mTimer -= Time.deltaTime;
            if (mTimer <= 0f)
                mTimer = 0f;
            // The fill drains from 1 to 0; with a 2 s cooldown and 0.5 s left, it is 0.25. While
            // disabled it stays full.
            mCooldownSlider.value = mEnable ? mTimer / mCooldownTime : 1f;
            // Returning here keeps the hold value from charging during cooldown.
            return;
        }

        if (isPointerDown)
        {
            // With Time2MaxValue 0.5 and dt 0.1, each frame adds 0.2 until the cap of 1.
            mfHoldValue += Time.deltaTime / mfTime2MaxValue;
            if (mfHoldValue > 1f)
                mfHoldValue = 1f;
            if (mHoldValueChangeEvent != null)
            {
                mHoldValueChangeEvent(mfHoldValue);
            }
            else
            {
                DefaultHoldValueChangeEvent();
            }
        }

    }
    public void Disable()
    {
        // A press being held is cancelled, so it neither charges nor fires on release.
        if (isPointerDown)
            OnButtonCancel();
        mEnable = false;
        mCooldownSlider.enabled = true;
        mCooldownSlider.value = 1f;
    }
    public void Enable()
    {
        mEnable = true;
        mCooldownSlider.enabled = false;
        mCooldownSlider.value = 0f;
    }
    void DefaultHoldValueChangeEvent()
    {
    }
    void OnButtonUp()
    {
        isPointerDown = false;

        // Handlers see the final hold value once more before the up event.
        if (mHoldValueChangeEvent != null)
        {
            mHoldValueChangeEvent(mfHoldValue);
        }
        if (mButtonUpEvent != null)
        {
            // Cooldown starts only when an up handler exists and coolDown is above 0.
            if (mCooldownTime > 0f)
            {
                mCooldownSlider.enabled = true;
                mTimer = mCooldownTime;
            }
            mButtonUpEvent(mfHoldValue);
        }
        if (mUIImage != null)
        {
            mUIImage.sprite = mNormalSprite;
        }
    }
    void OnButtonDown()
    {
        // Checked again because OnPointerDown is virtual and may be overridden.
        if (!CanTriggered())
            return;
        isPointerDown = true;
        if (mButtonDownEvent != null)
        {
            mButtonDownEvent();
        }
        mfHoldValue = 0f;
        if (mUIImage != null && mOnClickSprite != null)
        {
            mUIImage.sprite = mOnClickSprite;
        }
    }
    void OnButtonCancel()
    {
        isPointerDown = false;
        if (mButtonCancelEvent != null)
        {
            mButtonCancelEvent();
        }
        mfHoldValue = 0f;
        if (mUIImage != null)
        {
            mUIImage.sprite = mNormalSprite;
        }
    }
    public void ForceCancel()
    {
        OnButtonCancel();
    }
    private float mCooldownTime;
    private float mTimer;
    private Slider mCooldownSlider;
    public float Time2MaxValue
    {
        set { mfTime2MaxValue = value; }
    }


    static GameObject mTemplate = null;
}
