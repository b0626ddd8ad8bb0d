/*
 * Drives one player vehicle on four WheelColliders and lays out the coins and fuel pickups ahead
 * of it. ControlCar reads the arrow keys or touches on either half of the screen into move, and
 * Update ramps that into virtualaxis. FixedUpdate turns virtualaxis into motor and brake torque
 * scaled by upgrade levels, applies pitch impulses in the air and caps speed. Update also counts
 * flips while airborne and drains fuel. In multiplayer, Update waits for the start signal and then
 * starts coroutines that stream the car's pose and report distance as score. Awake must run first,
 * since it fills coinsPrefabs and the upgrade multipliers that later code reads.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Much of the state here is public static (fuel, score, minX, coinslevel, coinsPerLevel,
/// startCoroutine and others), so it is shared by every instance and any other script. Awake and
/// Start reset score, fuel, coinslevel and startCoroutine.
/// </summary>
public class CarScript : MonoBehaviour {
	public GameObject Head;

	public bool hasMiddleWheel;
	public GameObject frontWheel;
	public GameObject middleWheel;
	public GameObject backWheel;

	public GameObject Mass;
	public WheelCollider FrontLeftWheel;
	public WheelCollider FrontRightWheel;
	public WheelCollider BackLeftWheel;
	public WheelCollider BackRightWheel;
	public WheelCollider[] wheelcoliders;
	public float EngineTorque = 1200;
	public GameObject forcePointFront;
	public GameObject forcePointBack;
	public float MaxEngineRPM = 3000;
	public float MinEngineRPM = 1000;
	public int force;
	/// <summary>
	/// Holds the current input direction: 1 for forward, -1 for back, 0 for none. ControlCar sets
	/// it every physics step, and Update reads it to ramp virtualaxis.
	/// </summary>
	public int move;
	public float[] GearRatio;
	public float angle;
	public GUIStyle white;
	public float EngineRPM;
	public int CurrentGear;
	public float mass_center = 0.025f;
	public float MAAAAXrpm;
	public float mass_x;
	public float slip1;
	public float slip2;
	public float coin;

	/// <summary>
	/// Smoothed throttle. Each Update steps it by 0.06 toward the held direction, and it jumps to 0
	/// on release or on a change of direction. From 0 it takes 16 steps to reach about 0.96,
	/// because a step is still allowed at 0.90, which is below the 0.94 limit.
	/// </summary>
	public float virtualaxis;
	public int movement;

	public float screenh;
	public float screenw;
	public float posx;
	/// <summary>
	/// Stays 60 units behind the farthest x the car reached while moving right. It only moves
	/// forward, except when restarted is set.
	/// </summary>
	public static float minX;
	public static bool restarted;

	// New Rotation 
	private float currentRotation;
	private float fliprotation;
	private float lastRotation;
	private float rotation_1 = 0;
	private float rotation_2 = 0;
	private float rotation_total = 0;
	private Quaternion quaternionA;
	private Quaternion quaternionB;

	private double fueltime;
	private bool once = false;
	private bool block = false;

	private bool isJeep;
	private bool isPolice;
	private bool isBike;
	private bool isBuggy;
	private bool isTractor;
	private bool iscargroup;
	public ParticleSystem FrontP;
	public ParticleSystem BackP;

	public static int initialCoins;
	private Quaternion rotatieDebug;
	private Vector3 pozitieDebug;
	
	public Texture2D ac;

	/// <summary>
	/// An upgrade the car lacks keeps the default level of 14. setPowerUps then turns each level
	/// into a multiplier or a slip value.
	/// </summary>
	private float puengine = 14, pu4wd = 14, pususpension = 14, putires = 14, pustability = 14;

	private Car carUsed;

	public static int level;
	public static string numeMasina = string.Empty;
	public static int nrOfConnetedPlayers;
	public static int targetNumberOfPlayers;
	public static int score;
	private float startPos;

	DataType dataToSend = new DataType();

	private bool startGame;


	public static bool multiplayerMode;

	public static float screenx;
	public static float screeny;

	/// <summary>
	/// Resets score, applies the selected car's upgrades to the wheels and exposes the four wheel
	/// colliders through DataStatic.
	/// </summary>
	void Awake(){
		Application.targetFrameRate = 60;

		score = 0;
		carUsed = Staticinfo.getCar (Meniu_all.carSelected);
		setPowerUps ();

		minX = transform.position.x - 60;
		virtualaxis = 0;
		DataStatic.WC_1 = FrontLeftWheel;
		DataStatic.WC_2 = FrontRightWheel;
		DataStatic.WC_3 = BackLeftWheel;
		DataStatic.WC_4 = BackRightWheel;
		startPos = this.transform.position.x;

		loadCoins ();

		LoadWheels ();
	}

	private void loadCoins()
	{
		// CoinCreate picks a slot uniformly from these 14 slots, so the repeats change the odds.
		// Coin_50 fills 4 slots, Coin_100 and Coin_200 fill 3 each, and the other four prefabs
		// fill 1 each.
		coinsPrefabs = new GameObject[14];
		coinsPrefabs [0] = Resources.Load ("Prefabs/Coin_5") as GameObject;
		coinsPrefabs [1] = Resources.Load ("Prefabs/Coin_10") as GameObject;
		coinsPrefabs [2] = Resources.Load ("Prefabs/Coin_20") as GameObject;
		coinsPrefabs [3] = Resources.Load ("Prefabs/Coin_30") as GameObject;
		coinsPrefabs [4] = Resources.Load ("Prefabs/Coin_50") as GameObject;
		coinsPrefabs [5] = Resources.Load ("Prefabs/Coin_100") as GameObject;
		coinsPrefabs [6] = Resources.Load ("Prefabs/Coin_200") as GameObject;

		coinsPrefabs [7] = Resources.Load ("Prefabs/Coin_50") as GameObject;
		coinsPrefabs [8] = Resources.Load ("Prefabs/Coin_100") as GameObject;
		coinsPrefabs [9] = Resources.Load ("Prefabs/Coin_200") as GameObject;

		coinsPrefabs [10] = Resources.Load ("Prefabs/Coin_50") as GameObject;
		coinsPrefabs [11] = Resources.Load ("Prefabs/Coin_100") as GameObject;
		coinsPrefabs [12] = Resources.Load ("Prefabs/Coin_200") as GameObject;

		coinsPrefabs [13] = Resources.Load ("Prefabs/Coin_50") as GameObject;
	}
	/// <summary>
	/// GameObject.Find searches the whole scene, not this car's children. sendData transmits the
	/// local pose of the transforms found here, and only names containing "Military" get a middle
	/// wheel.
	/// </summary>
	private void LoadWheels()
	{
		if (transform.name.Contains ("Military")) {
						hasMiddleWheel = true;
						middleWheel = GameObject.Find ("MidleRightWheel");
				}
		frontWheel = GameObject.Find ("FrontRightWheel");
		backWheel = GameObject.Find ("BackRightWheel");
	}

	void Start () {
		nrOfConnetedPlayers = 1;
		targetNumberOfPlayers = PlayerPrefs.GetInt("NrOfPlayers");

		startGame = false;
		startCoroutine = false;

		// Multiplayer only: tells the peers this car is ready once the first frame has rendered.
		if(PlayerPrefs.GetString("gameMode") == "multi"){
			StartCoroutine(sendAfterRender());
		}

		if(PlayerPrefs.GetString("gameMode") == "multi"){
			multiplayerMode = true;
		}
		else{
			multiplayerMode = false;
		}

		ac = (Texture2D)Resources.Load("Grafica/Hud/ac");
		screenx = Screen.width/960f;
		screeny = Screen.height/640f;

		// Removes the last 7 characters, the length of Unity's "(Clone)" suffix. A name shorter
		// than 7 characters throws.
		gameObject.name = gameObject.name.Remove (gameObject.name.Length - 7);
		numeMasina = gameObject.name;

		Coin_ = Resources.Load ("Prefabs/Coin_5") as GameObject;

		fuel = 100;
		coinslevel = 0;
		// The coin-value quota grows with the chosen scene; scene 3 gives 500 + 150 = 650.
		coinsPerLevel = 500+Meniu_all.sceneSelected*50;
		checkNetwork ();
		rotation_1 = rotation_2 = 0;
		angle = 45;
		posx=transform.position.x;
		coin = 0;
		
		// The flags come from substrings of the name and can overlap. In FixedUpdate's torque
		// choice, buggy wins over tractor, and tractor wins over bike.
		if(this.name.Contains("Jeep"))
		{
			isJeep = true;
			iscargroup = true;
		}
		if(this.name.Contains("Buggy"))
		{
			isBuggy = true;
			iscargroup = true;
		}
		if(this.name.Contains("Police"))
		{
			isPolice = true;
			iscargroup = true;
		}
		if(this.name.Contains("Bike"))
		{
			isBike = true;
		}
		if(this.name.Contains("Tractor"))
		{
			isTractor = true;
		}
		
		// centerOfMass is in this body's local space, so this matches only when Mass is a direct
		// child of the car.
		rigidbody.centerOfMass = Mass.transform.localPosition;

		rotatieDebug= transform.rotation;
		pozitieDebug = transform.position;
		initialCoins = Meniu_all.coins;
	}

	/// <summary>
	/// After the ready message, it registers for the start sync event. Update stays idle until
	/// NextperManager.startTheGame is set.
	/// </summary>
	private IEnumerator sendAfterRender()
	{
		yield return new WaitForEndOfFrame();

		NextperManager.sendReliableData ("ready", Meniu_all.carSelected);

		Nextpeer.RegisterToSynchronizedEvent(NextperManager.START_GAME_SYNC_EVENT_NAME, NextperManager.START_GAME_SYNC_EVENT_TIMEOUT);
	}

	// Update is called once per frame
	void Update () {
		// In multiplayer, nothing runs until the start flag arrives. The first frame after it
		// restores timeScale and starts the two network coroutines once, guarded by startGame.
		if(multiplayerMode){
			if(!startGame && !NextperManager.startTheGame)
				return;

			if(!startGame){
				Time.timeScale = 1;
				print("NP_ Resume Game");
				startGame = true;
				StartCoroutine(sendData());
				StartCoroutine(reportScore());
			}

		}
		// Maps engine pitch to the needle angle drawn in OnGUI. A pitch of 1 gives -45 and a pitch
		// of 1.4 gives 45. A pitch of 1.6 gives 90, which the clamp cuts to 46.
		rot = (90*(pitchVal-1) / 0.4f-45);
		rot = Mathf.Clamp (rot, -45f, 46f);
		carVelocity = this.rigidbody.velocity.x;
		
		// Records the peak EngineRPM, counting only frames where the back-right wheel touches
		// ground.
		if(EngineRPM>MAAAAXrpm && BackRightWheel.isGrounded)
		{
			MAAAAXrpm=EngineRPM;
		}

		// Starts coin placement 20 units ahead. Once the quota is met, CoinCreate clears the flag,
		// so this starts it again on the next frame; it then ends at once while coinslevel stays
		// at or above coinsPerLevel.
		if(!startCoroutine)
		{		
			StartCoroutine(CoinCreate(transform.position + new Vector3(20, 0 , 0)));
			startCoroutine = true;
		}

		if((this.rigidbody.velocity.x>0 && (minX < transform.position.x-60)) || restarted)
		{
			if(restarted)
				restarted=false;
			minX = transform.position.x-60;
		}


		// checkNetwork sets block when networked with no opponent. Until an opponent appears,
		// throttle, flip counting and fuel drain are all skipped.
		if (block) {
			if(MultiplayerSetup.haveOpp){
				block = false;
			}
				
		} else {
				if (move == 0)  {
						virtualaxis = 0;
				} else if (move == 1) {
						if (virtualaxis < 0) {
								virtualaxis = 0;
						}
						if (virtualaxis < 0.94f) {
								virtualaxis += 0.06f;
						}
				} else if (move == -1) {
						if (virtualaxis > 0) {
								virtualaxis = 0;
						}
						if (virtualaxis > -0.94f) {
								virtualaxis -= 0.06f;
						}
				}
				// Sums the frame-to-frame change in x rotation while airborne. The sign is flipped
				// when the car does not face y of about 90. Deltas of 90 or more are dropped, so
				// an Euler wrap such as 359 to 1 is not counted. Landing resets the sum.
				if (DataStatic.isonair) {
						currentRotation = transform.eulerAngles.x - lastRotation;
						if (Mathf.Abs (90 - transform.eulerAngles.y) < 10) {
								if (Mathf.Abs (currentRotation) < 90)
										fliprotation += currentRotation;
						} else {
								if (Mathf.Abs (currentRotation) < 90)
										fliprotation += -currentRotation;
						}
						lastRotation = transform.eulerAngles.x;
				} else {
						currentRotation = 0;
						fliprotation = 0;
						lastRotation = 0;
				}
		
				// Once more than 200 degrees have built up, it reports the direction through
				// DataStatic.flip (1 or 2) and starts counting again.
				if (Mathf.Abs (fliprotation) > 200) {
						if (fliprotation > 0) {
								DataStatic.flip = 1;
								fliprotation = 0;
						} else {
								DataStatic.flip = 2;
								fliprotation = 0;
						}
				}
		
				// Removes one unit of fuel every half second, so a full tank of 100 lasts about 50
				// seconds. Kill_car runs once at zero, and is armed again only if fuel rises above
				// zero.
				if (fueltime + 0.5 < Time.time) {
						fuel--;
						fueltime = Time.time;
						if (fuel <= 0) {
								if (!once) {
										GetComponentInChildren<Kill> ().Kill_car ();
										once = true;
								}				
						} else {
								once = false;
						}
				}
		}
	}

	
	/// <summary>
	/// Runs about 13 times a second. Each run packs the position, rotation and each wheel's height
	/// and rotation, with zeros for a missing middle wheel. It then starts its own next run, and
	/// the chain stops when the tournament ends.
	/// </summary>
	private IEnumerator sendData()
	{
		yield return new WaitForSeconds (0.076f);

		if(Nextpeer.IsCurrentlyInTournament())
		{
			dataToSend.myAction = DataType.ActionType.update;
			dataToSend.modifyAll("update", transform.position, transform.eulerAngles, hasMiddleWheel, frontWheel.transform.localPosition.y, hasMiddleWheel ? middleWheel.transform.localPosition.y : 0, backWheel.transform.localPosition.y, frontWheel.transform.localEulerAngles, hasMiddleWheel ? middleWheel.transform.localEulerAngles : Vector3.zero, backWheel.transform.localEulerAngles);			
			NextperManager.sendUnreliableData(dataToSend);

			StartCoroutine(sendData ());
		}
	}

	/// <summary>
	/// Once a second, reports distance from the start, truncated to an int, but only when it beats
	/// the best so far. For example, a start at 10 and x at 135.7 gives 125.
	/// </summary>
	private IEnumerator reportScore()
	{
		yield return new WaitForSeconds (1f);

		if(Nextpeer.IsCurrentlyInTournament())
		{
			if(this.transform.position.x - startPos > score)
			{
				score = (int)(this.transform.position.x - startPos);

				NextperManager.reportScore(score);
			}
			
			StartCoroutine(reportScore ());
		}
	}
	
	public static float fuel = 100;
	public static float coinslevel;
	private bool distancecoin;
	private float _distance;
	/// <summary>
	/// Coordinates are scaled from a 960x640 layout. The pivot is the centre of the 128x128 dial at
	/// (610,530), and the rotation applies to the DrawTexture that follows.
	/// </summary>
	void OnGUI(){
		GUIUtility.RotateAroundPivot(rot, new Vector2(610*screenx+64*screenx+2.5f, 530*screeny+64*screeny+3.5f));
		GUI.DrawTexture (new Rect (610 * screenx, 530 * screeny, 128 * screenx, 128 * screeny),ac);
	}
	
	void FixedUpdate () {
		// Dust emits only from a wheel on the ground while input is held.
		if (!DataStatic.onAirFR && move != 0) {
			FrontP.enableEmission=true;
			FrontP.emissionRate=15;
		} else {
			FrontP.enableEmission=false;
		}
		if (!DataStatic.onAirBR && move != 0) {
			BackP.enableEmission=true;
			BackP.emissionRate=15;
		} else {
			BackP.enableEmission=false;
		}
		
		ControlCar (); // New Keyboard + Touch Controls
	
		if (DataStatic.onAirBL && DataStatic.onAirFL) {
			angle = 50;
			rotation_2 = transform.eulerAngles.z;
						
						
		} else {
			if (rotation_2 != 0) {
				rotation_total = transform.eulerAngles.z - rotation_1;
			} 
			rotation_total = 0;
			rotation_1 = transform.eulerAngles.z;
			angle = 25;
		}

		// Airborne input pitches the car: forward pushes the front up and the back down, and back
		// does the reverse. Bikes get smaller impulses. With the default stability of 14, a
		// non-bike gets 100*0.98 = 98 up at one end each physics step.
		if (move == 1 && DataStatic.isonair) {
			if(!isBike){
				rigidbody.AddForceAtPosition (transform.up*100*pustability, forcePointFront.transform.position, ForceMode.Impulse);
				rigidbody.AddForceAtPosition (-transform.up*10*pustability, forcePointBack.transform.position, ForceMode.Impulse);
			} else {
				rigidbody.AddForceAtPosition (transform.up*15*pustability, forcePointFront.transform.position, ForceMode.Impulse);
				rigidbody.AddForceAtPosition (-transform.up*3.5f*pustability, forcePointBack.transform.position, ForceMode.Impulse);
			}
		} else if (move == -1 && DataStatic.isonair) {
			if(!isBike){
				rigidbody.AddForceAtPosition (transform.up*100*pustability, forcePointBack.transform.position, ForceMode.Impulse);
				rigidbody.AddForceAtPosition (-transform.up*10*pustability, forcePointFront.transform.position, ForceMode.Impulse);
			} else {
				rigidbody.AddForceAtPosition (transform.up*15*pustability, forcePointBack.transform.position, ForceMode.Impulse);
				rigidbody.AddForceAtPosition (-transform.up*3.5f*pustability, forcePointFront.transform.position, ForceMode.Impulse);
			}
		}
		
		// The average rear-wheel rpm is scaled by the current gear. ShiftGearz then picks gears 0
		// to 3 from this value, so GearRatio needs at least 4 entries.
		EngineRPM = (BackLeftWheel.rpm + BackRightWheel.rpm)/2*GearRatio[CurrentGear];
		ShiftGearz ();
		//simple drive
		if (virtualaxis > 0){ 
			// Drives unless the car is rolling backward faster than 1. The rear divisor depends on
			// the type: buggy 4, tractor 7, bike 1, others 2. With EngineTorque 1200, ratio 2,
			// axis 0.96 and engine 0.99, the default rear torque is 300*0.96*0.99, about 285.
			if(rigidbody.velocity.x >= -1)
			{
				BackLeftWheel.brakeTorque = 0;
				BackRightWheel.brakeTorque = 0;
				FrontLeftWheel.brakeTorque = 0;
				FrontRightWheel.brakeTorque = 0;
				if(isBuggy){
					BackLeftWheel.motorTorque = EngineTorque/(GearRatio[CurrentGear] * 4) * virtualaxis * puengine;
					BackRightWheel.motorTorque = EngineTorque/(GearRatio[CurrentGear] * 4) * virtualaxis * puengine;
				} else if(isTractor){
					BackLeftWheel.motorTorque = EngineTorque/(GearRatio[CurrentGear] * 7) * virtualaxis * puengine;
					BackRightWheel.motorTorque = EngineTorque/(GearRatio[CurrentGear] * 7) * virtualaxis * puengine;
				} else if(isBike){
					BackLeftWheel.motorTorque = EngineTorque/(GearRatio[CurrentGear]) * virtualaxis * puengine;
					BackRightWheel.motorTorque = EngineTorque/(GearRatio[CurrentGear]) * virtualaxis * puengine;
				} else {
					BackLeftWheel.motorTorque = EngineTorque/(GearRatio[CurrentGear] * 2) * virtualaxis * puengine;
					BackRightWheel.motorTorque = EngineTorque/(GearRatio[CurrentGear] * 2) * virtualaxis * puengine;
				}
				//front wheelwdrive
				FrontLeftWheel.motorTorque = EngineTorque/(GearRatio[CurrentGear] * 2)*virtualaxis * pu4wd;
				FrontRightWheel.motorTorque = EngineTorque/(GearRatio[CurrentGear] * 2)*virtualaxis * pu4wd;
			}
			else if(rigidbody.velocity.x < -1f) {
				BackLeftWheel.brakeTorque = (100 * virtualaxis)*2;
				BackRightWheel.brakeTorque = (100 * virtualaxis)*2;
				FrontLeftWheel.brakeTorque = (250 * virtualaxis)*2;
				FrontRightWheel.brakeTorque = (250 * virtualaxis)*2;
				BackLeftWheel.motorTorque = 0;
				BackRightWheel.motorTorque = 0;
				FrontLeftWheel.motorTorque = 0;
				FrontRightWheel.motorTorque = 0;
			}
			} else if (virtualaxis < 0){	
			// Reverse torque ignores gear and upgrades. With 1200 and an axis of -0.96, the rear
			// gets -144 and the front gets -128.
			if(rigidbody.velocity.x <= 1)
			{
				BackLeftWheel.brakeTorque = 0;
				BackRightWheel.brakeTorque = 0;
				FrontLeftWheel.brakeTorque = 0;
				FrontRightWheel.brakeTorque = 0;
			BackLeftWheel.motorTorque = (EngineTorque/(8) * virtualaxis);
			BackRightWheel.motorTorque = (EngineTorque/(8) * virtualaxis);
			FrontLeftWheel.motorTorque = (EngineTorque/(9) * virtualaxis);
			FrontRightWheel.motorTorque = (EngineTorque/(9) * virtualaxis);
		}
			//reverse brake force
			else if(rigidbody.velocity.x > 1f) {
				// virtualaxis is negative here, so the negation makes the brake torque positive.
				BackLeftWheel.brakeTorque = -(100 * virtualaxis)*2;
				BackRightWheel.brakeTorque = -(100 * virtualaxis)*2;;
				FrontLeftWheel.brakeTorque = -(250 * virtualaxis)*2;;
				FrontRightWheel.brakeTorque = -(250 * virtualaxis)*2;;
				BackLeftWheel.motorTorque = 0;
				BackRightWheel.motorTorque = 0;
				FrontLeftWheel.motorTorque = 0;
				FrontRightWheel.motorTorque = 0;
			}
			
		} else{	//brake mode
			// Drive is cut, while each wheel's brake torque keeps its last value.
			BackLeftWheel.motorTorque = 0;	
			BackRightWheel.motorTorque = 0;
			FrontLeftWheel.motorTorque = 0;
			FrontRightWheel.motorTorque = 0;
		}
		// Speedlimit
		rigidbody.drag = rigidbody.velocity.magnitude/125;
		if(Mathf.Abs (rigidbody.velocity.x) > 15){
			if(rigidbody.velocity.x > 0){
				rigidbody.velocity = new Vector3(14.8f, rigidbody.velocity.y, rigidbody.velocity.z);
			} else if(rigidbody.velocity.x < 0){
				rigidbody.velocity = new Vector3(-14.8f, rigidbody.velocity.y, rigidbody.velocity.z);
			}
		}

	}

	void OnCollisionEnter (Collision collision) {
		// Any contact reports flip state 3 and throws away the rotation counted so far.
		DataStatic.flip = 3;
		fliprotation = 0;
		currentRotation = 0;
		lastRotation = 0;
	}
	

	/// <summary>
	/// Names must match exactly, and for a repeated name the last entry wins. Engine level 10 gives
	/// 1-5*0.01 = 0.95. With tires 14 and suspension 14, (int)(10-7) = 3, minus 2, gives an
	/// extremumSlip of 1.
	/// </summary>
	void setPowerUps(){
		foreach (Upgrade upgrade in carUsed.upgrades) {
			if(upgrade.name == "Engine")
			    puengine = upgrade.level;
			if(upgrade.name == "4WD")
				pu4wd = upgrade.level;
			if(upgrade.name == "Suspension")
				pususpension = upgrade.level;
			if(upgrade.name == "Tires")
				putires = upgrade.level;
			if(upgrade.name == "Stability")
				pustability = upgrade.level;
		}
		puengine = 1-(15-puengine)*0.01f;
		pu4wd = 1-(15-pu4wd)*0.01f;
		print ("putires1: " + putires);
		
		putires = (int)(10 - putires/2);
		print ("putires1.5: " + putires + " suspension: " + pususpension);
		putires -= pususpension/7;
		print ("putires2: " + putires);
		pustability = 1-(15-pustability)*0.02f;
		
		// WheelFrictionCurve is a struct, so the curve is copied, changed and assigned back.
		// Changing the copy alone would have no effect.
		WheelFrictionCurve BackLeftWheelFriction = BackLeftWheel.forwardFriction;
		BackLeftWheelFriction.extremumSlip = putires;
		BackLeftWheel.forwardFriction = BackLeftWheelFriction;
		
		WheelFrictionCurve BackRightWheelFriction = BackLeftWheel.forwardFriction;
		BackRightWheelFriction.extremumSlip = putires;
		BackRightWheel.forwardFriction = BackRightWheelFriction;
		
		WheelFrictionCurve FrontLeftWheelFriction = BackLeftWheel.forwardFriction;
		FrontLeftWheelFriction.extremumSlip = putires;
		FrontLeftWheel.forwardFriction = FrontLeftWheelFriction;
		
		WheelFrictionCurve FrontRightWheelFriction = BackLeftWheel.forwardFriction;
		FrontRightWheelFriction.extremumSlip = putires;
		FrontRightWheel.forwardFriction = FrontRightWheelFriction;
	}
	float pitchVal = 1f;
	private float rot;	//speedometr
	public static float carVelocity;
	private bool playBrake;


	/// <summary>
	/// Keys take priority, and touches are read only when no arrow key is held. Touch positions
	/// start at the bottom-left, so each half-screen rect leaves out a strip 3*screenh high at the
	/// top.
	/// </summary>
	void ControlCar () {
		if (Input.GetKey ("up")) {
			
			// While accelerating, the pitch rises by 0.01 per step up to 1.6.
			if (HUD_car.audios.GetEnginePitch() < 1.6f)
			{
				pitchVal += 0.01f;
				
				HUD_car.audios.SetEnginePitch(pitchVal);
			}
			playBrake = true;
			move = 1;
		}
		else if (Input.GetKey ("down")) {
			move = -1;
			// playBrake is set by accelerating and cleared after the brake sound plays. The sound
			// needs speed above 5 and a back wheel on the ground, so it plays once per
			// acceleration.
			if(playBrake){
			if(!DataStatic.onAirBL || !DataStatic.onAirBR)
			{
				if(rigidbody.velocity.x > 5)
				{
					HUD_car.audios.PlayBrake();
					playBrake = false;
				}
			}
						}
		} else {
			move = 0;
			foreach (Touch touch in Input.touches) {
				if (new Rect (0, 0, Screen.width/2, Screen.height-screenh*3).Contains(touch.position)) {	
					if(playBrake){
						if(!DataStatic.onAirBL || !DataStatic.onAirBR)
						{
							if(rigidbody.velocity.x > 5)
							{
								HUD_car.audios.PlayBrake();
								playBrake = false;
							}
						}
					}
					move = -1;
				}
				// With several touches, the last one to match a rect sets move.
				if (new Rect (Screen.width/2, 0, Screen.width/2, Screen.height-screenh*3).Contains (touch.position)) {
					if (HUD_car.audios.GetEnginePitch() < 1.6f)
					{
						pitchVal += 0.01f;
						HUD_car.audios.SetEnginePitch(pitchVal);
					}
					playBrake = true;
					move = 1;
				}
			}
		}

		// The pitch falls twice as fast as it rises, back toward 1.
		if(pitchVal > 1 && move != 1){
			pitchVal -= 0.02f;
			HUD_car.audios.SetEnginePitch(pitchVal);
		}
	}

	public static float coinsPerLevel;
	/// <summary>
	/// Above MaxEngineRPM, it takes the lowest gear that keeps the back-right rpm under the
	/// maximum. Below MinEngineRPM, it takes the highest gear that keeps it over the minimum. If no
	/// gear fits, the gear stays as it is.
	/// </summary>
	void ShiftGears() 
	{
		int AppropriateGear;
		
		if (EngineRPM >= MaxEngineRPM) {
			
			print (">>>>EngineRPM >= MaxEngineRPM: " + EngineRPM + " w " + MaxEngineRPM + " gear: " + CurrentGear + " RPM*GerRatio: " + (BackLeftWheel.rpm * GearRatio[CurrentGear]));
			
			AppropriateGear = CurrentGear;
			
			for (int i = 0; i < GearRatio.Length; i ++ ) {
				if (BackRightWheel.rpm * GearRatio[i] < MaxEngineRPM ) {
					AppropriateGear = i;
					break;
				}
			}
			
			CurrentGear = AppropriateGear;
		}
		
		else if ( EngineRPM <= MinEngineRPM ) {
			
			print ("<<<<EngineRPM <= MinEngineRPM: " + EngineRPM + " w " + MinEngineRPM + " gear: " + CurrentGear + " RPM*GerRatio: " + (BackLeftWheel.rpm * GearRatio[CurrentGear]));
			
			AppropriateGear = CurrentGear;
			
			for (int j = GearRatio.Length-1; j >= 0; j -- ) {
				if (BackRightWheel.rpm * GearRatio[j] > MinEngineRPM ) {
					AppropriateGear = j;
					break;
				}
			}
			
			CurrentGear = AppropriateGear;
		}
	}

	/// <summary>
	/// Fixed thresholds, for example an EngineRPM of 550 gives gear 2.
	/// </summary>
	void ShiftGearz()
	{
		if (EngineRPM > 600) {
			CurrentGear = 3;
			return;
		} else if (EngineRPM > 500){
			CurrentGear = 2;
			return;
		} else if (EngineRPM > 400){
			CurrentGear = 1;
			return;
		} else {
			CurrentGear = 0;
			return;
		}
	}

	void checkNetwork()
	{
		// Sets block only when networked without an opponent. Update clears it once
		// MultiplayerSetup.haveOpp turns true.
		if (Network.isClient || Network.isServer) {
			if(!MultiplayerSetup.haveOpp)
			{
				block = true;
			}
		}
	}
	
	public void ShowMessage(string textinfo){
		print ("flip????/");
		// The prefab is placed at the origin and sent "Display". SendMessage logs an error if
		// nothing receives it.
		Object prefabe = Resources.Load("Prefabs/floatingText");
		GameObject floatingText = Instantiate(prefabe, Vector3.zero, Quaternion.identity) as GameObject;
		floatingText.SendMessage("Display", textinfo);
	}
	
	private IEnumerator CoinCreate(Vector3 pos)
	{
		// Casts down from height 70 at 10 units past the last coin. A hit on a non-coin spawns a
		// random coin 2 above the ground and moves p there. A miss, or a hit on a coin, leaves p
		// unchanged, so the same x is tried again.
		p = pos;
		randomX = Random.Range(0, coinsPrefabs.Length);
		
		if(coinslevel < coinsPerLevel)
		{
			RaycastHit hit;
			if (Physics.Raycast(new Vector3(p.x+10, 70, 0), -Vector3.up, out hit)) 
			{
				// Places at most one fuel can per run of coin placement while fuel is under 60.
				// setFuel clears only when the quota is met.
				if(fuel < 60 && !setFuel)
				{
					GameObject fuelGO=(GameObject)Instantiate(Resources.Load("Prefabs/Fuel"));
					fuelGO.transform.position = hit.point+new Vector3(0f, 3.5f, 0f);
					setFuel=true;
				}
				if(!hit.collider.gameObject.transform.name.Contains("Coin"))
				{
					InstantCoin = (GameObject)GameObject.Instantiate(coinsPrefabs[(int)randomX]);
					InstantCoin.transform.position = hit.point + new Vector3(0, 2, 0);
					p = hit.point;
					coins ++;
					coinslevel += InstantCoin.GetComponent<Coins>().valoare;
				}
			}
			
			yield return new WaitForSeconds (0.1f);
			// Each run ends after starting the next, so only one chain is active at a time.
			StartCoroutine(CoinCreate (p));
		}
		else
		{
			setFuel = false;
			startCoroutine = false;
			StopCoroutine("CoinCreate");
		}
	}

	private int coins;
	private bool setFuel=false;
	/// <summary>
	/// Holds the same values, in the same order, as the coinsPrefabs slots.
	/// </summary>
	private int[] valori = { 5, 10, 20, 30, 50, 100, 200, 50, 100, 200, 50, 100, 200, 50};
	public GameObject[] coinsPrefabs;

	/// <summary>
	/// Static, so one flag covers every instance. Update sets it, and CoinCreate clears it when the
	/// quota is met.
	/// </summary>
	public static bool startCoroutine=false;

	private Vector3 p;
	private float random;
	private GameObject InstantCoin;
	private GameObject Coin_;
	private float randomX;
	void HeadMove(){
	}
}
