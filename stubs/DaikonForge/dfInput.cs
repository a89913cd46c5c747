// Stand-in for Daikon Forge GUI input: the host's clicks, presses and drags on a control, delivered as the library would (events, then messages by name to the components on its GameObject).
using System;
using UnityEngine;

public static class dfInput
{
	// A player can press only what is visible, enabled and interactive.
	static bool CanPress(dfControl c)
	{
		return c != null && c.IsVisible && c.IsEnabled && c.IsInteractive;
	}

	public static void Click(dfControl c)
	{
		if (!CanPress(c)) return;
		Vector2 at = c.ScreenCenter;
		var args = new dfMouseEventArgs(c) { Position = at };
		try { c.RaiseClick(args); }
		catch (Exception e) { EngineHost.Report(e); }   // logged and kept, and input goes on, as in Unity
		Send(c, "OnClick", at);
	}

	public static void MouseDown(dfControl c)
	{
		if (!CanPress(c)) return;
		Vector2 at = c.ScreenCenter;
		Send(c, "OnMouseDown", at);
		Send(c, "OnMouseUp", at);
	}

	// A press held across frames (a finger kept on the control): MouseDown now, MouseUp at Release.
	public static void Press(dfControl c)
	{
		if (!CanPress(c)) return;
		Vector2 at = c.ScreenCenter;
		Send(c, "OnMouseDown", at);
	}

	public static void Release(dfControl c)
	{
		if (c == null) return;
		Vector2 at = c.ScreenCenter;
		Send(c, "OnMouseUp", at);
	}

	// Starts at the control's x at the bottom edge of the screen (the palette bar), ends at screenEnd.
	public static void Drag(dfControl c, Vector3 screenEnd)
	{
		if (!CanPress(c)) return;
		Vector2 start = new Vector2(c.ScreenCenter.x, 0f);
		Vector2 end = new Vector2(screenEnd.x, screenEnd.y);
		Input.mousePosition = new Vector3(start.x, start.y, 0f);
		var begin = new dfDragEventArgs(c) { Position = start };
		Send(c, "OnDragStart", begin);
		Input.mousePosition = screenEnd;
		var drop = new dfDragEventArgs(c) { Position = end };
		Send(c, "OnDragEnd", drop);
	}

	// Dragging a slider's thumb: the value follows the pointer, and OnMouseMove goes to the components.
	public static void Slide(dfSlider c, float value)
	{
		if (!CanPress(c)) return;
		c.Value = value;
		Send(c, "OnMouseMove", c.ScreenCenter);
	}

	// Mouse messages carry a touch's args, as on the device the game is made for (a touch is a mouse event there).
	static void Send(dfControl c, string message, Vector2 at)
	{
		Send(c, message, new dfTouchEventArgs(c) { Position = at });
	}

	// To each script on the control's object, by the engine's message dispatch: (control, args) where the method takes them, else ().
	static void Send(dfControl c, string message, dfControlEventArgs args)
	{
		foreach (MonoBehaviour script in c.gameObject.GetComponents<MonoBehaviour>())
			Messages.Send(script, message, c, args);
	}
}
