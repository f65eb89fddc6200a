using UnityEngine;

namespace GFramework
{
	/// <summary>
	/// Scene singleton: instance is the live one in the scene, else a new GameObject carrying T.
	/// A destroyed instance compares equal to null, so the next call finds or makes a fresh one.
	/// </summary>
	public class SingletonMono<T> : MonoBehaviour where T : MonoBehaviour
	{
		private static T sInstance;

		public static T instance
		{
			get
			{
				if (sInstance == null)
				{
					sInstance = FindObjectOfType<T>();
					if (sInstance == null)
					{
						sInstance = new GameObject(typeof(T).Name).AddComponent<T>();
					}
				}
				return sInstance;
			}
		}
	}
}
