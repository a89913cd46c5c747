// Stand-in for Daikon Forge GUI: dfLabel and dfButton, controls that hold a text.
using UnityEngine;

// The text both controls hold.
public abstract class TextControl : dfControl
{
	public string text = "";

	public string Text { get { return text; } set { text = value; } }
}

public class dfLabel : TextControl
{
}

public class dfButton : TextControl
{
}
