// Stand-in for the CnControls on-screen joystick package: axes that the host's joystick sets.
using System;
using System.Collections.Generic;

namespace CnControls
{
	public static class CnInputManager
	{
		static readonly Dictionary<string, float> sAxes = new Dictionary<string, float>();

		/// <summary>The axis value, -1..1; 0 until set.</summary>
		public static float GetAxis(string axisName)
		{
			float v;
			return axisName != null && sAxes.TryGetValue(axisName, out v) ? v : 0f;
		}

		/// <summary>For the host and tests: sets an axis ("Horizontal", "Vertical"), clamped to -1..1.</summary>
		public static void SetAxis(string axisName, float value)
		{
			sAxes[axisName] = Math.Max(-1f, Math.Min(1f, value));
		}
	}
}
