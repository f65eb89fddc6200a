/*
 * Empty component type that marks menu prefabs. MenuManager loads them by this type and ScrollMenu
 * extends it.
 */
using GFramework;
using RalraLia;
using UnityEngine.UI;

namespace RalraLia
{
	public class BaseMenu : UnityEngine.MonoBehaviour
	{
	}
}
