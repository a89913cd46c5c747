// Stand-in for Daikon Forge GUI: dfProgressBar, a value between MinValue and MaxValue.
using UnityEngine;

public class dfProgressBar : dfControl
{
	public float minValue = 0f;
	public float maxValue = 100f;   // the game writes percentages (health) and levels 0..5; a prefab may set its own range
	public float currentValue;
	public Color progressColor = Color.white;
	public event PropertyChangedEventHandler<float> ValueChanged;

	public float MinValue { get { return minValue; } set { minValue = value; Value = currentValue; } }
	public float MaxValue { get { return maxValue; } set { maxValue = value; Value = currentValue; } }

	public float Value
	{
		get { return currentValue; }
		set
		{
			float v = Mathf.Clamp(value, minValue, maxValue);
			if (v == currentValue) return;
			currentValue = v;
			if (ValueChanged != null) ValueChanged(this, v);
		}
	}

	public Color ProgressColor { get { return progressColor; } set { progressColor = value; } }
}
