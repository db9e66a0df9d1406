// Stand-in for UnityEngine's Input (the engine is not rebuilt here): reads what Engine.Set* fed, latched at each frame's start.
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Engine.Set* writes the s_Next* fields, and Latch copies them into the read side once per
	/// frame, keeping the previous keys and buttons so key-down checks can compare frames. GetAxis
	/// returns the raw value with no smoothing, unlike Unity, where GetAxis eases toward keyboard
	/// input.
	/// </summary>
	public static class Input
	{
		internal static Vector3 s_NextMouse;
		internal static readonly bool[] s_NextButtons = new bool[3];
		internal static Touch[] s_NextTouches = new Touch[0];
		internal static readonly HashSet<KeyCode> s_NextKeys = new HashSet<KeyCode>();
		internal static readonly Dictionary<string, float> s_NextAxes = new Dictionary<string, float>();

		static Vector3 s_Mouse;
		static readonly bool[] s_Buttons = new bool[3], s_PrevButtons = new bool[3];
		static Touch[] s_Touches = new Touch[0];
		static readonly HashSet<KeyCode> s_Keys = new HashSet<KeyCode>(), s_PrevKeys = new HashSet<KeyCode>();
		static readonly Dictionary<string, float> s_Axes = new Dictionary<string, float>();
		static int s_ResetFrame = -1;

		static bool Blocked { get { return s_ResetFrame == Time.frameCount; } }

		internal static void Latch()
		{
			s_Mouse = s_NextMouse;
			for (int i = 0; i < 3; i++) { s_PrevButtons[i] = s_Buttons[i]; s_Buttons[i] = s_NextButtons[i]; }
			s_Touches = (Touch[])s_NextTouches.Clone();
			s_PrevKeys.Clear(); s_PrevKeys.UnionWith(s_Keys);
			s_Keys.Clear(); s_Keys.UnionWith(s_NextKeys);
			s_Axes.Clear();
			foreach (var kv in s_NextAxes) s_Axes[kv.Key] = kv.Value;
		}
		internal static void Reset()
		{
			s_NextMouse = s_Mouse = Vector3.zero;
			for (int i = 0; i < 3; i++) s_NextButtons[i] = s_Buttons[i] = s_PrevButtons[i] = false;
			s_NextTouches = s_Touches = new Touch[0];
			s_NextKeys.Clear(); s_Keys.Clear(); s_PrevKeys.Clear();
			s_NextAxes.Clear(); s_Axes.Clear();
			s_ResetFrame = -1;
		}

		public static Vector3 mousePosition { get { return s_Mouse; } }
		public static bool GetMouseButton(int button) { return !Blocked && button >= 0 && button < 3 && s_Buttons[button]; }

		public static int touchCount { get { return Blocked ? 0 : s_Touches.Length; } }
		public static Touch[] touches { get { return Blocked ? new Touch[0] : (Touch[])s_Touches.Clone(); } }
		public static Touch GetTouch(int index) { return s_Touches[index]; }

		public static bool GetKey(KeyCode key) { return !Blocked && s_Keys.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return GetKey(key) && !s_PrevKeys.Contains(key); }

		public static float GetAxis(string axisName) { return GetAxisRaw(axisName); }
		public static float GetAxisRaw(string axisName) { return !Blocked && s_Axes.TryGetValue(axisName, out float v) ? v : 0f; }

		public static void ResetInputAxes() { s_ResetFrame = Time.frameCount; }
	}
}
