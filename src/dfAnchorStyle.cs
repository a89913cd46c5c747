using UnityEngine;
using System;

/// <summary>
/// Bit flags combined with |, so Top | Left is 0x05 and All is 0x0F. None is 0, so test it with ==
/// rather than a mask.
/// </summary>
[Flags]
public enum dfAnchorStyle : int
{
	/// <summary>
	/// Anchor the control to the top and left sides of its container
	/// </summary>
	Top = 0x01,

	/// <summary>
	/// Anchor the control ot the bottom and left sides of its container
	/// </summary>
	Bottom = 0x02,

	/// <summary>
	/// Anchor the control to the left and top sides of its container
	/// </summary>
	Left = 0x04,

	/// <summary>
	/// Anchor the control to the right and top sides of its container
	/// </summary>
	Right = 0x08,

	/// <summary>
	/// Anchor the control to all four sides of its container
	/// </summary>
	All = Top | Bottom | Left | Right,

	/// <summary>
	/// Horizontally center the control within its parent
	/// </summary>
	CenterHorizontal = 0x40,

	/// <summary>
	/// Vertically center the control within its parent
	/// </summary>
	CenterVertical = 0x80,

/// <summary>
/// Pin the control against the specified edges and adjust the size proportional 
/// to changes to the width and height of its parent
/// </summary>
	Proportional = 0x100,
	
	/// <summary>
	/// No anchor
	/// </summary>
	None = 0x00

}
