// Stand-in for Unity's engine (UnityEngine, Unity 4): Input (mouse, touches, keys, axes) as set by the host; Touch, TouchPhase, KeyCode.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	public enum DeviceOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, FaceUp, FaceDown }

	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public Vector2 deltaPosition { get; set; }
		public float deltaTime { get; set; }
		public int tapCount { get; set; }
		public TouchPhase phase { get; set; }
	}

	/// <summary>What the host sets: mouse position and buttons, touches, keys, axes/buttons by name.
	/// A press or release counts as Down/Up until the end of the next frame (EngineHost.Step).</summary>
	public static class Input
	{
		static Vector3 mouse;
		static readonly bool[] held = new bool[3], down = new bool[3], up = new bool[3];
		static Touch[] touchList = new Touch[0];
		static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>(), keysDown = new HashSet<KeyCode>(), keysUp = new HashSet<KeyCode>();
		static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		static readonly HashSet<string> buttons = new HashSet<string>(), buttonsDown = new HashSet<string>(), buttonsUp = new HashSet<string>();

		static Input() { Reset(); }

		/// <summary>Mouse position in screen pixels (0,0 bottom left); the centre of the screen at first.</summary>
		public static Vector3 mousePosition { get { return mouse; } set { mouse = value; } }
		public static bool GetMouseButton(int button) { return button >= 0 && button < 3 && held[button]; }
		public static bool GetMouseButtonDown(int button) { return button >= 0 && button < 3 && down[button]; }
		public static bool GetMouseButtonUp(int button) { return button >= 0 && button < 3 && up[button]; }
		public static void SetMouseButton(int button, bool isDown)
		{
			if (button < 0 || button >= 3 || held[button] == isDown) return;
			held[button] = isDown;
			if (isDown) down[button] = true; else up[button] = true;
		}

		public static Touch[] touches { get { return (Touch[])touchList.Clone(); } }
		public static int touchCount { get { return touchList.Length; } }
		public static Touch GetTouch(int index) { return touchList[index]; }
		public static void SetTouches(Touch[] t) { touchList = t == null ? new Touch[0] : (Touch[])t.Clone(); }
		public static bool multiTouchEnabled { get; set; }
		public static bool simulateMouseWithTouches { get; set; }
		public static Vector3 acceleration { get; set; }
		public static DeviceOrientation deviceOrientation { get; set; }
		public static string inputString { get { return ""; } }

		public static bool GetKey(KeyCode key) { return keys.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return keysUp.Contains(key); }
		public static bool GetKey(string name) { KeyCode k; return Key(name, out k) && GetKey(k); }
		public static bool GetKeyDown(string name) { KeyCode k; return Key(name, out k) && GetKeyDown(k); }
		public static bool GetKeyUp(string name) { KeyCode k; return Key(name, out k) && GetKeyUp(k); }
		static bool Key(string name, out KeyCode k) { return Enum.TryParse(name == null ? "" : name.Replace(" ", ""), true, out k); }
		public static void SetKey(KeyCode key, bool isDown)
		{
			if (isDown == keys.Contains(key)) return;
			if (isDown) { keys.Add(key); keysDown.Add(key); } else { keys.Remove(key); keysUp.Add(key); }
		}
		public static bool anyKey { get { return keys.Count > 0 || held[0] || held[1] || held[2] || buttons.Count > 0; } }
		public static bool anyKeyDown { get { return keysDown.Count > 0 || down[0] || down[1] || down[2] || buttonsDown.Count > 0; } }

		/// <summary>Axes ("Horizontal", "Vertical", "Mouse ScrollWheel", ...) are 0 unless the host sets them.</summary>
		public static float GetAxis(string axisName) { float v; return axes.TryGetValue(axisName, out v) ? v : 0f; }
		public static float GetAxisRaw(string axisName) { float v = GetAxis(axisName); return v > 0 ? 1f : v < 0 ? -1f : 0f; }
		public static void SetAxis(string axisName, float value) { axes[axisName] = value; }
		/// <summary>A named button is down when the host set it, or when its axis is not 0.</summary>
		public static bool GetButton(string buttonName) { return buttons.Contains(buttonName) || GetAxis(buttonName) != 0f; }
		public static bool GetButtonDown(string buttonName) { return buttonsDown.Contains(buttonName); }
		public static bool GetButtonUp(string buttonName) { return buttonsUp.Contains(buttonName); }
		public static void SetButton(string buttonName, bool isDown)
		{
			if (isDown == buttons.Contains(buttonName)) return;
			if (isDown) { buttons.Add(buttonName); buttonsDown.Add(buttonName); } else { buttons.Remove(buttonName); buttonsUp.Add(buttonName); }
		}
		public static Vector2 mouseScrollDelta { get { return new Vector2(0, GetAxis("Mouse ScrollWheel")); } }
		public static void ResetInputAxes() { axes.Clear(); }

		internal static void EndFrame()
		{
			for (int i = 0; i < 3; i++) down[i] = up[i] = false;
			keysDown.Clear(); keysUp.Clear(); buttonsDown.Clear(); buttonsUp.Clear();
		}
		internal static void Reset()
		{
			mouse = new Vector3(Screen.width / 2f, Screen.height / 2f, 0);
			for (int i = 0; i < 3; i++) held[i] = false;
			EndFrame();
			touchList = new Touch[0];
			keys.Clear(); axes.Clear(); buttons.Clear();
		}
	}

	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Clear = 12, Return = 13, Pause = 19, Escape = 27, Space = 32,
		Exclaim = 33, DoubleQuote = 34, Hash = 35, Dollar = 36, Ampersand = 38, Quote = 39, LeftParen = 40, RightParen = 41,
		Asterisk = 42, Plus = 43, Comma = 44, Minus = 45, Period = 46, Slash = 47,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		Colon = 58, Semicolon = 59, Less = 60, Equals = 61, Greater = 62, Question = 63, At = 64,
		LeftBracket = 91, Backslash = 92, RightBracket = 93, Caret = 94, Underscore = 95, BackQuote = 96,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		Delete = 127,
		Keypad0 = 256, Keypad1, Keypad2, Keypad3, Keypad4, Keypad5, Keypad6, Keypad7, Keypad8, Keypad9,
		KeypadPeriod = 266, KeypadDivide, KeypadMultiply, KeypadMinus, KeypadPlus, KeypadEnter, KeypadEquals,
		UpArrow = 273, DownArrow, RightArrow, LeftArrow, Insert, Home, End, PageUp, PageDown,
		F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12, F13, F14, F15,
		Numlock = 300, CapsLock, ScrollLock, RightShift, LeftShift, RightControl, LeftControl, RightAlt, LeftAlt,
		RightCommand = 309, RightApple = 309, LeftCommand = 310, LeftApple = 310, LeftWindows = 311, RightWindows = 312,
		AltGr = 313, Help = 315, Print = 316, SysReq = 317, Break = 318, Menu = 319,
		Mouse0 = 323, Mouse1, Mouse2, Mouse3, Mouse4, Mouse5, Mouse6
	}
}
