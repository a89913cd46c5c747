// Stand-in for Unity's engine (UnityEngine, Unity 4): Input (mouse and touches as set by the host; axes and named buttons unset); Touch, TouchPhase, KeyCode.
using System;

namespace UnityEngine
{
	public enum TouchPhase { Began, Moved }

	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public Vector2 deltaPosition { get; set; }
		public TouchPhase phase { get; set; }
	}

	/// <summary>What the host sets: mouse position and touches. Nothing sets axes or named buttons: 0 and up.</summary>
	public static class Input
	{
		static Vector3 mouse;
		static Touch[] touchList = new Touch[0];

		static Input() { Reset(); }

		/// <summary>Mouse position in screen pixels (0,0 bottom left); the centre of the screen at first.</summary>
		public static Vector3 mousePosition { get { return mouse; } set { mouse = value; } }

		public static Touch[] touches { get { return (Touch[])touchList.Clone(); } }
		public static int touchCount { get { return touchList.Length; } }
		public static void SetTouches(Touch[] t) { touchList = t == null ? new Touch[0] : (Touch[])t.Clone(); }

		/// <summary>Axes ("Horizontal", "Vertical", "Mouse ScrollWheel", ...) are 0: nothing sets them.</summary>
		public static float GetAxis(string axisName) { return 0f; }
		public static float GetAxisRaw(string axisName) { return 0f; }
		/// <summary>No named button is down: nothing presses one.</summary>
		public static bool GetButton(string buttonName) { return false; }

		internal static void Reset()
		{
			mouse = new Vector3(Screen.width / 2f, Screen.height / 2f, 0);
			touchList = new Touch[0];
		}
	}

	public enum KeyCode
	{
		None = 0
	}
}
