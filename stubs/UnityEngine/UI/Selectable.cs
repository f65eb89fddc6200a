// Stand-in for UnityEngine.UI's Selectable, Button, Slider and InputField (engine stand-in): values and events, driven by the host.
using System;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Selectable : MonoBehaviour
    {
        public bool interactable = true;
    }

    public class Button : Selectable
    {
        [Serializable]
        public class ButtonClickedEvent : UnityEvent
        {
        }

        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }

    public class Slider : Selectable
    {
        public float minValue = 0f;
        public float maxValue = 1f;
        float mValue;

        // Kept within minValue..maxValue.
        public float value
        {
            get { return mValue; }
            set { mValue = Math.Max(minValue, Math.Min(maxValue, value)); }
        }
    }

    public class InputField : Selectable
    {
        [Serializable]
        public class OnChangeEvent : UnityEvent<string>
        {
        }

        public OnChangeEvent onValueChanged = new OnChangeEvent();
        string mText = "";

        // A new value raises onValueChanged, as typing would.
        public string text
        {
            get { return mText; }
            set
            {
                string v = value ?? "";
                if (v == mText)
                    return;
                mText = v;
                onValueChanged.Invoke(v);
            }
        }
    }
}
