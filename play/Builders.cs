// The host's part of Unity: the scenes and prefabs, built in code with the least that the scripts
// in src/ need, registered with the engine stand-in. play/ and the tests use these same builders.
using System;
using UnityEngine;

public static class Builders
{
	public static readonly string[] Worlds = { "Mountain", "City", "Snow", "Desert", "Moon", "Forest", "Mars" };
	// Teren's SizeObj: each track piece's length.
	static readonly float[] PieceLength = { 40.96f, 40.97f, 40.92f, 40.97f, 40.96f, 40.96f, 41.19f, 40.76f, 40.81f, 40.98f, 40.94f, 41.03f,
		40.98f, 40.97f, 40.96f, 40.96f, 40.96f, 41.06f, 40.91f, 41.01f, 41.09f, 40.89f, 40.86f };
	static readonly int[] CoinValues = { 5, 10, 20, 30, 50, 100, 200, -1 };

	/// <summary>Registers every scene, prefab and placeholder with the engine stand-in.</summary>
	public static void Register()
	{
		Host.Placeholder = Placeholder;
		Host.RegisterScene("Meniu", Meniu);
		foreach (string world in Worlds)
			Host.RegisterScene(world, World);
		Host.RegisterScene("Editor", () => Editor(false));
		Host.RegisterScene("Teren_LoadEditor", () => Editor(true));
		Host.RegisterScene("Touch_Editor", TouchEditor);

		for (int i = 0; i < 10; i++)
		{
			int index = i;
			Host.RegisterResource(Car.pathToInstantiate(index), () => Host.MakePrefab(() => CarPrefab(index)));
			string ghost = "Ghost_" + CarName(index);
			Host.RegisterResource("Prefabs/Ghosts/" + ghost, () => Host.MakePrefab(() => GhostPrefab(ghost, index == 1)));
		}
		foreach (int value in CoinValues)
		{
			int v = value;
			Host.RegisterResource("Prefabs/Coin_" + v, () => Host.MakePrefab(() => CoinPrefab(v)));
		}
		Host.RegisterResource("Prefabs/Fuel", () => Host.MakePrefab(() => TriggerPrefab<FuelScript>("Fuel")));
		Host.RegisterResource("Prefabs/Finish", () => Host.MakePrefab(() => TriggerPrefab<EndGame>("Finish")));
		Host.RegisterResource("RateGame", () => Host.MakePrefab(RateGamePrefab));
		Host.RegisterResource("Prefabs/Editor/Start_End", () => Host.MakePrefab(() => Piece("Start_End", 10f, 0f, false)));
		for (int i = 0; i < PieceLength.Length; i++)
		{
			int index = i;
			// Heights step gently, between -0.5 and 0.5 a piece, so that the wheels can follow them.
			Host.RegisterResource("Track/Piesa_" + index, () => Host.MakePrefab(() => Piece("Piesa_" + index, PieceLength[index], ((index * 7) % 5 - 2) * 0.25f, false)));
		}
		Host.RegisterResource("Track/Piesa_START", () => Host.MakePrefab(() => Piece("Piesa_START", 40f, 0f, true)));
		Host.RegisterResource("Track/Piesa_END", () => Host.MakePrefab(() => Piece("Piesa_END", 40f, 0f, false)));
		Host.RegisterResource("Prefabs/GameCam", () => Host.MakePrefab(() =>
		{
			GameObject cam = Obj("GameCam", null, new Vector3(0, 5, -10), "MainCamera");
			cam.AddComponent<Camera>();
			return cam;
		}));
	}

	/// <summary>Missing art and sounds: a blank asset named by its path, of the kind its folder names.</summary>
	static UnityEngine.Object Placeholder(string path)
	{
		UnityEngine.Object asset;
		if (path.StartsWith("Prefabs/") || path.StartsWith("Track/"))
			return null;
		if (path.StartsWith("Sounds/") || path.StartsWith("Sound/"))
			asset = new AudioClip();
		else if (path.Contains("/Fonturi/"))
			asset = new Font();
		else if (path == "Grafica/Skin")
			asset = new GUISkin();
		else
			asset = new Texture2D();
		asset.name = path;
		return asset;
	}

	public static string CarName(int index)
	{
		string path = Car.pathToInstantiate(index);
		return path.Substring(path.LastIndexOf('/') + 1);
	}

	static GameObject Obj(string name, GameObject parent = null, Vector3 local = default(Vector3), string tag = null)
	{
		GameObject go = new GameObject(name);
		if (parent != null)
			go.transform.parent = parent.transform;
		go.transform.localPosition = local;
		if (tag != null)
			go.tag = tag;
		return go;
	}

	static Collider Box(GameObject go, Vector3 center, Vector3 size, bool trigger)
	{
		Collider box = go.AddComponent<Collider>();
		box.center = center;
		box.size = size;
		box.isTrigger = trigger;
		return box;
	}

	static GameObject Load(string path)
	{
		return (GameObject)Resources.Load(path);
	}

	static GameObject[] Pieces()
	{
		GameObject[] pieces = new GameObject[PieceLength.Length];
		for (int i = 0; i < pieces.Length; i++)
			pieces[i] = Load("Track/Piesa_" + i);
		return pieces;
	}

	// ---------- scenes ----------

	static void Meniu()
	{
		GameObject cam = Obj("Main Camera", null, new Vector3(0, 0, -10), "MainCamera");
		cam.AddComponent<Camera>();
		AudioSource music = cam.AddComponent<AudioSource>();
		music.clip = (AudioClip)Resources.Load("Sounds/Menu Theme");
		music.loop = true;
		GameObject menu = Obj("Meniu");
		Meniu_all all = menu.AddComponent<Meniu_all>();
		GUIStyle[] packs = { all.coins_1, all.coins_2, all.coins_3, all.coins_4, all.coins_5 };
		for (int i = 0; i < packs.Length; i++)
			packs[i].normal.background = (Texture2D)Resources.Load("Grafica/Meniu/Get_Coins/coins_" + (i + 1));
		menu.AddComponent<NextperManager>();
		menu.AddComponent<GodMode>();
		menu.AddComponent<Sound>();
	}

	static void World()
	{
		GameObject terrain = Obj("Teren");
		Teren teren = terrain.AddComponent<Teren>();
		teren.piese = 50;
		teren.Marime = 1;
		teren.Piese_teren_prefab = Pieces();
		teren.Piesa_Start = Load("Track/Piesa_START");
		teren.Piesa_End = Load("Track/Piesa_END");
		Obj("TestScene").AddComponent<TestScene>();
		Obj("NextperManager").AddComponent<NextperManager>();
		Obj("Multiplayer Messages").AddComponent<ShowMultiplayerMessages>();
		GameObject finish = Obj("Finish", null, new Vector3(1900, 0, 0));
		Box(finish, Vector3.zero, new Vector3(1, 120, 60), true);
		finish.AddComponent<FinishScript>();
		GameObject sun = Obj("Directional light");
		sun.AddComponent<Light>();
		LightsController lights = Obj("Lights").AddComponent<LightsController>();
		lights.light = sun;
		lights.ambientWithDynamicLight = new Vector4(80, 80, 80, 255);
		lights.ambienNoDynamicLight = new Vector4(200, 200, 200, 255);
		GameObject lamp = Obj("Lamp");
		Light lampLight = lamp.AddComponent<Light>();
		lamp.AddComponent<ActivateLight>().myLight = lampLight;
	}

	static void Editor(bool loadMap)
	{
		GameObject cam = Obj("Editor Camera", null, new Vector3(0, 5, -30), "MainCamera");
		cam.AddComponent<Camera>();
		EditorX editor = cam.AddComponent<EditorX>();
		editor.piese = 50;
		editor.Piese_teren_prefab = Pieces();
		editor.Piesa_Start = Load("Track/Piesa_START");
		editor.Piesa_End = Load("Track/Piesa_END");
		if (loadMap)
			Obj("TestScene").AddComponent<TestScene>();
	}

	static void TouchEditor()
	{
		GameObject cam = Obj("Cam", null, new Vector3(0, 0, -10), "MainCamera");
		cam.AddComponent<Camera>();
		// The large box that taps hit; its face at z 0 is where the points go.
		GameObject cub = Obj("Cub", null, new Vector3(0, 0, 1));
		Box(cub, Vector3.zero, new Vector3(40, 30, 2), false);
		GameObject ground = Obj("theObj");
		ground.AddComponent<MeshCollider>();
		GameObject point = Obj("Point_X", null, new Vector3(0, -200, 0), "Point");
		Box(point, Vector3.zero, new Vector3(0.5f, 0.5f, 0.5f), false);
		GameObject editor = Obj("Touch Editor");
		EditorTouch touch = editor.AddComponent<EditorTouch>();
		touch.Cam = cam;
		touch.Cub = cub;
		touch.theObj = ground;
		touch.Point_X = point;
		touch.MasinaPolice = Load(Car.pathToInstantiate(0));
		touch.GameCam = Load("Prefabs/GameCam");
		touch.Ground = new Material(Shader.Find("Diffuse"));
		touch.Ground.name = "Ground";
	}

	// ---------- prefabs ----------

	/// <summary>A track piece: a box tagged Teren whose top is at the piece's origin, Point_A at its far end.</summary>
	static GameObject Piece(string name, float length, float rise, bool centred)
	{
		GameObject piece = Obj(name, null, Vector3.zero, "Teren");
		float start = centred ? -length / 2 : 0f;
		Box(piece, new Vector3(start + length / 2, -5, 0), new Vector3(length, 10, 60), false);
		Obj("Point_A", piece, new Vector3(start + length, rise, 0));
		return piece;
	}

	static readonly string[] WheelNames = { "FrontLeftWheel", "FrontRightWheel", "BackLeftWheel", "BackRightWheel" };
	// Local positions: the car faces its local z, which TestScene's spawn rotation turns to world x. That
	// rotation also pitches the car by about 4 degrees, so the back axle sits 0.2 lower: then all four
	// wheels stand on level ground (the plain physics turns no body).
	static readonly Vector3[] WheelPlaces = { new Vector3(-1, 0, 1.5f), new Vector3(1, 0, 1.5f), new Vector3(-1, -0.2f, -1.5f), new Vector3(1, -0.2f, -1.5f) };

	static GameObject CarPrefab(int index)
	{
		GameObject root = Obj(CarName(index) + "CAR", null, Vector3.zero, "Car");
		Rigidbody body = root.AddComponent<Rigidbody>();
		body.mass = 1000;
		CarScript car = root.AddComponent<CarScript>();
		HUD_car hud = root.AddComponent<HUD_car>();

		Box(Obj("Body", root, new Vector3(0, 0.8f, 0)), Vector3.zero, new Vector3(4, 1, 2), false);
		GameObject head = Obj("Head", root, new Vector3(0, 1.8f, -0.3f));
		Box(head, Vector3.zero, new Vector3(1, 0.6f, 1), true);
		GameObject safe = Obj("Safe", root, new Vector3(0, -0.5f, 0));
		Box(safe, Vector3.zero, new Vector3(2, 0.4f, 2), true);
		safe.AddComponent<Safe>().RBody = root;

		WheelCollider[] colliders = new WheelCollider[4];
		GameObject[] wheels = new GameObject[4];
		for (int i = 0; i < 4; i++)
		{
			colliders[i] = Obj(WheelNames[i] + "Collider", root, WheelPlaces[i]).AddComponent<WheelCollider>();
			colliders[i].radius = 0.5f;
			colliders[i].suspensionDistance = 0.3f;
			wheels[i] = Obj(WheelNames[i], root, WheelPlaces[i]);
			wheels[i].AddComponent<Wheel_All>().CorrespondingCollider = colliders[i];
		}
		if (index == 1)
			Obj("MidleRightWheel", root, new Vector3(1, 0, 0));

		Kill kill = head.AddComponent<Kill>();
		kill.Car = root;
		kill.OmCap = head;
		kill.FrontLeftWheel = colliders[0];
		kill.FrontRightWheel = colliders[1];
		kill.BackLeftWheel = colliders[2];
		kill.BackRightWheel = colliders[3];

		car.Head = head;
		car.Mass = Obj("Mass", root, new Vector3(0, 0.2f, 0));
		car.FrontLeftWheel = colliders[0];
		car.FrontRightWheel = colliders[1];
		car.BackLeftWheel = colliders[2];
		car.BackRightWheel = colliders[3];
		car.wheelcoliders = colliders;
		car.EngineTorque = 10000;
		car.GearRatio = new float[] { 4.3f, 3f, 2f, 1.4f };
		car.forcePointFront = Obj("ForcePointFront", root, new Vector3(0, 0.5f, 2));
		car.forcePointBack = Obj("ForcePointBack", root, new Vector3(0, 0.5f, -2));
		car.FrontP = Obj("FrontParticles", root, WheelPlaces[1]).AddComponent<ParticleSystem>();
		car.BackP = Obj("BackParticles", root, WheelPlaces[3]).AddComponent<ParticleSystem>();
		Obj("WheelLimit", root, WheelPlaces[2]).AddComponent<WheelLimit>().WhTexture = wheels[2];

		// Local x is world -z once the car faces x: the camera stands 10 in front of the track.
		GameObject cam = Obj("Camera", root, new Vector3(10, 2.5f, 0), "MainCamera");
		cam.AddComponent<Camera>();
		cam.AddComponent<CarMovement>().BikeChasis = root;
		hud.CAMX = cam;
		return root;
	}

	static GameObject GhostPrefab(string name, bool middleWheel)
	{
		GameObject root = Obj(name);
		root.AddComponent<GhostCar>();
		Obj("FrontRightWheel", root, WheelPlaces[1]);
		Obj("BackRightWheel", root, WheelPlaces[3]);
		if (middleWheel)
			Obj("MidleRightWheel", root, new Vector3(1, 0, 0));
		return root;
	}

	// The touch editor places its coin, fuel and finish at z + 16 while its car drives at z 2; the worlds place
	// fuel at z 0. Their triggers are deep enough in z to meet the car on either line.
	const float PickupDepth = 32f;

	static GameObject CoinPrefab(int value)
	{
		GameObject coin = Obj("Coin_" + value);
		// World coins are narrower than the track between the wheels: the body meets them first.
		Box(coin, Vector3.zero, new Vector3(1.5f, 1.5f, value == -1 ? PickupDepth : 0.8f), true);
		coin.AddComponent<Coins>().valoare = value;
		GameObject plane = Obj("Plane", coin);
		plane.AddComponent<MeshRenderer>().material = new Material(Shader.Find("Diffuse"));
		return coin;
	}

	static GameObject TriggerPrefab<T>(string name) where T : Component
	{
		GameObject go = Obj(name);
		Box(go, Vector3.zero, new Vector3(2, 2, PickupDepth), true);
		go.AddComponent<T>();
		return go;
	}

	static GameObject RateGamePrefab()
	{
		GameObject go = Obj("RateGame");
		go.AddComponent<AudioSource>();
		RateGameScript rate = go.AddComponent<RateGameScript>();
		rate.rate.normal.background = (Texture2D)Resources.Load("Grafica/Hud/game_over/rate");
		rate.noRate.normal.background = (Texture2D)Resources.Load("Grafica/Hud/game_over/no_rate");
		return go;
	}
}
