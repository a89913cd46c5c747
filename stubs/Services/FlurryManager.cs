// Stand-in for the Flurry analytics plug-in (FlurryManager): events are only logged to the debug log, nothing is sent.
using System.Collections;
using UnityEngine;

public static class FlurryManager
{
	public static void logEvent(string eventName, Hashtable parameters)
	{
		Debug.Log("Flurry (not sent): " + eventName);
	}
}
