using UnityEngine;
using UnityEngine.UI;
using RalraLia;
using GFramework;

/// <summary>
/// Only the shared bottom-button behaviour is used.
/// </summary>
public class MainMenuBottomButton : ScrollMenuButtonContentOnBottomBar {
}
