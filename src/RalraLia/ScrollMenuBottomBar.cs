/*
 * Holds the bottom-bar page buttons that ScrollMenu links to itself and highlights.
 */
using UnityEngine;

namespace RalraLia
{
	public class ScrollMenuBottomBar : MonoBehaviour
	{
		public ScrollMenuButtonContentOnBottomBar[] mButtons;
	}
}
