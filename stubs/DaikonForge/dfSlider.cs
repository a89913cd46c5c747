// Stand-in for Daikon Forge GUI: dfSlider, a value between minValue and MaxValue.
using UnityEngine;

public class dfSlider : dfControl
{
	public float minValue = 0f;
	public float maxValue = 1f;
	public float currentValue;

	public float MaxValue { get { return maxValue; } set { maxValue = value; Value = currentValue; } }

	public float Value
	{
		get { return currentValue; }
		set
		{
			float v = Mathf.Clamp(value, minValue, maxValue);
			if (v == currentValue) return;
			currentValue = v;
		}
	}
}
