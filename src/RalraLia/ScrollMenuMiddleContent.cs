/*
 * Empty component marking a page prefab that ScrollMenu loads, places side by side and slides.
 */
using UnityEngine;

namespace RalraLia
{
	public class ScrollMenuMiddleContent : MonoBehaviour
	{
	}
}
