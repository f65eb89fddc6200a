/*
 * Empty component marking the top-bar prefab that ScrollMenu loads and places under itself.
 */
using UnityEngine;
using UnityEngine.UI;

namespace RalraLia
{
	public class ScrollMenuTopBar : MonoBehaviour
	{
	}
}
