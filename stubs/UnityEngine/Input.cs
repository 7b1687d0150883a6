// Part of the UnityEngine stand-in (not the engine): input. Nothing is read from a device: the start
// and tests lay down a key press or a touch for the next frame (Input.PressKey, Input.AddTouch).
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TouchPhase { Began = 0, Moved = 1, Stationary = 2, Ended = 3, Canceled = 4 }

	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public Vector2 deltaPosition { get; set; }
		public int tapCount { get; set; }
		public TouchPhase phase { get; set; }
	}

	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
		Alpha0 = 48, Alpha1 = 49, Alpha2 = 50, Alpha3 = 51, Alpha4 = 52, Alpha5 = 53, Alpha6 = 54, Alpha7 = 55, Alpha8 = 56, Alpha9 = 57,
		A = 97, B = 98, C = 99, D = 100, E = 101, F = 102, G = 103, H = 104, I = 105, J = 106, K = 107, L = 108, M = 109, N = 110, O = 111, P = 112, Q = 113, R = 114, S = 115, T = 116, U = 117, V = 118, W = 119, X = 120, Y = 121, Z = 122,
		KeypadEnter = 271, UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276, Menu = 319,
		JoystickButton0 = 330, JoystickButton1 = 331, JoystickButton2 = 332, JoystickButton3 = 333, JoystickButton4 = 334, JoystickButton5 = 335, JoystickButton6 = 336, JoystickButton7 = 337, JoystickButton8 = 338, JoystickButton9 = 339, JoystickButton10 = 340, JoystickButton11 = 341, JoystickButton12 = 342, JoystickButton13 = 343, JoystickButton14 = 344, JoystickButton15 = 345, JoystickButton16 = 346, JoystickButton17 = 347, JoystickButton18 = 348, JoystickButton19 = 349
	}

	public static class Input
	{
		static HashSet<KeyCode> pendingKeys = new HashSet<KeyCode>(), keys = new HashSet<KeyCode>();
		static List<Touch> pendingTouches = new List<Touch>(), touchList = new List<Touch>();

		/// <summary>GetKeyDown / GetKey / GetKeyUp(key) answer true during the next frame only.</summary>
		public static void PressKey(KeyCode key) { pendingKeys.Add(key); }
		/// <summary>The touch is present during the next frame only.</summary>
		public static void AddTouch(Touch touch) { pendingTouches.Add(touch); }

		internal static void BeginFrame()
		{
			var k = keys; keys = pendingKeys; pendingKeys = k; pendingKeys.Clear();
			var t = touchList; touchList = pendingTouches; pendingTouches = t; pendingTouches.Clear();
		}
		internal static void EndFrame() { keys.Clear(); touchList.Clear(); }
		internal static void Reset() { keys.Clear(); pendingKeys.Clear(); touchList.Clear(); pendingTouches.Clear(); }

		public static bool GetKeyDown(KeyCode key) { return keys.Contains(key); }
		public static bool GetKey(KeyCode key) { return keys.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return keys.Contains(key); }
		public static int touchCount { get { return touchList.Count; } }
		public static Touch GetTouch(int index) { return touchList[index]; }
		public static Touch[] touches { get { return touchList.ToArray(); } }
	}
}
