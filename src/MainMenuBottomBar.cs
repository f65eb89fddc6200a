using UnityEngine;
using UnityEngine.UI;
using RalraLia;
using GFramework;

/// <summary>
/// Only the shared bottom-bar behaviour is used.
/// </summary>
public class MainMenuBottomBar : ScrollMenuBottomBar{
}
