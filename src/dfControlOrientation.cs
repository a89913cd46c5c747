/*
 * Orientation choices for a control: Horizontal is 0 and Vertical is 1.
 */
using UnityEngine;

public enum dfControlOrientation : int
{
	
	Horizontal = 0,
	Vertical,

}
