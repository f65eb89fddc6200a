/*
 * Caches this object's Button and the first Slider found on it or its children, for cooldown
 * display.
 */
using UnityEngine;
using UnityEngine.UI;

public class UISkillButton : MonoBehaviour 
{
    public Button mButton { get; private set; }
    public Slider mCooldownSlider { get; private set; }

    void Awake()
    {
        mButton = GetComponent<Button>();
        mCooldownSlider = GetComponentInChildren<Slider>();
    }
}
