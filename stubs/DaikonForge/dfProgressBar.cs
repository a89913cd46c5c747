// Stand-in for Daikon Forge GUI: dfProgressBar, a value between minValue and maxValue.
using UnityEngine;

public class dfProgressBar : dfControl
{
	public float minValue = 0f;
	public float maxValue = 100f;   // the game writes percentages (health) and levels 0..5; a prefab may set its own range
	public float currentValue;
	public Color progressColor = Color.white;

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

	public Color ProgressColor { get { return progressColor; } set { progressColor = value; } }
}
