/*
 * Static helpers: an unclamped lerp, a lazily cached device id and save path, and a dictionary
 * lookup with a fallback value.
 */
using System.Collections.Generic;
using UnityEngine;

namespace RalraLia
{
	public static class Utility
	{
		private static string sDeviceUDID = string.Empty;
		private static string sSavePath = string.Empty;

		public static float Lerp(float value1, float value2, float amount)
		{
			// Not clamped: Lerp(10, 20, 1.5) gives 25.
			return value1 + (value2 - value1) * amount;
		}

		public static string GetUDID()
		{
			if (sDeviceUDID.Length <= 0)
			{
				sDeviceUDID = SystemInfo.deviceUniqueIdentifier;
			}
			return sDeviceUDID;
		}

		public static string GetSavePath()
		{
			if (sSavePath.Length <= 0)
			{
				// Cached with a trailing slash so file names can be appended directly.
				sSavePath = Application.persistentDataPath + '/';
			}
			return sSavePath;
		}

		public static TValue GetValueOrDefault<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, TKey key, TValue defaultValue)
		{
			TValue aValue;
			// Returns defaultValue when the key is absent, without adding it.
			return dictionary.TryGetValue(key, out aValue) ? aValue : defaultValue;
		}

		public static bool HasInternet()
		{
			return true;
		}
	}
}
