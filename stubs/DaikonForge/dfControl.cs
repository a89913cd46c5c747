// Stand-in for Daikon Forge GUI: dfControl, the base of every control; plain state (visible, enabled, opacity, colour, position, order) and events, nothing drawn.
using System;
using UnityEngine;

public abstract class dfControl : MonoBehaviour
{
	// Inspector state, as a scene or prefab sets it (public fields are serialized: Instantiate copies them into a clone).
	public bool isVisible = true;
	public bool isEnabled = true;
	public bool isInteractive = true;
	public float opacity = 1f;
	public Color color = Color.white;
	public Vector3 position;          // pixels from the parent's top-left corner, y negative downward
	public Vector2 size;
	public int zOrder;
	public dfAnchorStyle anchor = dfAnchorStyle.Top | dfAnchorStyle.Left;

	public event MouseEventHandler Click;

	// Own flag, every ancestor control's own flag, and every GameObject up the chain active.
	public bool IsVisible
	{
		get
		{
			for (Transform t = transform; t != null; t = t.parent)
			{
				if (!t.gameObject.activeSelf) return false;
				dfControl c = t.GetComponent<dfControl>();
				if (c != null && !c.isVisible) return false;
			}
			return true;
		}
		set
		{
			if (isVisible == value) return;
			isVisible = value;
		}
	}

	public void Show() { IsVisible = true; }
	public void Hide() { IsVisible = false; }

	// Own flag and every ancestor control's: a disabled panel disables what it holds.
	public bool IsEnabled
	{
		get
		{
			for (dfControl c = this; c != null; c = c.Parent)
				if (!c.isEnabled) return false;
			return true;
		}
		set
		{
			if (isEnabled == value) return;
			isEnabled = value;
		}
	}

	public void Enable() { IsEnabled = true; }
	public void Disable() { IsEnabled = false; }

	public bool IsInteractive { get { return isInteractive; } set { isInteractive = value; } }

	public float Opacity
	{
		get { return opacity; }
		set
		{
			value = Mathf.Clamp01(value);
			if (opacity == value) return;
			opacity = value;
		}
	}

	public Color Color { get { return color; } set { color = value; } }
	public dfAnchorStyle Anchor { get { return anchor; } set { anchor = value; } }
	public int ZOrder { get { return zOrder; } set { zOrder = value; } }

	public Vector3 Position { get { return position; } set { position = value; } }
	// Pixels from the screen's top-left corner (y negative downward), through the parent controls.
	public Vector3 AbsolutePosition
	{
		get
		{
			dfControl p = Parent;
			if (p == null) return position;
			Vector3 a = p.AbsolutePosition;
			return new Vector3(a.x + position.x, a.y + position.y, position.z);
		}
		set
		{
			dfControl p = Parent;
			Vector3 a = p == null ? Vector3.zero : p.AbsolutePosition;
			position = new Vector3(value.x - a.x, value.y - a.y, value.z);
		}
	}

	public float Width { get { return size.x; } set { size = new Vector2(value, size.y); } }
	public float Height { get { return size.y; } set { size = new Vector2(size.x, value); } }

	// Unity screen coordinates (y up from the bottom) of the control's centre.
	public Vector2 ScreenCenter
	{
		get
		{
			Vector3 a = AbsolutePosition;
			return new Vector2(a.x + size.x / 2f, Screen.height + a.y - size.y / 2f);
		}
	}

	// The nearest control on an ancestor GameObject.
	public dfControl Parent
	{
		get
		{
			for (Transform t = transform.parent; t != null; t = t.parent)
			{
				dfControl c = t.GetComponent<dfControl>();
				if (c != null) return c;
			}
			return null;
		}
	}

	// Searches the child GameObjects, nearest first, for one with that name carrying a control.
	public dfControl Find(string name) { return Find<dfControl>(name); }

	public T Find<T>(string name) where T : dfControl
	{
		var queue = new System.Collections.Generic.Queue<Transform>();
		queue.Enqueue(transform);
		while (queue.Count > 0)
		{
			foreach (Transform child in queue.Dequeue())
			{
				if (child.name == name && child.GetComponent<T>() != null) return child.GetComponent<T>();
				queue.Enqueue(child);
			}
		}
		return null;
	}

	public void BringToFront()
	{
		int max = zOrder;
		foreach (dfControl s in Siblings()) if (s.zOrder >= max) max = s.zOrder + 1;
		zOrder = max;
	}

	public void SendToBack()
	{
		int min = zOrder;
		foreach (dfControl s in Siblings()) if (s.zOrder <= min) min = s.zOrder - 1;
		zOrder = min;
	}

	System.Collections.Generic.List<dfControl> Siblings()
	{
		var list = new System.Collections.Generic.List<dfControl>();
		if (transform.parent == null) return list;
		foreach (Transform t in transform.parent)
		{
			dfControl c = t.GetComponent<dfControl>();
			if (c != null && c != this) list.Add(c);
		}
		return list;
	}

	public void Focus() { }

	public dfControl AddPrefab(GameObject prefab)
	{
		if (prefab == null) throw new ArgumentNullException("prefab", "dfControl.AddPrefab on " + name + ": no prefab");
		GameObject go = (GameObject)UnityEngine.Object.Instantiate(prefab);
		go.transform.parent = transform;
		return go.GetComponent<dfControl>();
	}

	// Raised by dfInput.
	internal void RaiseClick(dfMouseEventArgs a) { if (Click != null) Click(this, a); }
}
