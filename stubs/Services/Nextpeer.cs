// Stand-in for the Nextpeer multiplayer plug-in and its server: a tournament here is played on this
// machine only. Other players' messages come in through DeliverFromOtherPlayer, a call of the
// stand-in's own for tests.
using System;
using System.Collections.Generic;

public enum NPRankingDisplayStyle { RANKINGS_DISPLAY_STYLE_NOT_AUGMENTED, RANKINGS_DISPLAY_STYLE_AUGMENTED }
public enum NPNotificationPosition { NOTIFICATION_POSITION_TOP, NOTIFICATION_POSITION_BOTTOM }
public enum NPRankingDisplayAlignment { RANKINGS_DISPLAY_ALIGNMENT_CENTERED, RANKINGS_DISPLAY_ALIGNMENT_LEFT }
public enum NPSynchronizedEventFireReason { NPSynchronizedEventFireReasonAllReached, NPSynchronizedEventFireReasonTimedOut }

public class NPGameSettings
{
	public NPRankingDisplayStyle RankingDisplayStyle;
	public NPNotificationPosition NotificationPosition;
	public NPRankingDisplayAlignment RankingDisplayAlignment;
}

public class NPTournamentStartDataContainer
{
	public string TournamentUUID;
	public uint TournamentNumberOfPlayers;
}

public class NPTournamentCustomMessageContainer
{
	public string PlayerID;
	public string PlayerName;
	public byte[] Message;
}

public class NPTournamentUnreliableCustomMessageContainer
{
	public string PlayerID;
	public string PlayerName;
	public byte[] Message;
}

public class NPTournamentEndDataContainer
{
	public string TournamentUUID;
}

public static class Nextpeer
{
	public static event Action<NPTournamentStartDataContainer> DidTournamentStartWithDetails;
	public static event Action<NPTournamentCustomMessageContainer> DidReceiveTournamentCustomMessage;
	public static event Action<NPTournamentUnreliableCustomMessageContainer> DidReceiveUnreliableTournamentCustomMessage;
	public static event Action<NPTournamentEndDataContainer> DidReceiveTournamentResults;
	public static event Action DidTournamentEnd;
	public static event Action DashboardDidReturnToGame;
	public static event Action DashboardDidDisappear;
	public static event Action<string, NPSynchronizedEventFireReason> DidReceiveSynchronizedEvent;

	public static string GameKey;
	public static NPGameSettings Settings;
	public static bool RankingDisplay;
	public static List<string> Whitelist = new List<string>();
	public static string CurrentTournament;
	public static uint? LastScore;
	public static List<byte[]> SentReliable = new List<byte[]>();
	public static List<byte[]> SentUnreliable = new List<byte[]>();

	public static void Init(string gameKey, NPGameSettings settings)
	{
		GameKey = gameKey;
		Settings = settings;
	}

	public static void EnableRankingDisplay(bool enable)
	{
		RankingDisplay = enable;
	}

	public static bool IsCurrentlyInTournament()
	{
		return CurrentTournament != null;
	}

	public static void ClearTournamentWhitelist()
	{
		Whitelist.Clear();
	}

	public static void AddWhitelistTournament(string tournamentId)
	{
		Whitelist.Add(tournamentId);
	}

	/// <summary>Starts a tournament of the first whitelisted id for two players.</summary>
	public static void LaunchDashboard()
	{
		// No dashboard opens and no opponent is matched. An empty whitelist makes this a silent
		// no-op; otherwise the start event fires inside this call, whereas the real plug-in raises
		// it only once a game has begun.
		if (Whitelist.Count == 0) return;
		CurrentTournament = Whitelist[0];
		LastScore = null;
		SentReliable.Clear();
		SentUnreliable.Clear();
		if (DidTournamentStartWithDetails != null)
			DidTournamentStartWithDetails(new NPTournamentStartDataContainer { TournamentUUID = CurrentTournament, TournamentNumberOfPlayers = 2 });
	}

	/// <summary>Every player here has reached the event, so it fires at once.</summary>
	public static void RegisterToSynchronizedEvent(string eventName, TimeSpan timeout)
	{
		// The timeout is never used, and handlers run before this call returns, whereas the real
		// service waits for the other devices.
		if (DidReceiveSynchronizedEvent != null)
			DidReceiveSynchronizedEvent(eventName, NPSynchronizedEventFireReason.NPSynchronizedEventFireReasonAllReached);
	}

	public static void PushDataToOtherPlayers(byte[] data)
	{
		// The data is only recorded in SentReliable for tests to read; unlike the real call,
		// nothing reaches another device.
		SentReliable.Add(data);
	}

	public static void UnreliablePushDataToOtherPlayers(byte[] data)
	{
		SentUnreliable.Add(data);
	}

	public static void ReportScoreForCurrentTournament(uint score)
	{
		// The score is only kept in LastScore; the real call sends it to the tournament's server.
		LastScore = score;
	}

	public static void ReportControlledTournamentOverWithScore(uint score)
	{
		LastScore = score;
		EndTournament();
	}

	public static void ReportForfeitForCurrentTournament()
	{
		EndTournament();
	}

	static void EndTournament()
	{
		if (CurrentTournament == null) return;
		string uuid = CurrentTournament;
		CurrentTournament = null;
		if (DidReceiveTournamentResults != null)
			DidReceiveTournamentResults(new NPTournamentEndDataContainer { TournamentUUID = uuid });
		if (DidTournamentEnd != null)
			DidTournamentEnd();
	}

	/// <summary>The stand-in's own call: another player's message arrives.</summary>
	public static void DeliverFromOtherPlayer(string playerId, string playerName, byte[] data, bool reliable)
	{
		if (reliable)
		{
			if (DidReceiveTournamentCustomMessage != null)
				DidReceiveTournamentCustomMessage(new NPTournamentCustomMessageContainer { PlayerID = playerId, PlayerName = playerName, Message = data });
		}
		else if (DidReceiveUnreliableTournamentCustomMessage != null)
			DidReceiveUnreliableTournamentCustomMessage(new NPTournamentUnreliableCustomMessageContainer { PlayerID = playerId, PlayerName = playerName, Message = data });
	}

}
