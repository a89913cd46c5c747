// Stand-in for Daikon Forge GUI: dfTabContainer; its child controls are the pages, only the selected one is shown.
using UnityEngine;

public class dfTabContainer : dfControl
{
	public int selectedIndex;

	public int SelectedIndex
	{
		get { return selectedIndex; }
		set
		{
			selectedIndex = value;
			ShowSelected();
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
