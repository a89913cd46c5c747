// Stand-in for the AppTracker ads plug-in (AppTrackerAndroid): no ad network here, so nothing loads and no loaded/cached callback is raised.
using UnityEngine;

public static class AppTrackerAndroid
{
	public static void loadModule(string placement)
	{
		Debug.Log("AppTracker (no ads): loadModule " + placement);
	}
}
