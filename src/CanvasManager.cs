using UnityEngine;
using GFramework;

/// <summary>
/// Scene-wide access to the canvas holding character health bars.
/// </summary>
public class CanvasManager : SingletonMono<CanvasManager> {

    public Transform mCharacterHPBarGroup;
}
