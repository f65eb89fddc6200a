/*
 * Singleton that returns the horizontal and vertical axes read from CnControls' input manager.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using GFramework;

public class Joystick : SingletonMono<Joystick>
{
    Image mBGImage;
    Image mJoystickInputImage;

    Vector2 mInputVector = Vector2.zero;

    public float Horizontal()
    {
        return CnControls.CnInputManager.GetAxis("Horizontal");   
    }
    public float Vertical()
    {
        return CnControls.CnInputManager.GetAxis("Vertical");
    }
}
