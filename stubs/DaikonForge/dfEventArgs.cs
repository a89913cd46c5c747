// Stand-in for Daikon Forge GUI: the event-argument classes and the dfEventCategory attribute on the delegates of src/dfEvents.cs.
using System;
using UnityEngine;

[AttributeUsage(AttributeTargets.All, AllowMultiple = false)]
public class dfEventCategoryAttribute : Attribute
{
	public dfEventCategoryAttribute(string category) { }
}

public class dfControlEventArgs
{
	public dfControlEventArgs(dfControl source) { }
}

public class dfMouseEventArgs : dfControlEventArgs
{
	public Vector2 Position;          // Unity screen coordinates (y up from the bottom)
	public dfMouseEventArgs(dfControl source) : base(source) { }
}

public class dfTouchEventArgs : dfMouseEventArgs
{
	public dfTouchEventArgs(dfControl source) : base(source) { }
}

public class dfDragEventArgs : dfControlEventArgs
{
	public Vector2 Position;          // Unity screen coordinates (y up from the bottom)
	public dfDragEventArgs(dfControl source) : base(source) { }
}

public class dfFocusEventArgs : dfControlEventArgs
{
	public dfFocusEventArgs(dfControl source) : base(source) { }
}

public class dfKeyEventArgs : dfControlEventArgs
{
	public dfKeyEventArgs(dfControl source) : base(source) { }
}
