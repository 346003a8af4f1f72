// Engine stand-in: keyboard and mouse as the host sets them; "down" and "up" compare with the last frame.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Input
	{
		internal static HashSet<KeyCode> s_Keys = new HashSet<KeyCode>();
		internal static HashSet<KeyCode> s_LastKeys = new HashSet<KeyCode>();

		public static Vector3 mousePosition { get; internal set; }

		public static bool GetKey(KeyCode key) { return s_Keys.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return s_Keys.Contains(key) && !s_LastKeys.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return !s_Keys.Contains(key) && s_LastKeys.Contains(key); }

		public static bool GetMouseButton(int button) { return GetKey(KeyCode.Mouse0 + button); }
		public static bool GetMouseButtonDown(int button) { return GetKeyDown(KeyCode.Mouse0 + button); }
		public static bool GetMouseButtonUp(int button) { return GetKeyUp(KeyCode.Mouse0 + button); }

		// no joystick or wheel here: every axis rests
		public static float GetAxis(string axisName) { return 0f; }
	}
}
