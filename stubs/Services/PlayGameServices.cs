// Stand-in for the Google Play Games sign-in and leaderboards plug-in (PlayGameServices,
// GPGManager): signing in always succeeds here, a frame later as the service's answer comes, and
// scores are kept in memory.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class GPGManager
{
	public static event Action<string> authenticationSucceededEvent;
	public static event Action<string> authenticationFailedEvent;

	internal static void Succeeded(string player) { if (authenticationSucceededEvent != null) authenticationSucceededEvent(player); }
}

public static class PlayGameServices
{
	static bool signedIn;
	public static Dictionary<string, long> BestScores = new Dictionary<string, long>();

	public static void enableDebugLog(bool enable) { }

	public static bool isSignedIn()
	{
		return signedIn;
	}

	public static void authenticate()
	{
		new GameObject("PlayGameServices sign-in").AddComponent<PlayGameServicesAnswer>();
	}

	internal static void SignedIn()
	{
		signedIn = true;
		GPGManager.Succeeded("player");
	}

	public static void submitScore(string leaderboardId, long score)
	{
		long best;
		if (!BestScores.TryGetValue(leaderboardId, out best) || score > best)
			BestScores[leaderboardId] = score;
	}

	public static void showLeaderboards()
	{
		foreach (KeyValuePair<string, long> board in BestScores)
			Debug.Log("leaderboard " + board.Key + ": " + board.Value);
	}

}

/// <summary>Brings the sign-in's answer on the next frame.</summary>
public class PlayGameServicesAnswer : MonoBehaviour
{
	void Update()
	{
		Destroy(gameObject);
		PlayGameServices.SignedIn();
	}
}
