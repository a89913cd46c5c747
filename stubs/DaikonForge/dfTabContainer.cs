// Stand-in for Daikon Forge GUI: dfTabContainer; its child controls are the pages, only the selected one is shown.
using UnityEngine;

public class dfTabContainer : dfControl
{
	public int selectedIndex;
	public event PropertyChangedEventHandler<int> SelectedIndexChanged;

	public int SelectedIndex
	{
		get { return selectedIndex; }
		set
		{
			bool changed = selectedIndex != value;
			selectedIndex = value;
			ShowSelected();
			if (changed && SelectedIndexChanged != null) SelectedIndexChanged(this, value);
		}
	}

	void Start() { ShowSelected(); }

	void ShowSelected()
	{
		int i = 0;
		foreach (Transform child in transform)
		{
			dfControl page = child.GetComponent<dfControl>();
			if (page == null) continue;
			page.IsVisible = i == selectedIndex;
			i++;
		}
	}
}
