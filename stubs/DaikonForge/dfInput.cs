// Stand-in for Daikon Forge GUI input: the host's clicks, presses and drags on a control, delivered as the library would (events, then messages by name to the components on its GameObject).
using System;
using System.Reflection;
using UnityEngine;

public static class dfInput
{
	// A player can press only what is visible, enabled and interactive.
	public static bool CanPress(dfControl c)
	{
		return c != null && c.IsVisible && c.IsEnabled && c.IsInteractive;
	}

	public static void Click(dfControl c)
	{
		if (!CanPress(c)) return;
		Vector2 at = c.ScreenCenter;
		var args = new dfMouseEventArgs(c) { Position = at };
		Raise(() => c.RaiseClick(args));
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

	// Mouse messages: args of whichever dfMouseEventArgs type each method declares.
	static void Send(dfControl c, string message, Vector2 at)
	{
		Deliver(c, message, type =>
		{
			if (!typeof(dfMouseEventArgs).IsAssignableFrom(type) && type != typeof(dfControlEventArgs)) return null;
			Type make = type == typeof(dfControlEventArgs) ? typeof(dfMouseEventArgs) : type;
			var a = (dfMouseEventArgs)Activator.CreateInstance(make, new object[] { c });
			a.Position = at;
			return a;
		});
	}

	static void Send(dfControl c, string message, dfDragEventArgs args)
	{
		Deliver(c, message, type => type.IsAssignableFrom(typeof(dfDragEventArgs)) ? args : null);
	}

	// Calls on each component of the GameObject one method of that name (private ok): (dfControl, args) if it fits, else ().
	static void Deliver(dfControl c, string message, Func<Type, object> makeArgs)
	{
		foreach (Component comp in c.gameObject.GetComponents<Component>())
		{
			if (comp == null) continue;
			MethodInfo none = null;
			bool called = false;
			for (Type t = comp.GetType(); t != null && !called; t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name != message) continue;
					ParameterInfo[] ps = m.GetParameters();
					if (ps.Length == 0) { if (none == null) none = m; continue; }
					if (ps.Length != 2 || !ps[0].ParameterType.IsAssignableFrom(c.GetType())) continue;
					object a = makeArgs(ps[1].ParameterType);
					if (a == null) continue;
					Call(m, comp, new object[] { c, a });
					called = true;
					break;
				}
			}
			if (!called && none != null) Call(none, comp, null);
		}
	}

	// As in Unity, what a handler throws is logged and kept in EngineHost.Exceptions, and input goes on.
	static void Call(MethodInfo m, object target, object[] args)
	{
		try { m.Invoke(target, args); }
		catch (TargetInvocationException e) { Report(e.InnerException ?? e); }
	}

	static void Raise(Action raise)
	{
		try { raise(); }
		catch (Exception e) { Report(e); }
	}

	static void Report(Exception e)
	{
		EngineHost.Exceptions.Add(e);
		Debug.LogException(e);
	}
}
