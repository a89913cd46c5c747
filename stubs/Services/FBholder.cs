// Stand-in for the game's Facebook wrapper (FBholder): no Facebook here, so the screenshot is neither taken nor posted.
using System.Collections;

public static class FBholder
{
	public static IEnumerator TakeScreenShot()
	{
		yield return null;
	}
}
