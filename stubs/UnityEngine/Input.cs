// Part of the UnityEngine stand-in (not the engine): input. Nothing is read from a device: the start
// and tests lay down a key press or a touch for the next frame (Input.PressKey, Input.AddTouch).
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TouchPhase { Began, Moved, Ended }

	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public Vector2 deltaPosition { get; set; }
		public TouchPhase phase { get; set; }
	}

	// The keys the game reads (Escape is the back key; the rest are the TV remote).
	public enum KeyCode { Escape, Return, KeypadEnter, Space, Menu, UpArrow, DownArrow, LeftArrow, RightArrow, JoystickButton0 }

	public static class Input
	{
		static HashSet<KeyCode> pendingKeys = new HashSet<KeyCode>(), keys = new HashSet<KeyCode>();
		static List<Touch> pendingTouches = new List<Touch>(), touchList = new List<Touch>();

		/// <summary>GetKeyDown(key) answers true during the next frame only.</summary>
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
		public static int touchCount { get { return touchList.Count; } }
		public static Touch GetTouch(int index) { return touchList[index]; }
	}
}
