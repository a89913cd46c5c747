// Stand-in for Daikon Forge GUI: dfLabel and dfButton, controls that hold a text.
using UnityEngine;

public class dfLabel : dfControl
{
	public string text = "";

	public string Text
	{
		get { return text; }
		set
		{
			if (text == value) return;
			text = value;
		}
	}
}

public class dfButton : dfControl
{
	public string text = "";

	public string Text
	{
		get { return text; }
		set
		{
			if (text == value) return;
			text = value;
		}
	}
}
