// Stand-in for the Flurry analytics plug-in: a session start is only logged.
using UnityEngine;

public static class FlurryAndroid
{
	public static void onStartSession(string apiKey, bool enableLogging, bool captureUncaughtExceptions)
	{
		Debug.Log("analytics: session started");
	}
}
