using UnityEngine;
using RalraLia;
using GFramework;

/// <summary>
/// Only the shared scroll-menu behaviour is used.
/// </summary>
public class MainMenuSoccerContent : ScrollMenuMiddleContent {
}
