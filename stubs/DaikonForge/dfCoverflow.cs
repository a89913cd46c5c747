// Stand-in for Daikon Forge GUI: dfCoverflow, a scroller of child items with a selected index.
using UnityEngine;

public class dfCoverflow : dfControl
{
	public int selectedIndex;
	public event ValueChangedEventHandler<int> SelectedIndexChanged;

	// Clicking an item scrolls to it.
	void Start()
	{
		for (int i = 0; i < transform.childCount; i++)
		{
			int index = i;
			dfControl item = transform.GetChild(i).GetComponent<dfControl>();
			if (item != null)
				item.Click += (control, args) => SelectedIndex = index;
		}
	}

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
