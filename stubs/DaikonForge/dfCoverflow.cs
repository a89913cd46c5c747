// Stand-in for Daikon Forge GUI: dfCoverflow, a scroller of child items with a selected index.
using UnityEngine;

public class dfCoverflow : dfControl
{
	public int selectedIndex;
	public event ValueChangedEventHandler<int> SelectedIndexChanged;

	public int SelectedIndex
	{
		get { return selectedIndex; }
		set
		{
			if (selectedIndex == value) return;
			selectedIndex = value;
			if (SelectedIndexChanged != null) SelectedIndexChanged(this, value);
		}
	}
}
