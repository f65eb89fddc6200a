using UnityEngine;

namespace RalraLia
{
	public static class GameFactory
	{
		/// <summary>
		/// A new instance of the prefab in the scene.
		/// </summary>
		public static GameObject CreateObject(GameObject prefab)
		{
			return Object.Instantiate<GameObject>(prefab);
		}
	}
}
