// Stand-in for the Chartboost ads plug-in: nothing is shown, what would be shown is logged.
using UnityEngine;

public class CBLocation
{
	public static readonly CBLocation Default = new CBLocation("Default");
	readonly string name;

	CBLocation(string name) { this.name = name; }

	public override string ToString() { return name; }
}

public static class ChartboostAndroid
{
	public static string AppId;
	public static int CachedInterstitials;
	public static bool MoreAppsCached;

	public static void init(string appId, string appSignature, bool shouldRequestInterstitialsInFirstSession)
	{
		AppId = appId;
	}

	public static void cacheMoreApps()
	{
		MoreAppsCached = true;
	}

	public static void cacheInterstitial(CBLocation location)
	{
		CachedInterstitials++;
	}

	/// <summary>
	/// This only logs here, where the real plug-in displays a full-screen ad.
	/// </summary>
	public static void showInterstitial(CBLocation location)
	{
		Debug.Log("ad: interstitial " + location);
	}

	public static void showMoreApps()
	{
		Debug.Log("ad: more apps");
	}
}
