// Stand-in for the Unity engine's Input: keys and the mouse, as set by the driver through EngineLoop.PressKey/SetMouse.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Input
	{
		internal static List<KeyCode> ms_pendingKeys = new List<KeyCode>();
		private static List<KeyCode> ms_keysDown = new List<KeyCode>();
		private static List<KeyCode> ms_keysUp = new List<KeyCode>();
		internal static Vector3 ms_nextMousePosition;
		internal static bool ms_nextMousePressed;
		private static Vector3 ms_mousePosition;
		private static bool ms_mousePressed;
		private static bool ms_mouseWasPressed;

		internal static void BeginFrame()
		{
			ms_keysUp = ms_keysDown;
			ms_keysDown = new List<KeyCode>(ms_pendingKeys);
			ms_pendingKeys.Clear();
			ms_mouseWasPressed = ms_mousePressed;
			ms_mousePressed = ms_nextMousePressed;
			ms_mousePosition = ms_nextMousePosition;
		}

		internal static void Reset()
		{
			ms_pendingKeys.Clear();
			ms_keysDown.Clear();
			ms_keysUp.Clear();
			ms_nextMousePosition = ms_mousePosition = Vector3.zero;
			ms_nextMousePressed = ms_mousePressed = ms_mouseWasPressed = false;
		}

		public static bool GetKey(KeyCode key)
		{
			return ms_keysDown.Contains(key) || (key == KeyCode.Mouse0 && ms_mousePressed);
		}

		public static bool GetKeyDown(KeyCode key)
		{
			// True in every frame the key is listed, the same as GetKey. Unity gives true only in
			// the frame the key goes down, and it stays false while the key is held.
			return ms_keysDown.Contains(key) || (key == KeyCode.Mouse0 && GetMouseButtonDown(0));
		}

		public static bool GetKeyUp(KeyCode key)
		{
			return ms_keysUp.Contains(key) || (key == KeyCode.Mouse0 && GetMouseButtonUp(0));
		}

		public static Vector3 mousePosition
		{
			get { return ms_mousePosition; }
		}

		public static bool GetMouseButton(int button)
		{
			// Only button 0 is tracked in this stub, so buttons 1 and 2 always read false, unlike
			// Unity, which reports them too.
			return button == 0 && ms_mousePressed;
		}

		public static bool GetMouseButtonDown(int button)
		{
			return button == 0 && ms_mousePressed && !ms_mouseWasPressed;
		}

		public static bool GetMouseButtonUp(int button)
		{
			return button == 0 && !ms_mousePressed && ms_mouseWasPressed;
		}
	}

	public enum KeyCode
	{
		None = 0,
		Backspace = 8,
		Tab = 9,
		Clear = 12,
		Return = 13,
		Pause = 19,
		Escape = 27,
		Space = 32,
		Alpha0 = 48, Alpha1 = 49, Alpha2 = 50, Alpha3 = 51, Alpha4 = 52,
		Alpha5 = 53, Alpha6 = 54, Alpha7 = 55, Alpha8 = 56, Alpha9 = 57,
		A = 97, B = 98, C = 99, D = 100, E = 101, F = 102, G = 103, H = 104, I = 105, J = 106,
		K = 107, L = 108, M = 109, N = 110, O = 111, P = 112, Q = 113, R = 114, S = 115, T = 116,
		U = 117, V = 118, W = 119, X = 120, Y = 121, Z = 122,
		Delete = 127,
		KeypadEnter = 271,
		UpArrow = 273,
		DownArrow = 274,
		RightArrow = 275,
		LeftArrow = 276,
		Insert = 277,
		Home = 278,
		End = 279,
		PageUp = 280,
		PageDown = 281,
		F1 = 282, F2 = 283, F3 = 284, F4 = 285, F5 = 286, F6 = 287, F7 = 288, F8 = 289,
		F9 = 290, F10 = 291, F11 = 292, F12 = 293,
		RightShift = 303,
		LeftShift = 304,
		RightControl = 305,
		LeftControl = 306,
		RightAlt = 307,
		LeftAlt = 308,
		Mouse0 = 323,
		Mouse1 = 324,
		Mouse2 = 325
	}
}
