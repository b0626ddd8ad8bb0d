/*
 * Connects the game to the Nextpeer multiplayer service. Static helpers initialize the SDK,
 * register one tournament per map, restrict which tournament can start and push serialized car
 * data to the other players. While enabled, the component turns Nextpeer events into scene loads,
 * ghost cars and static flags. A tournament start loads the matching map; each peer then sends a
 * reliable "ready" message with its car index, which spawns a ghost keyed by player ID, and later
 * unreliable "update" messages move that ghost. Other scripts poll static flags such as
 * startTheGame, returnToMenu and isDashboardActive instead of receiving callbacks.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using UnityEngine;
public class NextperManager : MonoBehaviour
{
	/// <summary>
	/// Filled by initTournaments. The index is the sceneID that selectTournament takes, and
	/// tournamentName doubles as the scene loaded on start, so it must be filled before a
	/// tournament starts or the foreach in DidTournamentStartWithDetails fails on null.
	/// </summary>
	public static NextperTournament[] tournamentsID;
	/// <summary>
	/// Set by LaunchDashboard and cleared one second after the dashboard disappears, through
	/// reactivateAds.
	/// </summary>
	public static bool isDashboardActive = false;
	private string auxAction;
	/// <summary>
	/// Scratch values filled from each "update" message, then handed to the sender's ghost.
	/// </summary>
	private Vector3 auxCarPos, auxCarRot,auxFrontRot, auxMiddleRot, auxBackRot;
	private bool auxHasMiddleWheel;
	/// <summary>
	/// Set when the player returns from the dashboard to the game; only Start clears it.
	/// </summary>
	public static bool returnToMenu;
	/// <summary>
	/// Becomes true when the start-game synchronized event fires or times out; cleared in Start and
	/// at tournament end.
	/// </summary>
	public static bool startTheGame = false;
	/// <summary>
	/// Compared with incoming event names in DidreceiveSynchronizedEvent; the timeout below is ten
	/// seconds.
	/// </summary>
	public static readonly string START_GAME_SYNC_EVENT_NAME = "com.example.cargame14Android.syncevent.startgame";
	public static readonly TimeSpan START_GAME_SYNC_EVENT_TIMEOUT = new TimeSpan(0, 0, 10);
	private float auxFrontPos,auxMiddlePos,auxBackPos;
	/// <summary>
	/// Seconds summed from Time.deltaTime in Update; passed to every ghost update, so all ghosts
	/// share one clock.
	/// </summary>
	public static float localTimer;
	/// <summary>
	/// A car index in a "ready" message is a position in this array, so the valid range is 0 to 9;
	/// each name is a prefab under Resources/Prefabs/Ghosts.
	/// </summary>
	private string[] ghostCarsNames = { "Ghost_Police", "Ghost_Military", "Ghost_SchoolBus", "Ghost_FireTruck",
		"Ghost_BigTruck", "Ghost_Hummer", "Ghost_Tractor", "Ghost_Buggy", "Ghost_Jeep","Ghost_OffRoadTruck" };
	/// <summary>
	/// One GhostCar per remote player, found by ghostID equal to the Nextpeer PlayerID; cleared at
	/// each tournament start.
	/// </summary>
	public List<GhostCar> ghosts = new List<GhostCar> ();
	private DataType vars = new DataType();
	/// <summary>
	/// The static flags outlive scene loads, so each new manager resets them here.
	/// </summary>
	void Start()
	{
		startTheGame = false;
		localTimer = 0;
		returnToMenu = false;
	}
	/// <summary>
	/// Every handler added here is removed in OnDisable; without that pairing, the static events
	/// would keep calling a disabled or destroyed manager.
	/// </summary>
	void OnEnable()
	{
		print ("NP_ OnEnable in scene: " + Application.loadedLevelName);
		Nextpeer.DidTournamentStartWithDetails += DidTournamentStartWithDetails;
		Nextpeer.DidReceiveTournamentCustomMessage += DidReceiveTournamentCustomMessage;
		Nextpeer.DidReceiveUnreliableTournamentCustomMessage += DidReceiveUnreliableTournamentCustomMessage;
		Nextpeer.DidReceiveTournamentResults += DidReceiveTournamentResults;
		Nextpeer.DidTournamentEnd += DidTournamentEnd;
		Nextpeer.DashboardDidReturnToGame += DashboardDidReturnToGame;
		Nextpeer.DashboardDidDisappear += DashboardDidDisappear;
		Nextpeer.DidReceiveSynchronizedEvent += DidreceiveSynchronizedEvent;
	}
	
	void OnDisable()
	{
		print ("NP_ OnDisable in scene: " + Application.loadedLevelName);
		Nextpeer.DidTournamentStartWithDetails -= DidTournamentStartWithDetails;
		Nextpeer.DidReceiveTournamentCustomMessage -= DidReceiveTournamentCustomMessage;
		Nextpeer.DidReceiveUnreliableTournamentCustomMessage -= DidReceiveUnreliableTournamentCustomMessage;
		Nextpeer.DidReceiveTournamentResults -= DidReceiveTournamentResults;
		Nextpeer.DidTournamentEnd -= DidTournamentEnd;
		Nextpeer.DashboardDidReturnToGame -= DashboardDidReturnToGame;
		Nextpeer.DashboardDidDisappear -= DashboardDidDisappear;
		Nextpeer.DidReceiveSynchronizedEvent -= DidreceiveSynchronizedEvent;
	}

	/// <summary>
	/// Seven entries, each built from a name and an ID; the name must equal a scene name, because
	/// DidTournamentStartWithDetails loads it.
	/// </summary>
	public static void initTournaments ()
	{
		tournamentsID = new NextperTournament[7];
			
		tournamentsID [0] = new NextperTournament ("Mountain", "YOUR_TOURNAMENT_ID_MOUNTAIN");
		tournamentsID [1] = new NextperTournament ("City", "YOUR_TOURNAMENT_ID_CITY");
		tournamentsID [2] = new NextperTournament ("Snow", "YOUR_TOURNAMENT_ID_SNOW");
		tournamentsID [3] = new NextperTournament ("Desert", "YOUR_TOURNAMENT_ID_DESERT");
		tournamentsID [4] = new NextperTournament ("Moon", "YOUR_TOURNAMENT_ID_MOON");
		tournamentsID [5] = new NextperTournament ("Forest", "YOUR_TOURNAMENT_ID_FOREST");
		tournamentsID [6] = new NextperTournament ("Mars", "YOUR_TOURNAMENT_ID_MARS");

		for (int i = 0; i < tournamentsID.Length; i++) {
			print ("NP_ T[" + i + "]= " + tournamentsID [i].tournamentName + " " + tournamentsID [i].tournamentID);
		}
	}

	/// <summary>
	/// Sets the ranking style, notification position and ranking alignment before Init, then turns
	/// the ranking display on.
	/// </summary>
	public static void initNextpeer (string gameID)
	{

		NPGameSettings settings = new NPGameSettings();
		
		settings.RankingDisplayStyle  = NPRankingDisplayStyle.RANKINGS_DISPLAY_STYLE_NOT_AUGMENTED;
		settings.NotificationPosition = NPNotificationPosition.NOTIFICATION_POSITION_TOP;
		settings.RankingDisplayAlignment = NPRankingDisplayAlignment.RANKINGS_DISPLAY_ALIGNMENT_CENTERED;
		Nextpeer.Init(gameID, settings);
		Nextpeer.EnableRankingDisplay (true);
		
	}

	/// <summary>
	/// Started by name from DashboardDidDisappear, so the string there must match this method name.
	/// </summary>
	IEnumerator reactivateAds ()
	{
		yield return new WaitForSeconds (1);
		isDashboardActive = false;
	}

	void DashboardDidDisappear ()
	{
		StartCoroutine ("reactivateAds");

	}
	void DashboardDidReturnToGame ()
	{
		returnToMenu = true;

	}

	/// <summary>
	/// Clears ghosts from the previous match, then stores the mode and player count in PlayerPrefs
	/// for the loaded scene. In "Meniu" it loads the scene of the tournament whose ID equals the
	/// UUID, and nothing loads if none matches. In any other scene it reloads the current scene.
	/// </summary>
	void DidTournamentStartWithDetails(NPTournamentStartDataContainer startInfo)

	{

		ghosts.Clear ();
		PlayerPrefs.SetString ("gameMode", "multi");
		PlayerPrefs.SetInt ("NrOfPlayers", (int)startInfo.TournamentNumberOfPlayers);
		print ("NP_ Nr of Players: " + (int)startInfo.TournamentNumberOfPlayers);


		if (Application.loadedLevelName == "Meniu") {
			print("NP_ Start Multiplayer game from DidTournamentStartWithdetails functions");
			foreach (NextperTournament nt in tournamentsID) {
				if (nt.tournamentID == startInfo.TournamentUUID) {
					Application.LoadLevel (nt.tournamentName);
				}
			}
		} else {
			Application.LoadLevel (Application.loadedLevelName);
				}
	}
	
	/// <summary>
	/// Reads the action string first; only "update" is handled. Fields are read in the exact order
	/// sendUnreliableData writes them: position, rotation, middle-wheel flag, three wheel floats,
	/// three wheel rotations. Changing the order on one side breaks the other.
	/// </summary>
	void DidReceiveUnreliableTournamentCustomMessage (NPTournamentUnreliableCustomMessageContainer Mess)
	{
		UnitySerializer deserializer = new UnitySerializer(Mess.Message);
		string auxAction = deserializer.DeserializeString();
		print ("NP_ Received Unreliable Message");
		switch (auxAction) {
			case "update" :
			auxCarPos = deserializer.DeserializeVector3 ();
			auxCarRot = deserializer.DeserializeVector3 ();
			auxHasMiddleWheel = deserializer.DeserializeBool();
			auxFrontPos = deserializer.DeserializeFloat();
			auxMiddlePos = deserializer.DeserializeFloat();
			auxBackPos = deserializer.DeserializeFloat();
			auxFrontRot = deserializer.DeserializeVector3();
			auxMiddleRot = deserializer.DeserializeVector3();
			auxBackRot = deserializer.DeserializeVector3();
			
			foreach(GhostCar ghost in ghosts)
			{
				// Only the sender's ghost moves; updates from a player whose "ready" never arrived
				// match no ghost and are dropped.
				if(ghost.ghostID == Mess.PlayerID)
					ghost.changeState(auxCarPos,auxCarRot,auxHasMiddleWheel, auxFrontPos,auxMiddlePos,auxBackPos, auxFrontRot,auxMiddleRot, auxBackRot, localTimer);
			}
				break;
			default:
				print ("NP_ ____Action: " + auxAction);		
				break;
		
		}
		
	}


	//deserialize info from other players, depending on the string (action)
	void DidReceiveTournamentCustomMessage (NPTournamentCustomMessageContainer Mess)
	{

		UnitySerializer deserializer = new UnitySerializer(Mess.Message);
		string auxAction = deserializer.DeserializeString();
		print ("NP_ DIDReceiveReliableData: " + auxAction);

		// The reliable format is an action string, plus an int only for "ready", as written by the
		// two sendReliableData overloads.
		switch (auxAction) {
			case "ready":
			
			// A sender already in ghosts is skipped, so a repeated "ready" neither spawns a second
			// ghost nor counts the player twice.
			bool isNew=true;
			foreach (GhostCar ghost in ghosts)
			{	
				if (ghost.ghostID == Mess.PlayerID)
					isNew = false;
			}
			if (isNew)
			{
				int carIndex = deserializer.DeserializeInt();
				// The index is checked before the player is counted, so instantiateGhost always
				// indexes inside ghostCarsNames; for example, 10 is rejected because there are ten
				// names.
				if (carIndex < 0 || carIndex >= ghostCarsNames.Length)
				{
					print ("NP_ Received Ready with unknown car index: " + carIndex);
					break;
				}
				print ("NP_ Connected Players: " + (CarScript.nrOfConnetedPlayers) + " / " + PlayerPrefs.GetInt ("NrOfPlayers"));	
				// Incremented after the log line, so the log shows the count before this player.
				CarScript.nrOfConnetedPlayers ++;
				print ("NP_ Received Ready - instantiate");
				instantiateGhost(carIndex, Mess.PlayerID);
			}
				break;
			case "crash":
			// Setting startTimer makes ShowMultiplayerMessages show this text for four seconds on
			// its next Update.
			ShowMultiplayerMessages.startTimer = true;
			ShowMultiplayerMessages.message = Mess.PlayerName + " has crashed!";
				break;
			default:
				print ("NP_ __Realiable : " + auxAction);
				break;
		}

	}
	//called when the tournament is ended
	void DidTournamentEnd ()
	{
		// Clears the start flag so the next match waits for a new synchronized event.
		startTheGame = false;
		Application.LoadLevel ("Meniu");
		
	}

	//called when the other players results have been received
	void DidReceiveTournamentResults (NPTournamentEndDataContainer endInfo)
	{
	}

	/// <summary>
	/// startTheGame becomes true either when the start-game event arrives or when any synchronized
	/// event fires by timeout; nothing here sets it back to false.
	/// </summary>
	void DidreceiveSynchronizedEvent (string eventName, NPSynchronizedEventFireReason fireReason)
	{ 
			if(START_GAME_SYNC_EVENT_NAME == eventName)
			{ 
				startTheGame = true;
			}
			if(fireReason == NPSynchronizedEventFireReason.NPSynchronizedEventFireReasonTimedOut)
				{
				startTheGame = true;
				}

	}
	//Send the score to nextpeer

	public static void reportScore(int score)
	{

		// Outside a tournament the score is dropped without error.
		if(Nextpeer.IsCurrentlyInTournament())
		{
			Nextpeer.ReportScoreForCurrentTournament((uint)score);
		}

	}

	public static void UserWishesToExit()
	{
		if(Nextpeer.IsCurrentlyInTournament())
		{
			// Forfeit is reported only while a tournament is running.
			Nextpeer.ReportForfeitForCurrentTournament();
		}
	}
	
	/// <summary>
	/// Loads the ghost prefab chosen by index, spawns it at (-50, 0, 0), and tags its GhostCar with
	/// the sender's ID so update messages can find it.
	/// </summary>
	void instantiateGhost(int index, string id)
	{
		GameObject carGhost = Resources.Load ("Prefabs/Ghosts/"+ghostCarsNames[index]) as GameObject;
		GameObject instanceGhost = (GameObject)Instantiate (carGhost, new Vector3(-50,0,0), Quaternion.identity);
		GhostCar script = instanceGhost.GetComponent<GhostCar>();
		script.ghostID = id;
		ghosts.Add (script);
		Debug.Log("NP_ ### ghostCar: "+instanceGhost.transform.name + " ID: " + id);
		
	}

	public static void LaunchDashboard()
	{
		// The flag is set before launching, so scripts that poll it see the dashboard as active at
		// once.
		isDashboardActive = true;
		Nextpeer.LaunchDashboard ();
		
	}
	public static void playerDied(int score)
	{
		// Clears the pause and end-game flags of HUD_car and DataStatic before reporting the final
		// score to Nextpeer.
		HUD_car.pause_game = false;
		DataStatic.end_game = false;
		HUD_car.end_game = false;
		Nextpeer.ReportControlledTournamentOverWithScore((uint)score);
	}
	//Select the tournament that we want to play
	public static void selectTournament(int sceneID)
	{
		// sceneID must be 0 to 6, and initTournaments must have run. Clearing the whitelist before
		// adding one ID leaves only the chosen map able to start.
		Debug.Log("NP_ start tournament " + tournamentsID[sceneID].tournamentID);
		Nextpeer.ClearTournamentWhitelist();
		Nextpeer.AddWhitelistTournament(tournamentsID[sceneID].tournamentID);
		
	}
	//used when we want to sent with low priority some info to other players (we loose sometimes the packet(s)) - used for frequently sends
	public static void sendUnreliableData (DataType dataToSend)
	{
		UnitySerializer serializer = new UnitySerializer();
		print ("NPP_ sent unreliable: "+Time.deltaTime);


		// This order must match the reads in DidReceiveUnreliableTournamentCustomMessage.
		serializer.Serialize(dataToSend.action);
		serializer.Serialize(dataToSend.carPosition);
		serializer.Serialize(dataToSend.carRotation);
		serializer.Serialize(dataToSend.middleWheel);
		serializer.Serialize(dataToSend.frontWheelPosition);
		serializer.Serialize(dataToSend.middleWheelPosition);
		serializer.Serialize(dataToSend.backWheelPosition);
		serializer.Serialize(dataToSend.frontWheelRotation);
		serializer.Serialize(dataToSend.middleWheelRotation);
		serializer.Serialize(dataToSend.backWheelRotation);

		byte[] data = serializer.ByteArray;
		Nextpeer.UnreliablePushDataToOtherPlayers(data);
	}
	//send reliable data - this should be used when we need to transmit some information that is not frequently send
	public static void sendReliableData (string auxString, int carIndex)
	{
		Debug.Log("NP_ sendReliableData: "+auxString + " carIndex: " + carIndex);
		UnitySerializer serializer = new UnitySerializer();
		// String then int, matching the "ready" handler, which reads the action and then
		// DeserializeInt.
		serializer.Serialize(auxString);
		serializer.Serialize(carIndex);
		

		byte[] data = serializer.ByteArray;
		Nextpeer.PushDataToOtherPlayers(data);
		print ("NP_ am trimis: " + data.Length);
	}

	/// <summary>
	/// Sends only an action string, which fits actions such as "crash" that carry no further data.
	/// </summary>
	public static void sendReliableData(string message)
	{
		UnitySerializer serializer = new UnitySerializer();
		serializer.Serialize(message);
		byte[] data = serializer.ByteArray;
		Nextpeer.PushDataToOtherPlayers(data);

	}
	void Update ()
	{
		// Drives the shared clock that ghost updates receive.
		localTimer += Time.deltaTime;
	}
}
/// <summary>
/// Pairs a map name, also used as a scene name, with its Nextpeer tournament ID.
/// </summary>
public class NextperTournament
{
	public string tournamentID,tournamentName;
	
	public NextperTournament ()
	{
		
	}
	/// <summary>
	/// Arguments come name first, then ID, while the fields are declared ID first.
	/// </summary>
	public NextperTournament (string name, string id)
	{
		this.tournamentID = id;
		this.tournamentName = name;
	}
}
