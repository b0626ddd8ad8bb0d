/*
 * Runs single-player races end to end. Race starts the app through Play.Start and caches the
 * tagged car and its CarScript in static fields. Tests then teleport the car with MoveCar, run
 * Host frames, and check physics values, HUD labels, drawn textures, logged sounds and ads, and
 * saved PlayerPrefs. Any scene reload replaces the car, so after a restart or a return to the menu
 * the cached car must be fetched again before MoveCar, Crash or GameOver touch it. Crate adds a
 * free body with two colliders, so triggers can be checked against objects that are not cars.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class RaceTests
{
	/// <summary>
	/// Only Race sets both fields. Tests that reload the scene reassign car from Play.Car
	/// themselves, because the old object is destroyed.
	/// </summary>
	static GameObject car;
	static CarScript script;

	static void Race(string world = "Mountain")
	{
		Play.Start(world);
		car = Play.Car();
		script = car.GetComponent<CarScript>();
	}

	static void MoveCar(float x, float y)
	{
		car.transform.position = new Vector3(x, y, 0);
		// Zeroing the velocity stops earlier momentum from carrying the car away from the spot it
		// was just placed at.
		car.rigidbody.velocity = Vector3.zero;
	}

	/// <summary>A loose box with a body, not part of a car: a collider on the root and one on a child named Side.</summary>
	static void Crate(Vector3 at, string tag)
	{
		GameObject crate = new GameObject("Crate");
		crate.tag = tag;
		crate.AddComponent<Rigidbody>();
		crate.AddComponent<Collider>();
		// The second collider sits on an untagged child without its own Rigidbody, so a trigger
		// may be hit by an object whose own tag and body differ from the root's.
		GameObject side = new GameObject("Side");
		side.transform.parent = crate.transform;
		side.AddComponent<Collider>();
		crate.transform.position = at;
	}

	static Drawn Label(string start)
	{
		// The match is by prefix, so a label with trailing text still matches. A missing label
		// gives null, which the NotNull asserts catch.
		return Host.Drawn.FirstOrDefault(d => d.Kind == "Label" && d.Text.StartsWith(start));
	}

	[Fact]
	public void TheSelectedCarSpawnsAtTheStartOrAtAChosenCheckpoint()
	{
		Race();
		Assert.Equal("PoliceCAR", car.name);
		Assert.Equal(0f, HUD_car.initialPosition.x);

		// Once a checkpoint is stored for the world, reloading the scene opens a chooser, Start or
		// Checkpoint 300 m, instead of spawning a car at once.
		Staticinfo.setCheckpoint("Mountain", 300, 4);
		Meniu_all.carSelected = 8;
		Host.LoadScene("Mountain");
		Host.Frames(2);
		Assert.Null(Play.Car());
		Assert.True(Play.Shows("Start"));
		Play.Click(Host.Drawn.Single(d => d.Text == "Checkpoint 300 m").Rect);
		// The chosen option spawns car 8 at x 300, and the chooser is no longer drawn.
		Assert.Equal("JeepCAR", Play.Car().name);
		Assert.Equal(new Vector3(300, 10, 0), HUD_car.initialPosition);
		Assert.True(HUD_car.checkpoint_inst || HUD_car.checkpoint_val == -1f);
		Assert.False(Play.Shows("Start"));
	}

	[Fact]
	public void TheTrackChainsStartPiecesAndEndAtEachPointA()
	{
		Race();
		GameObject[] pieces = Host.SceneObjects().Where(o => o.tag == "Teren").ToArray();
		// The pieces must be listed in creation order for the index checks. There are 51 pieces
		// from START to END, and each piece sits exactly at the previous piece's Point_A.
		Assert.Equal(51, pieces.Length);
		Assert.Equal("Piesa_START(Clone)", pieces[0].name);
		Assert.Equal("Piesa_END(Clone)", pieces[50].name);
		Assert.Equal(2, pieces.Count(p => p.name == "Piesa_1(Clone)"));
		Assert.DoesNotContain(pieces, p => p.name == "Piesa_2(Clone)" || p.name == "Piesa_6(Clone)");
		for (int i = 1; i < pieces.Length; i++)
			Assert.Equal(pieces[i - 1].transform.FindChild("Point_A").position, pieces[i].transform.position);
	}

	[Fact]
	public void ThrottleDrivesTheCarAndTheCameraAndWheelsFollow()
	{
		Race();
		Host.Frames(30);
		float x0 = car.transform.position.x;
		Transform cam = car.transform.FindChild("Camera");
		float offset = cam.position.x - x0;
		Play.Hold("up", 10);
		// Throttle ramps up instead of jumping: after 10 frames of up it lies between 0.3 and 0.7,
		// and after 130 frames it is above 0.94.
		Assert.InRange(script.virtualaxis, 0.3f, 0.7f);
		Assert.True(script.BackLeftWheel.motorTorque > 0 && script.FrontLeftWheel.motorTorque > 0);
		Play.Hold("up", 120);
		Assert.True(script.virtualaxis > 0.94f);
		Assert.True(car.transform.position.x > x0 + 5);
		Assert.True(HUD_car.audios.GetEnginePitch() > 1.5f);
		// The camera keeps its horizontal offset from the car to one decimal place.
		Assert.Equal(offset, cam.position.x - car.transform.position.x, 1);
		Transform wheel = car.transform.FindChild("FrontLeftWheel");
		Vector3 axle = car.transform.FindChild("FrontLeftWheelCollider").position;
		Assert.InRange(wheel.position.x - axle.x, -0.2f, 0.2f);
		Assert.InRange(axle.y - wheel.position.y, 0.1f, 0.5f);

		car.rigidbody.velocity = new Vector3(20, 0, 0);
		Play.Hold("up", 30);
		// Held throttle pulls a 20 m/s car down to between 14 and 15.3, so speed above that band
		// is cut back.
		Assert.InRange(car.rigidbody.velocity.x, 14f, 15.3f);
		car.rigidbody.velocity = new Vector3(8, 0, 0);
		Play.Hold("down", 2);
		Assert.True(script.BackLeftWheel.brakeTorque > 0);
		Assert.Equal(0, script.BackLeftWheel.motorTorque);
		Assert.True(Play.Logged("sound: Sounds/Brake"));

		// A stationary touch at x 800, y 200, held for three frames, sets move to 1. The touches
		// are cleared afterwards so later frames see none.
		Host.SetTouches(new Touch { position = new Vector2(800, 200), phase = TouchPhase.Stationary });
		Host.Frames(3);
		Host.SetTouches();
		Assert.Equal(1, script.move);
	}

	[Fact]
	public void GearsFollowTheEngineRpmBands()
	{
		Race();
		MethodInfo shift = typeof(CarScript).GetMethod("ShiftGearz", BindingFlags.Instance | BindingFlags.NonPublic);
		// Each band boundary is exclusive. 601 gives gear 3 but 600 gives 2, 501 gives 2 but 500
		// gives 1, and 401 gives 1 but 400 gives 0. The pairs are float arrays, so the gear is
		// cast back to int.
		foreach (var band in new[] { new[] { 601f, 3 }, new[] { 600f, 2 }, new[] { 501f, 2 }, new[] { 500f, 1 }, new[] { 401f, 1 }, new[] { 400f, 0 } })
		{
			script.EngineRPM = band[0];
			shift.Invoke(script, null);
			Assert.Equal((int)band[1], script.CurrentGear);
		}
	}

	[Fact]
	public void InTheAirThrottleTiltsTheCarUpAndLandingCreaks()
	{
		Race();
		Host.Frames(10);
		// Placing the car at height 30 lifts it off the track, and 30 frames of falling give a
		// reference vertical speed.
		MoveCar(40, 30);
		Host.Frames(30);
		Assert.True(DataStatic.isonair);
		float falling = car.rigidbody.velocity.y;
		MoveCar(40, 30);
		Play.Hold("up", 30);
		Assert.True(car.rigidbody.velocity.y > falling + 1);
		// The log is cleared here, so the creak found later must come from the landing and not
		// from earlier contact.
		Host.Log.Clear();
		Host.Frames(240);
		Assert.False(DataStatic.isonair);
		Assert.True(Play.Logged("sound: Sounds/Creak"));
	}

	[Fact]
	public void UpgradeLevelsSetTheCarsMultipliersAndTyreSlip()
	{
		Play.Start();
		Car police = (Car)Staticinfo.cars[0];
		foreach (Upgrade u in police.upgrades)
			u.level = 15;
		Host.LoadScene("Mountain");
		Host.Frames(40);
		script = Play.Car().GetComponent<CarScript>();
		// The back wheel slip follows 2 − level/7, which at level 15 gives about −0.143.
		Assert.Equal(2 - 15f / 7, script.BackLeftWheel.forwardFriction.extremumSlip, 3);
		Play.Hold("up", 60);
		// Motor torque is EngineTorque divided by twice the current gear ratio, scaled by the
		// throttle axis, compared to the nearest whole number.
		float expected = script.EngineTorque / (script.GearRatio[script.CurrentGear] * 2) * script.virtualaxis;
		Assert.Equal(expected, script.BackLeftWheel.motorTorque, 0);

		Race();
		// After a fresh start the front right wheel's slip is 10 − 1 − 1/7, about 8.857.
		Assert.Equal(10 - 1 - 1f / 7, script.FrontRightWheel.forwardFriction.extremumSlip, 3);
	}

	[Fact]
	public void FuelBurnsRefillsAtAPickupAndAnEmptyTankEndsTheGame()
	{
		Race();
		Host.Frames(60);
		Assert.InRange(CarScript.fuel, 97, 99);
		Assert.True(Play.Shows("Grafica/Hud/Fuel/green_bar"));
		// At near-full fuel no pickup is spawned yet.
		Assert.DoesNotContain(Host.SceneObjects(), o => o.name == "Fuel(Clone)");

		Race();
		CarScript.fuel = 40;
		Host.Frames(20);
		Assert.True(Play.Shows("Grafica/Hud/Fuel/orange_bar"));
		// At 40 fuel the bar turns orange and exactly one pickup appears. SingleOrDefault would
		// throw if there were two.
		GameObject pickup = Host.SceneObjects().SingleOrDefault(o => o.name == "Fuel(Clone)");
		Assert.NotNull(pickup);
		CarScript.fuel = 20;
		Host.Frame();
		Assert.True(Play.Shows("Grafica/Hud/Fuel/red_bar"));
		MoveCar(pickup.transform.position.x, pickup.transform.position.y);
		Host.Frames(2);
		Assert.Equal(100, CarScript.fuel, 0);
		// Unity's overloaded comparison makes a destroyed object equal null, which shows the
		// pickup was removed when touched.
		Assert.True(pickup == null);
		Assert.True(Play.Logged("sound: Sounds/Hit Fuel"));

		// Half a unit of fuel runs out within 40 frames, which ends the game and shows the
		// game-over screen.
		CarScript.fuel = 0.5f;
		Host.Frames(40);
		Assert.True(HUD_car.end_game);
		Assert.True(Play.Shows("Grafica/Hud/game_over/game_over_simplu"));
		Assert.True(Play.Logged("sound: Sounds/Game Over"));
	}

	[Fact]
	public void CoinsArePlacedAheadUpToTheLevelsWorthAndCollected()
	{
		Race();
		Host.Frames(120);
		Coins[] coins = Host.SceneObjects().Select(o => o.GetComponent<Coins>()).Where(c => c != null).ToArray();
		int worth = coins.Sum(c => c.valoare);
		// Placed coins are worth from coinsPerLevel up to 199 more. The first coin is at x 30 and
		// each next one is 10 further.
		Assert.InRange(worth, (int)CarScript.coinsPerLevel, (int)CarScript.coinsPerLevel + 199);
		Assert.Equal(30f, coins[0].transform.position.x);
		// The Select index i pairs coin i+1 with coin i, so each difference is the gap between
		// neighbours.
		Assert.All(coins.Skip(1).Select((c, i) => c.transform.position.x - coins[i].transform.position.x), d => Assert.Equal(10f, d, 2));

		Coins first = coins[0];
		int value = first.valoare;
		// Placing the car 2.5 left of the coin and 1 below it makes contact within two frames.
		MoveCar(first.transform.position.x - 2.5f, first.transform.position.y - 1);
		Host.Frames(2);
		Assert.Equal(value, Meniu_all.coins);
		Assert.True(first == null);
		Assert.True(Play.Logged("sound: Sounds/Hit Coin"));
	}

	[Fact]
	public void TheHudShowsDistanceAndLevelsPayBonusesAndTheBestIsSaved()
	{
		Race();
		AudioSource[] sfx = GameObject.Find("SFX").GetComponents<AudioSource>();
		Assert.False(sfx[0].loop);
		Assert.True(sfx[1].loop);
		Host.Frames(10);
		// The label reads distance, current level target and best. Passing 150 m pays 100 coins,
		// sets level 2 and moves the target to 300.
		Assert.NotNull(Label("0 m/150m (Best: 0)"));
		float start = car.GetComponent<HUD_car>().Pozitie_start;
		MoveCar(start + 160, 3);
		Host.Frames(3);
		Assert.Equal(100, Meniu_all.coins);
		Assert.NotNull(Label("160 m/300m (Best: 160)"));
		Assert.NotNull(Label("  Level 1\nCompleted!"));
		Assert.Equal(2, CarScript.level);

		MoveCar(start + 1000, 3);
		Host.Frames(3);
		// At 1000 m the total is 250, and at 1700 m it is 500. Each level passed adds its bonus
		// once.
		Assert.Equal(250, Meniu_all.coins);
		Assert.NotNull(Label("1000 m/1100m"));
		MoveCar(start + 1700, 3);
		Host.Frames(3);
		Assert.Equal(500, Meniu_all.coins);
		Assert.False(Play.Logged("Shouldn't get in here"));
		Play.Press("Grafica/Hud/Icons/pause_icon");
		// Pausing saves the best distance under a key made of world, max and car name.
		Assert.Equal(1700, PlayerPrefs.GetInt("MountainmaxPoliceCAR"));

		// Past the saved best's level no bonus is paid again; the plain level label shows.
		Play.Press("Grafica/Hud/pause/restart");
		Host.Frames(10);
		// The restart replaced the car, so the cached one is fetched again before moving it.
		car = Play.Car();
		MoveCar(car.GetComponent<HUD_car>().Pozitie_start + 160, 3);
		Host.Frames(3);
		Assert.Equal(500, Meniu_all.coins);
		Assert.NotNull(Label("Level 2"));
		Assert.NotNull(Label("160 m/1900m (Best: 1700)"));
	}

	[Fact]
	public void PauseStopsTimeAndItsButtonsResumeRestartOrLeave()
	{
		Race();
		Host.Log.Clear();
		Play.Press("Grafica/Hud/Icons/pause_icon");
		// Pausing stops time completely and logs an interstitial ad. Resume sets the scale back to
		// 1.
		Assert.Equal(0, Time.timeScale);
		Assert.True(Play.Shows("Grafica/Hud/pause/pause_simplu"));
		Assert.True(Play.Logged("ad: interstitial"));
		Play.Press("Grafica/Hud/pause/resume");
		Assert.Equal(1, Time.timeScale);

		Play.Press("Grafica/Hud/Icons/pause_icon");
		Play.Press("Grafica/Hud/pause/restart");
		Assert.Equal("Mountain", Application.loadedLevelName);
		// Restart reloads the same world with a new car object.
		Assert.NotEqual(car, Play.Car());
		Host.Frames(2);

		Play.Press("Grafica/Hud/Icons/pause_icon");
		Play.Press("Grafica/Hud/pause/get_all_cars");
		Assert.Equal("Meniu", Application.loadedLevelName);
		Assert.Equal(1, Meniu_all.meniulevel);
		// Leaving through get_all_cars opens menu page 1 with vehicle position 10.
		Assert.Equal(10, Meniu_all.PosVeh);
	}

	static void Crash()
	{
		// Dropping the car to height −3 makes it hit the track in a way that counts as a crash.
		MoveCar(car.transform.position.x, -3);
		Host.Frames(3);
	}

	/// <summary>A crash, then the 4 s until the game-over screen.</summary>
	static void GameOver()
	{
		Crash();
		Host.Frames(250);
	}

	[Fact]
	public void AHeadHitCrashesAndTheGameOverScreenFollows()
	{
		Race();
		Host.Log.Clear();
		Crash();
		Assert.True(Play.Logged("sound: Sounds/Crash"));
		// The crash alone does not end the game; the screen appears only after the delay that
		// follows.
		Assert.False(HUD_car.end_game);
		Host.Frames(250);
		Assert.True(HUD_car.end_game);
		Assert.True(Play.Shows("Grafica/Hud/game_over/game_over_simplu"));
		Assert.True(Play.Logged("ad: interstitial"));
		// Yes reloads the world and clears end_game, so a second crash can reach the game-over
		// screen again.
		Play.Press("Grafica/Hud/game_over/yes_normal");
		Assert.Equal("Mountain", Application.loadedLevelName);
		Assert.False(HUD_car.end_game);

		car = Play.Car();
		GameOver();
		Play.Press("Grafica/Hud/game_over/make_your_car_better");
		Assert.Equal("Meniu", Application.loadedLevelName);
		Assert.Equal(1, Meniu_all.meniulevel);
	}

	[Fact]
	public void ACheckpointIsCreatedOnlyWhenPaidAndIsOfferedOnTheReload()
	{
		Race();
		Host.Frames(30);
		GameOver();
		Play.Press("Grafica/Hud/game_over/create_checkpoint");
		Host.Frames(2);
		// With no purchase, the press only logs a failure, and no prefs entry exists, so the
		// default xx comes back.
		Assert.True(Play.Logged("FAILED TO PURCHASE"));
		Assert.Equal("xx", PlayerPrefs.GetString("prefs", "xx"));

		GoogleIAB.MarkPaid("hill_racing_free_checkpoint");
		Play.Press("Grafica/Hud/game_over/create_checkpoint");
		// Once paid, the checkpoint is saved under the world name and a confirmation is shown. Ok
		// reloads the world into the chooser with no car.
		Assert.StartsWith("Mountain@", PlayerPrefs.GetString("prefs"));
		Assert.True(Play.Shows("Grafica/Ingame/Checkpoint_meniu/Confirm"));
		Play.Press("Grafica/Ingame/Checkpoint_meniu/Ok");
		Assert.Null(Play.Car());
		// The game over left the time scale at 0: the answer still spawns the car at once.
		Assert.Equal(0, Time.timeScale);
		Play.Click(Host.Drawn.Single(d => d.Text.StartsWith("Checkpoint ")).Rect);
		Assert.NotNull(Play.Car());
		// The spawn x equals the checkpointx value saved for the chosen checkpoint.
		Assert.Equal(PlayerPrefs.GetFloat("checkpointx"), HUD_car.initialPosition.x);
	}

	[Fact]
	public void TheThirdCrashAsksForARating()
	{
		Race();
		// Two crashes are already counted, so this game over is the third and shows the rating
		// prompt.
		Staticinfo.nrKills = 2;
		GameOver();
		Assert.True(Play.Shows("Grafica/Hud/game_over/having fun"));
		Play.Press("Grafica/Hud/game_over/rate");
		// Rating stores rated as 1, opens the store page and hides the prompt.
		Assert.Equal(1, PlayerPrefs.GetInt("rated"));
		Assert.True(Play.Logged("url: market://details?id=com.example.cargame14"));
		Assert.False(Play.Shows("Grafica/Hud/game_over/having fun"));

		PlayerPrefs.SetInt("rated", 0);
		Play.Press("Grafica/Hud/game_over/yes_normal");
		car = Play.Car();
		GameOver();
		Play.Press("Grafica/Hud/game_over/no_rate");
		// Declining resets the crash count to 0.
		Assert.Equal(0, Staticinfo.nrKills);
	}

	[Fact]
	public void TheFinishShowsTheCompleteScreenAndOffersTheNextWorld()
	{
		Race();
		Meniu_all.coins = 40000;
		// The finish lies just past x 1899, so three frames reach it.
		MoveCar(1899, 3);
		Host.Frames(3);
		Assert.True(HUD_car.complete);
		Assert.True(Play.Shows("Grafica/Hud/lvl_comp/congrats_simplu"));
		Assert.True(Play.Logged("sound: Sounds/Win"));
		Play.Press("Grafica/Hud/lvl_comp/next_lvl_but");
		Assert.True(Play.Shows("Unlock cost: 30,000 Coins"));
		Play.Press("Grafica/Meniu/Unlock/get_it");
		Assert.Equal("City", Application.loadedLevelName);
		// Unlocking costs 30,000 of the 40,000 coins, leaves 10,000, opens City and unlocks its
		// world entry.
		Assert.Equal(10000, Meniu_all.coins);
		Assert.False(((Scene)Staticinfo.scenes[1]).locked);

		car = Play.Car();
		MoveCar(1899, 3);
		Host.Frames(3);
		Play.Press("Grafica/Hud/lvl_comp/get_all_worlds");
		Assert.Equal("Meniu", Application.loadedLevelName);
		// get_all_worlds goes to menu page 2.
		Assert.Equal(2, Meniu_all.meniulevel);

		// A root object tagged Car finishes too.
		Race();
		// The crate's root carries the Car tag and its child does not. Finishing with no logged
		// exception shows the child collider is handled.
		Crate(new Vector3(1900, car.transform.position.y, 0), "Car");
		Host.Frames(2);
		Assert.True(HUD_car.complete);
		Assert.False(Play.Logged("exception"));
	}

	[Fact]
	public void EndGameUnlocksTheNextLevelOrAfterTheTenthTheNextWorld()
	{
		Race();
		Object.Instantiate(Resources.Load("Prefabs/Finish"), car.transform.position, Quaternion.identity);
		Host.Frames(2);
		// A Finish placed on the car ends the game at once and unlocks level 1 of world 0.
		Assert.True(DataStatic.end_game);
		Assert.False(((Level)((Scene)Staticinfo.scenes[0]).levels[1]).locked);
		Assert.True(Play.Logged("WIN"));

		// Something that is not a car unlocks nothing.
		Race();
		// Forty units above the car, only the untagged crate reaches this Finish, so level 1 stays
		// locked.
		Crate(car.transform.position + new Vector3(0, 40, 0), "Untagged");
		Object.Instantiate(Resources.Load("Prefabs/Finish"), car.transform.position + new Vector3(0, 40, 0), Quaternion.identity);
		Host.Frames(2);
		Assert.True(((Level)((Scene)Staticinfo.scenes[0]).levels[1]).locked);
		Assert.False(Play.Logged("exception"));

		Race();
		// levelSelected 9 is the tenth level counted from zero. Finishing it unlocks the next
		// world instead of a level and saves it in preferences.
		Meniu_all.levelSelected = 9;
		Object.Instantiate(Resources.Load("Prefabs/Finish"), car.transform.position, Quaternion.identity);
		Host.Frames(2);
		Assert.False(((Scene)Staticinfo.scenes[1]).locked);
		Assert.Contains("1$False$0&False", PlayerPrefs.GetString("preferences"));
	}

	[Fact]
	public void CheckpointsAreStoredPerWorldAndReadBackOnTheNextMenuLoad()
	{
		Play.Start();
		Staticinfo.setCheckpoint("Mountain", 100, 2);
		Staticinfo.setCheckpoint("Mountain", 200.5f, 4);
		Staticinfo.setCheckpoint("Mountain", 100.9f, 9);
		Staticinfo.setCheckpoint("City", 50, 1);
		Staticinfo.setCheckpoint("City", 100.4f, 1);
		string saved = PlayerPrefs.GetString("prefs");
		// A checkpoint at 100.9 after one at 100 adds no entry of its own. The asserts want the
		// entries 100_3 and 200.5_4 under Mountain, and 50_2 and 100.4_1 under City.
		Assert.Contains("Mountain@100_3#200.5_4", saved);
		Assert.Contains("City@50_2#100.4_1", saved);
		// A single dollar sign between the two worlds' entries means worlds are separated by it
		// and never end with it.
		Assert.Equal(1, saved.Count(c => c == '$'));
		Host.LoadScene("Meniu");
		Host.Frames(1);
		// Reloading the menu parses the string back. Mountain's second entry is (200.5, 4), City
		// has two entries, and an unsaved world gives null.
		Assert.Equal(new Vector2(200.5f, 4), (Vector2)Staticinfo.getCheckpoints("Mountain")[1]);
		Assert.Equal(2, Staticinfo.getCheckpoints("City").Count);
		Assert.Null(Staticinfo.getCheckpoints("Snow"));
	}

	[Fact]
	public void LightsFollowTheSettingAndTheButtonTogglesTheLamp()
	{
		Race();
		// With dynamic light off, no directional light exists, ambient red is 200/255, and the
		// lamp starts off until the button toggles it.
		Assert.False(GameObject.Find("Directional light") != null);
		Assert.Equal(200f / 255, RenderSettings.ambientLight.r, 3);
		Light lamp = GameObject.Find("Lamp").GetComponent<ActivateLight>().myLight;
		Assert.False(lamp.enabled);
		Play.Click(Host.Drawn.Single(d => d.Text == "Change light Status!").Rect);
		Assert.True(lamp.enabled);

		PlayerPrefs.SetInt("useDynamicLight", 1);
		Host.LoadScene("Mountain");
		Host.Frames(2);
		Assert.NotNull(GameObject.Find("Directional light"));
		// With useDynamicLight set to 1, the reload adds the directional light and lowers ambient
		// red to 80/255.
		Assert.Equal(80f / 255, RenderSettings.ambientLight.r, 3);
	}

	[Fact]
	public void VolumesLoadWithDefaultsAndSetTheListener()
	{
		Play.Start();
		// Without saved values the listener volume is 0.7 and Tilt is 1. Saved SoundVal and
		// MusicVal are applied on the next menu load.
		Assert.Equal(0.7f, AudioListener.volume);
		Assert.Equal(1f, GodMode.Tilt);
		PlayerPrefs.SetFloat("SoundVal", 0.3f);
		PlayerPrefs.SetFloat("MusicVal", 0.2f);
		Host.LoadScene("Meniu");
		Host.Frames(1);
		Assert.Equal(0.3f, AudioListener.volume);
		Assert.Equal(0.2f, GodMode.Music);
	}

	[Fact]
	public void BoomPlaysACrashAndADriverClipThenGoes()
	{
		Play.Start();
		GameObject boom = new GameObject("Boom");
		Boom script = boom.AddComponent<Boom>();
		script.X = boom.AddComponent<AudioSource>();
		script.Y = boom.AddComponent<AudioSource>();
		// Both clips are logged in the first frame. The object still exists after 31 frames and is
		// gone by 71.
		Host.Frame();
		Assert.True(Play.Logged("sound: Sound/crashes/crash"));
		Assert.True(Play.Logged("sound: Sound/crashes/driver"));
		Host.Frames(30);
		Assert.True(boom != null);
		Host.Frames(40);
		Assert.True(boom == null);
	}

	[Fact]
	public void SafeHoldsTheFallAndBackwardSpeedAtFifteenWhileInTheAir()
	{
		Race();
		// With CarScript disabled, its own driving cannot change the velocity, so the limits seen
		// come from other code acting while the car is airborne.
		script.enabled = false;
		MoveCar(40, 30);
		Host.Frames(5);
		Assert.True(DataStatic.isonair);
		GameObject ledge = new GameObject("Ledge");
		ledge.tag = "Teren";
		ledge.transform.position = new Vector3(40, 29.2f, 0);
		// The small ledge tagged Teren sits just under the car, so it has terrain nearby while it
		// is still flagged as in the air.
		ledge.AddComponent<Collider>().size = new Vector3(1, 0.5f, 1);
		car.rigidbody.velocity = new Vector3(-20, -20, 0);
		Host.Frames(2);
		// A velocity of −20 on both axes is held at −15 sideways within 0.1, and the fall is no
		// faster than −15.5.
		Assert.Equal(-15f, car.rigidbody.velocity.x, 1);
		Assert.True(car.rigidbody.velocity.y >= -15.5f);
	}
}
