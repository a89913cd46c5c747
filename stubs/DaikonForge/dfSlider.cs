// Stand-in for Daikon Forge GUI: dfSlider, a value between 0 and MaxValue.
public class dfSlider : RangeControl
{
	public float MaxValue { get { return maxValue; } set { maxValue = value; Value = currentValue; } }
}
