// Stand-in for UnityEngine.Input and KeyCode: keys, mouse buttons and pointer position read by the game, set by the
// start or a test through SetKey / SetMouseButton / SetMousePosition; no axis moves off the device. GetKeyDown /
// GetKeyUp (and the mouse button one) are true only in the frame after the change was set.
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>Keys (Unity's values for the ones used).</summary>
	public enum KeyCode
	{
		None = 0,
		Backspace = 8,
		Return = 13,
		Escape = 27,
		Space = 32,
		UpArrow = 273,
		DownArrow = 274,
		RightArrow = 275,
		LeftArrow = 276,
		Menu = 319,
		Mouse0 = 323,
		Mouse1 = 324,
		Mouse2 = 325
	}

	/// <summary>Input state for the current frame.</summary>
	public static class Input
	{
		private static readonly HashSet<KeyCode> s_held = new HashSet<KeyCode>();
		private static readonly HashSet<KeyCode> s_pendingDown = new HashSet<KeyCode>();
		private static readonly HashSet<KeyCode> s_pendingUp = new HashSet<KeyCode>();
		private static readonly HashSet<KeyCode> s_down = new HashSet<KeyCode>();
		private static readonly HashSet<KeyCode> s_up = new HashSet<KeyCode>();
		private static Vector3 s_mousePosition = Vector3.zero;

		/// <summary>No joystick or mouse axis moves off the device: every axis reads 0.</summary>
		public static float GetAxis(string a_axisName)
		{
			return 0f;
		}

		public static bool GetKey(KeyCode a_key) { return s_held.Contains(a_key); }
		public static bool GetKeyDown(KeyCode a_key) { return s_down.Contains(a_key); }
		public static bool GetKeyUp(KeyCode a_key) { return s_up.Contains(a_key); }

		/// <summary>Pointer position in pixels, origin bottom left (set by SetMousePosition).</summary>
		public static Vector3 mousePosition { get { return s_mousePosition; } }

		/// <summary>Button 0 left, 1 right, 2 middle (kept as Mouse0..Mouse2 key codes).</summary>
		public static bool GetMouseButton(int a_button) { return GetKey(MouseKey(a_button)); }
		public static bool GetMouseButtonUp(int a_button) { return GetKeyUp(MouseKey(a_button)); }

		private static KeyCode MouseKey(int a_button)
		{
			return a_button >= 0 && a_button <= 2 ? KeyCode.Mouse0 + a_button : KeyCode.None;
		}

		/// <summary>Stand-in: moves the pointer.</summary>
		public static void SetMousePosition(Vector3 a_position)
		{
			s_mousePosition = a_position;
		}

		/// <summary>Stand-in: presses or releases a mouse button; the next frame sees GetMouseButtonUp on a release.</summary>
		public static void SetMouseButton(int a_button, bool a_pressed)
		{
			KeyCode l_key = MouseKey(a_button);
			if (l_key != KeyCode.None)
				SetKey(l_key, a_pressed);
		}

		/// <summary>Stand-in: presses or releases a key; the next frame sees GetKeyDown / GetKeyUp.</summary>
		public static void SetKey(KeyCode a_key, bool a_pressed)
		{
			if (a_pressed && s_held.Add(a_key))
				s_pendingDown.Add(a_key);
			else if (!a_pressed && s_held.Remove(a_key))
				s_pendingUp.Add(a_key);
		}

		internal static void BeginFrame()
		{
			s_down.Clear();
			s_up.Clear();
			s_down.UnionWith(s_pendingDown);
			s_up.UnionWith(s_pendingUp);
			s_pendingDown.Clear();
			s_pendingUp.Clear();
		}

		internal static void EndFrame()
		{
			s_down.Clear();
			s_up.Clear();
		}

		internal static void ResetState()
		{
			s_held.Clear();
			s_pendingDown.Clear();
			s_pendingUp.Clear();
			s_down.Clear();
			s_up.Clear();
			s_mousePosition = Vector3.zero;
		}
	}
}
