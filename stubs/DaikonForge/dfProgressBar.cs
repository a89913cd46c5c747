// Stand-in for Daikon Forge GUI: dfProgressBar, a value between 0 and maxValue, and the value code it shares with dfSlider.
using UnityEngine;

// A value kept between 0 and maxValue (the library's default range, 0 to 100, unless the scene or prefab sets its own).
public abstract class RangeControl : dfControl
{
	public float maxValue = 100f;
	public float currentValue;

	public float Value { get { return currentValue; } set { currentValue = Mathf.Clamp(value, 0f, maxValue); } }
}

// The game writes percentages (health) and levels 0..5.
public class dfProgressBar : RangeControl
{
	public Color progressColor = Color.white;

	public Color ProgressColor { get { return progressColor; } set { progressColor = value; } }
}
