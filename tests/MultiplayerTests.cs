/*
 * Plays multiplayer sessions through the Play helpers: tests press the multiplayer buttons, decode
 * what the game sent with UnitySerializer, and inject other players' messages that Message writes
 * in the same layout, with the action name first and then each value. Ghosts gathers every scene
 * object carrying a GhostCar, so the assertions can count the ghosts that a ready spawned and read
 * where a pose put them.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MultiplayerTests
{
	/// <summary>Another player's message, as its game serializes it.</summary>
	static byte[] Message(string action, params object[] values)
	{
		UnitySerializer s = new UnitySerializer();
		s.Serialize(action);
		// Each value is written by its runtime type. Anything that is not an int, bool or float is
		// unboxed as a Vector3, which throws InvalidCastException for any other type.
		foreach (object v in values)
			if (v is int) s.Serialize((int)v);
			else if (v is bool) s.Serialize((bool)v);
			else if (v is float) s.Serialize((float)v);
			else s.Serialize((Vector3)v);
		return s.ByteArray;
	}

	static byte[] Pose(Vector3 position, bool middleWheel = false)
	{
		// Fields follow the update layout: position, rotation, the middle-wheel flag, three floats
		// and three zero vectors. The asserts read the floats back as wheel heights: 0.2 on
		// BackRightWheel, and 0.3 on MidleRightWheel when the flag is set.
		return Message("update", position, new Vector3(0, 90, 0), middleWheel, 0.1f, 0.3f, 0.2f, Vector3.zero, Vector3.zero, Vector3.zero);
	}

	static GhostCar[] Ghosts()
	{
		return Host.SceneObjects().Select(o => o.GetComponent<GhostCar>()).Where(g => g != null).ToArray();
	}

	[Fact]
	public void ATournamentRacesWithTheOtherPlayersGhostAndTheFinishReturnsToTheMenu()
	{
		Play.Start();
		Play.Press("Grafica/MultiplayerButtons/multiplayer_main");
		Host.Frame();
		Assert.Equal("Mountain", Application.loadedLevelName);
		Assert.Equal("multi", PlayerPrefs.GetString("gameMode"));
		// Joining sends exactly one reliable message, ready with car index 0. Poses later go out
		// on the unreliable list.
		UnitySerializer ready = new UnitySerializer(Assert.Single(Nextpeer.SentReliable));
		Assert.Equal("ready", ready.DeserializeString());
		Assert.Equal(0, ready.DeserializeInt());
		Assert.True(NextperManager.startTheGame);

		Host.SetKey("up", true);
		Host.Frames(180);
		Assert.InRange(Nextpeer.SentUnreliable.Count, 33, 40);
		Assert.Equal("update", new UnitySerializer(Nextpeer.SentUnreliable.Last()).DeserializeString());
		// The reported score must be at least 1 and no more than the car's x, truncated to a whole
		// number.
		Assert.InRange(Nextpeer.LastScore.Value, 1u, (uint)Play.Car().transform.position.x);

		Nextpeer.DeliverFromOtherPlayer("p2", "Ann", Message("ready", 3), true);
		GhostCar ghost = Assert.Single(Ghosts());
		Assert.Equal("Ghost_FireTruck(Clone)", ghost.name);
		Assert.Equal("p2", ghost.ghostID);
		Nextpeer.DeliverFromOtherPlayer("p2", "Ann", Pose(new Vector3(30, 2, 0)), false);
		Assert.Equal(new Vector3(30, 2, 0), ghost.transform.position);
		Assert.Equal(0.2f, ghost.transform.FindChild("BackRightWheel").localPosition.y);

		Nextpeer.DeliverFromOtherPlayer("p2", "Ann", Message("crash"), true);
		Host.Frames(2);
		Assert.True(Play.Shows("Ann has crashed!"));

		// Drives on to the finish at x 1900.
		for (int i = 0; i < 9000 && Application.loadedLevelName == "Mountain"; i++)
			Host.Frame();
		Assert.Equal("Meniu", Application.loadedLevelName);
		Assert.True(HUD_car.complete);
		Assert.Equal(0u, Nextpeer.LastScore);
		Assert.False(Nextpeer.IsCurrentlyInTournament());
	}

	[Fact]
	public void UnknownCarsAndSecondReadiesMakeNoGhostAndAPoseMovesOnlyItsPlayersGhost()
	{
		Play.Start();
		Play.Press("Grafica/MultiplayerButtons/multiplayer_main");
		Host.Frame();
		Nextpeer.DeliverFromOtherPlayer("p3", "Bob", Message("ready", 10), true);
		// Index 10 is unknown and gets logged. The second ready, with -1, also yields no ghost.
		Nextpeer.DeliverFromOtherPlayer("p3", "Bob", Message("ready", -1), true);
		Assert.Empty(Ghosts());
		Assert.True(Play.Logged("unknown car index: 10"));

		Nextpeer.DeliverFromOtherPlayer("p2", "Ann", Message("ready", 1), true);
		// A second ready from a player who already has a ghost leaves that ghost in place. The
		// single ghost keeps the car of index 1.
		Nextpeer.DeliverFromOtherPlayer("p2", "Ann", Message("ready", 4), true);
		GhostCar ghost = Assert.Single(Ghosts());
		Assert.Equal("Ghost_Military(Clone)", ghost.name);
		Assert.Equal(2, CarScript.nrOfConnetedPlayers);

		Nextpeer.DeliverFromOtherPlayer("p3", "Bob", Pose(new Vector3(30, 2, 0), true), false);
		// Bob has no ghost, so his pose moves nothing, and Ann's ghost stays at its spawn
		// position.
		Assert.Equal(new Vector3(-50, 0, 0), ghost.transform.position);
		Nextpeer.DeliverFromOtherPlayer("p2", "Ann", Pose(new Vector3(30, 2, 0), true), false);
		Assert.Equal(new Vector3(30, 2, 0), ghost.transform.position);
		Assert.Equal(0.3f, ghost.transform.FindChild("MidleRightWheel").localPosition.y);
	}

	[Fact]
	public void TheGameModeScreenStartsATournamentOfTheChosenWorld()
	{
		Play.Start();
		((Scene)Staticinfo.scenes[1]).locked = false;
		Play.Press(Play.MainPlay);
		Play.Press(Play.Next);
		Play.Hold("right", 1);
		Play.Press(Play.Next);
		Play.Press(Play.Next);
		Play.Press("Grafica/MultiplayerButtons/multiplayer");
		Play.Press("Grafica/Meniu/Select/Play");
		Assert.Equal("City", Application.loadedLevelName);
		Assert.Equal("YOUR_TOURNAMENT_ID_CITY", Nextpeer.CurrentTournament);
		Assert.Equal("multi", PlayerPrefs.GetString("gameMode"));
	}
}
