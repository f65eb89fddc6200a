using UnityEngine;
using GFramework;
using RalraLia;

/// <summary>
/// Carried by the boot scene: hands GameStateManager its first state, the main menu.
/// </summary>
public class GameStart : MonoBehaviour
{
	void Start()
	{
		SingletonMono<GameStateManager>.instance.SetNextState(new MainMenuState());
	}
}
