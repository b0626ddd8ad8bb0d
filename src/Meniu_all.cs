/*
 * Runs the game's front-end menu. OnGUI redraws the screen chosen by the static meniulevel every
 * frame: 0 main, 1 vehicle carousel, 2 world carousel, 3 level list, 4 upgrades, 5 saved editor
 * maps, 6 settings, 7 game mode. Update turns touch and arrow-key input into the carousel scroll
 * state those screens read. Coins and the lock and upgrade state of every car and scene come from
 * one delimited PlayerPrefs string in readPrefs and are saved back by writePrefs. Unlock,
 * coin-store and purchase dialogs are overlays driven by shared flags; real-money buys go through
 * Play Games sign-in and then billing events.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

public class Meniu_all : MonoBehaviour
{
	// Variabile pentru Dynamic I/O
	public static bool DidInit = false;

	// Variabile pentru Meniu
	#region meniu variables
	Texture2D Back_1;
	/// <summary>
	/// Index of the screen OnGUI draws. Being static, it keeps its value when the menu scene is
	/// reloaded with Application.LoadLevel.
	/// </summary>
	public static int meniulevel = 0;
	/// <summary>
	/// One sixteenth of the screen width; nearly every menu rectangle is measured in these units,
	/// so a 1024-pixel-wide screen gives 64-pixel steps.
	/// </summary>
	public static float screenw;
	/// <summary>
	/// One sixteenth of the screen height, the vertical layout unit that pairs with screenw.
	/// </summary>
	public static float screenh;
	/// <summary>
	/// Left offset for texts, chosen in Start from the screen width and aspect ratio.
	/// </summary>
	public static float textsPosX;

	/// <summary>
	/// Carousel index of the chosen vehicle; on the default layout index 10 is the buy-all-cars
	/// entry that readPrefs appends.
	/// </summary>
	public static int carSelected = 0;
	/// <summary>
	/// Carousel index of the chosen world; on the default layout index 7 is the buy-all-worlds
	/// entry.
	/// </summary>
	public static int sceneSelected = 0;
	public static int levelSelected = 0;
	#endregion
	
	public Texture2D Tex;

	private float posy;
	private float posx;
	private float posxMenu;
	private float posyMenu;
	/// <summary>
	/// Index of the carousel item currently under the centre. Move_Slide snaps the scroll offset to
	/// it when the finger lifts, and the navigation buttons reset it to the stored selection of the
	/// screen they open.
	/// </summary>
	public static int PosVeh;
	private bool touchend;
	/// <summary>
	/// Horizontal scroll offset of the carousels in pixels. It stays between 0 and minus (count -
	/// 1) * 5.5 * screenw, so item i sits exactly at the centre when it equals -5.5 * screenw * i.
	/// </summary>
	private float distance_touch=0;
	private float time_touch = 0;

	private bool queryCar = false;
	
	/// <summary>
	/// Vehicle list that readPrefs rebuilds and passes to Staticinfo. It is static, so it outlives
	/// a scene reload and has to be cleared before each rebuild.
	/// </summary>
	public static ArrayList cars=new ArrayList();
	public static ArrayList scenes=new ArrayList();

	/// <summary>
	/// When set, BuyCoins is drawn over whatever screen is showing, and Meniu_Main disables its own
	/// buttons.
	/// </summary>
	public static bool showBuyCoins = false;
	/// <summary>
	/// When set, the world carousel selects lastPlayedLevel once and then clears the flag.
	/// </summary>
	public static bool fromGame = false;
	public static int lastPlayedLevel = 0;

	/// <summary>
	/// Set together with pop to replace the menu with the coin store in OnGUI.
	/// </summary>
	private bool querycoins = false;
	/// <summary>
	/// While set, OnGUI draws the current screen with input disabled and paints the QueryUnlock
	/// dialog on top.
	/// </summary>
	private bool queryunlock = false;
	
	private bool once=false;
	private bool donce=false;
	/// <summary>
	/// Switches OnGUI from the normal screens to the full-screen car purchase or coin store
	/// dialogs.
	/// </summary>
	private bool pop=false;
	
	/// <summary>
	/// True means sound effects are muted; the tap-sound source's mute is set straight from this
	/// value.
	/// </summary>
	public static bool sound=false;
	/// <summary>
	/// True means music is muted; the main camera's audio source is muted with this value.
	/// </summary>
	public static bool music=false;
	
	public static int coins=0;
	
	public GUIStyle coinsStyle;
	Car carToQuery = null;
	int carToQueryIndex;
	public GUIStyle labelStyle;
	public GUIStyle descriptionStyle;
	public GUIStyle needMoreMoneyStyle;

	/// <summary>
	/// Set while a finger is moving so that tile taps during a drag do not count as selections;
	/// cleared when a new touch begins or all fingers lift.
	/// </summary>
	private bool touchswype;
	
	public int carsCount=0;

	bool loading= false;
	
	bool mustShowLeaderboards = false;

	/// <summary>
	/// Callback that only logs a non-null error.
	/// </summary>
	void completionHandler(string error, System.Object result) 
	{
		
		if( error != null )
		{
			UnityEngine.Debug.LogError( error );
		}
	}

	#region resLoad

	bool adStatus;
	/// <summary>
	/// Index of a product waiting for sign-in to finish, or -1 when none is waiting. The index is
	/// the product's position in the SKU array in billingSupportedEvent, from 0 for all cars to 8
	/// for no ads.
	/// </summary>
	int purchaseid=-1;
	Texture2D Bk, BTnext, BTplay2, BTback, BTplay, BTgamecenter, BTfacebook, BTcoins, BTcrate, BTsettings, BTmoregames,
	BTAlexnext, BK_alb, BTBackCoin,upgradeNowBtn, BTmain, BTgetcoins, BTAlexback, BkSettings, Select_car, BkSelect,
	Select_location, BTLock, bk_select_cadru, Select_upgrade, nav1, nav2, nav3, cadru_flip, BTCoin, BTMusic, BTSound,
	unlock_and_play_next_lvl, get_new_car_or_bike, get_all_cars, unlock_and_play_all, free_coins, multiplayer, load_custom_map,
	editor, touch_editor, line_empty, line_green, line_orange, line_yellow, line_red, distance_icon, music_icon, music_off_icon,
	sound_icon, sound_off_icon, upgrade_now, cadru_simplu2, cadru_simplu3, get_coins_but, background_50, restore, get_coins_simplu, loadingScreen,
	singleButSel, singleButUnSel, multiButSel, multiButUnSel, gameTypeBack, startMultiplayerGame, newGamecenterTex, noAdsMenu, noAdsGame;
	public GUIStyle coins_1, coins_2, coins_3, coins_4, coins_5;
	public GUIStyle singleButStyle, multiButStyle;
	public static Texture2D background_75,cadru_simplu,cancel,single_coin,get_it;

	public GUIStyle CarsBk;
	public GUIStyle MENIU_btn;

	/// <summary>
	/// Loads every menu texture from Resources by path, sets the mode-button art to show single
	/// player as chosen, and stores the game mode as single. Start calls this, so each menu load
	/// begins in single-player mode.
	/// </summary>
	void Ress()
	{
		// Back COIN
		BTBackCoin = (Texture2D)Resources.Load("Grafica/Meniu/Get_Coins/done");
		BK_alb = (Texture2D)Resources.Load("Grafica/Meniu/Masini/CadruAlb");

		Bk = (Texture2D)Resources.Load("jeep spash screen free");

		
		// Main Menu
		BTcoins=(Texture2D)Resources.Load("Grafica/Meniu/Main/Coins");
		BTplay=(Texture2D)Resources.Load("Grafica/Meniu/Main/Play");
		BTcrate=(Texture2D)Resources.Load("Grafica/Meniu/Main/Crate");
		BTmoregames=(Texture2D)Resources.Load("Grafica/Meniu/Main/Moregames");
		BTsettings=(Texture2D)Resources.Load("Grafica/Meniu/Main/Settings");
		multiplayer=(Texture2D)Resources.Load("Grafica/Meniu/Main/multiplayer");
		load_custom_map=(Texture2D)Resources.Load("Grafica/Meniu/Main/load_custom_map");
		editor=(Texture2D)Resources.Load("Grafica/Meniu/Main/editor");
		touch_editor=(Texture2D)Resources.Load("Grafica/Meniu/Main/touch_editor");
		free_coins=(Texture2D)Resources.Load("Grafica/Meniu/Main/free_coins");
		BTgamecenter=(Texture2D)Resources.Load("Grafica/Meniu/Main/Gamecenter");


		BTmain=(Texture2D)Resources.Load("Grafica/Meniu/Select/Main");
		BTgetcoins=(Texture2D)Resources.Load("Grafica/Meniu/Select/Getcoins");
		BTnext=(Texture2D)Resources.Load("Grafica/Meniu/Select/Next");
		BTplay2=(Texture2D)Resources.Load("Grafica/Meniu/Select/Play");
		BTback=(Texture2D)Resources.Load("Grafica/Meniu/Select/Back");

		nav1=(Texture2D)Resources.Load("Grafica/Meniu/Select/navbar1");
		nav2=(Texture2D)Resources.Load("Grafica/Meniu/Select/navbar2");
		nav3=(Texture2D)Resources.Load("Grafica/Meniu/Select/navbar3");
		BkSelect=(Texture2D)Resources.Load("Grafica/Meniu/Select/select_bk");
		Select_car=(Texture2D)Resources.Load("Grafica/Meniu/Select/select_car");
		BTLock=(Texture2D)Resources.Load("Grafica/Meniu/Select/lock");
		bk_select_cadru=(Texture2D)Resources.Load("Grafica/Meniu/Select/bk_select_cadru");
		Select_location=(Texture2D)Resources.Load("Grafica/Meniu/Select/Select_location");

		Select_upgrade=(Texture2D)Resources.Load("Grafica/Meniu/Select/Select_upgrade");

		cadru_flip=(Texture2D)Resources.Load("Grafica/Meniu/Select/cadru_flip");
	


		// Settings
		BTCoin=(Texture2D)Resources.Load("Grafica/Meniu/Main/coin");
		BkSettings=(Texture2D)Resources.Load("Grafica/Meniu/Settings/settings_simplu");
		BTMusic=(Texture2D)Resources.Load("Grafica/Meniu/Settings/music"); 
		BTSound=(Texture2D)Resources.Load("Grafica/Meniu/Settings/sound");


		// Unlocker
		unlock_and_play_next_lvl=(Texture2D)Resources.Load("Grafica/Hud/game_over/unlock_and_play_next_lvl");

	
		get_new_car_or_bike=(Texture2D)Resources.Load("Grafica/Hud/pause/get_new_car_or_bike");
		get_all_cars=(Texture2D)Resources.Load("Grafica/Hud/pause/get_all_cars");
		unlock_and_play_all=(Texture2D)Resources.Load("Grafica/Hud/pause/unlock_and_play_all");

		// UPGRADES
		line_empty=(Texture2D)Resources.Load("Grafica/Meniu/Upgrades/line_empty");
		line_green=(Texture2D)Resources.Load("Grafica/Meniu/Upgrades/line_green");
		line_orange=(Texture2D)Resources.Load("Grafica/Meniu/Upgrades/line_orange");
		line_yellow=(Texture2D)Resources.Load("Grafica/Meniu/Upgrades/line_yellow");
		line_red=(Texture2D)Resources.Load("Grafica/Meniu/Upgrades/line_red");

		distance_icon=(Texture2D)Resources.Load("Grafica/Meniu/Icons/distance_icon");
		music_icon=(Texture2D)Resources.Load("Grafica/HUD/Icons/music_icon");
		music_off_icon=(Texture2D)Resources.Load("Grafica/HUD/Icons/music_off_icon");
		restore=(Texture2D)Resources.Load("Grafica/HUD/Icons/restore");
		sound_icon=(Texture2D)Resources.Load("Grafica/HUD/Icons/sound_icon");
		sound_off_icon=(Texture2D)Resources.Load("Grafica/HUD/Icons/sound_off_icon");
		cadru_simplu = (Texture2D)Resources.Load("Grafica/Meniu/Unlock/cadru_simplu");
		cancel = (Texture2D)Resources.Load("Grafica/Meniu/Unlock/cancel");
		get_it = (Texture2D)Resources.Load("Grafica/Meniu/Unlock/get_it");
		newGamecenterTex = (Texture2D)Resources.Load("Grafica/Meniu/NewButtons/Gamecenter");
		noAdsMenu = (Texture2D)Resources.Load("Grafica/Meniu/NewButtons/NoAdsMenu");
		noAdsGame = (Texture2D)Resources.Load("Grafica/Meniu/NewButtons/NoAdsGame");
		upgrade_now=(Texture2D)Resources.Load("Grafica/Meniu/Unlock/upgrade_now");
		cadru_simplu2=(Texture2D)Resources.Load("Grafica/Meniu/Unlock/cadru_simplu2");
		cadru_simplu3=(Texture2D)Resources.Load("Grafica/Meniu/Unlock/cadru_simplu3");
		get_coins_but=(Texture2D)Resources.Load("Grafica/Meniu/Unlock/get_coins_but");
		background_75=(Texture2D)Resources.Load("Grafica/Meniu/Unlock/background_75");
		background_50=(Texture2D)Resources.Load("Grafica/Meniu/Unlock/background_50");

		loadingScreen=(Texture2D)Resources.Load("Grafica/Meniu/Main/Loading");
		get_coins_simplu=(Texture2D)Resources.Load("Grafica/Meniu/Get_Coins/get_coins_simplu");
		single_coin=(Texture2D)Resources.Load("Grafica/Meniu/Get_Coins/coin");
		upgradeNowBtn=(Texture2D)Resources.Load("Grafica/Meniu/Unlock/upgrade_now");
		
		startMultiplayerGame = (Texture2D)Resources.Load("Grafica/MultiplayerButtons/multiplayer_main");
		singleButUnSel=(Texture2D)Resources.Load("Grafica/MultiplayerButtons/singleplayer");
		singleButSel=(Texture2D)Resources.Load("Grafica/MultiplayerButtons/singleplayer clicked");
		multiButUnSel = (Texture2D)Resources.Load("Grafica/MultiplayerButtons/multiplayer");
		multiButSel = (Texture2D)Resources.Load("Grafica/MultiplayerButtons/multiplayer clicked");
		gameTypeBack = (Texture2D)Resources.Load("Grafica/MultiplayerButtons/game mode");

		singleButStyle.normal.background = singleButSel;
		multiButStyle.normal.background = multiButUnSel;
		
		PlayerPrefs.SetString("gameMode","single");
	}
	/// <summary>
	/// Drops the menu's texture references and unloads a few assets before a game scene is loaded.
	/// loadingScreen is not cleared, so the loading image can still be drawn after this runs.
	/// </summary>
	void Ress2()
	{
		// Back COIN
		BTBackCoin = null;
		BK_alb = null;
		Bk = null;
		BTcoins = null;

		
		// Main Menu
		BTplay = null;
		BTcrate = null;
		BTmoregames = null;
		BTsettings = null;
		multiplayer = null;
		load_custom_map = null;
		editor = null;
		touch_editor = null;
		free_coins = null;
		BTgamecenter = null;


		BTmain  = null;
		BTgetcoins  = null;
		BTnext  = null;
		BTback  = null;

		nav1  = null;
		nav2  = null;
		nav3  = null;
		BkSelect  = null;
		Select_car  = null;
		BTLock  = null;
		bk_select_cadru  = null;
		Select_location  = null;

		Select_upgrade  = null;

		cadru_flip  = null;

		// Settings
		BTCoin  = null;
		BkSettings  = null;
		BTMusic  = null;
		BTSound  = null;


		// Unlocker
		unlock_and_play_next_lvl  = null;

		
		get_new_car_or_bike  = null;
		get_all_cars  = null;
		unlock_and_play_all  = null;

		// UPGRADES
		line_empty  = null;
		line_green  = null;
		line_orange  = null;
		line_yellow  = null;
		line_red  = null;

		distance_icon  = null;
		music_icon  = null;
		music_off_icon  = null;
		sound_icon  = null;
		sound_off_icon  = null;
		upgrade_now  = null;

		cadru_simplu2  = null;
		cadru_simplu3  = null;
		get_coins_but  = null;
		background_50  = null;
		get_coins_simplu  = null;
		
		upgradeNowBtn = null;
		
		Resources.UnloadAsset(cadru_simplu);
		Resources.UnloadAsset(background_75);
		Resources.UnloadAsset(selectedCarTex);
		Resources.UnloadAsset(cancel);
		Resources.UnloadAsset(single_coin);
		
		Resources.UnloadAsset(get_it);
	}
	#endregion

	#region plugin actions
	/// <summary>
	/// Hooks sign-in and billing events while the menu is enabled. OnDisable removes the same
	/// handlers, so a destroyed menu receives no more events.
	/// </summary>
	void OnEnable() {
		// Play Game Services
		GPGManager.authenticationSucceededEvent += authenticationSucceeded;
		GPGManager.authenticationFailedEvent += authenticationFailed;

		// Google params
		GoogleIABManager.billingSupportedEvent += billingSupportedEvent;
		// Both PurchaseSucced and purchaseSuccededMain handle the same success event: the first
		// applies the purchase, the second only logs it.
		GoogleIABManager.purchaseSucceededEvent += PurchaseSucced;
		GoogleIABManager.queryInventoryFailedEvent += queryInventoryFailed;
		GoogleIABManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
		GoogleIABManager.purchaseSucceededEvent += purchaseSuccededMain;
		GoogleIABManager.purchaseFailedEvent += purchaseFailedMain;
		
		GetAdsStatus();
	}
	
	void OnDisable() {
		// Play Game Services
		GPGManager.authenticationSucceededEvent -= authenticationSucceeded;
		GPGManager.authenticationFailedEvent -= authenticationFailed;

		// Google params
		GoogleIABManager.billingSupportedEvent -= billingSupportedEvent;
		GoogleIABManager.purchaseSucceededEvent -= PurchaseSucced;
		GoogleIABManager.queryInventoryFailedEvent -= queryInventoryFailed;
		GoogleIABManager.queryInventorySucceededEvent -= queryInventorySucceededEvent;
		GoogleIABManager.purchaseSucceededEvent -= purchaseSuccededMain;
		GoogleIABManager.purchaseFailedEvent -= purchaseFailedMain;
	}

	#endregion

	#region String
	string buydone;
	float sizeX;
	float sizeY;
	#endregion
	
	public GameObject Storekit;
	public GameObject Tapjoy;
	public GameObject Charboost;
	
	GameObject mmSfx;
	AudioClip tap;

	#region Awake Start
	/// <summary>
	/// Keeps the screen awake, restores the mute settings, and builds a hidden object with an
	/// AudioSource for tap sounds. It also starts the ad, analytics and Play Games plugins. Billing
	/// is started here only if the player is already signed in; otherwise authenticationSucceeded
	/// starts it.
	/// </summary>
	void Awake()
	{
		Screen.sleepTimeout=SleepTimeout.NeverSleep;
		adStatus = true;
		
		GetAdsStatus();

		// Scale factors against a 1024 x 768 layout, used by the multiplayer and game-mode screens
		// that are placed in reference pixels.
		sizeX = Screen.width / 1024.0f;
		sizeY = Screen.height / 768.0f;
		
		// Settings are stored as the strings that bool.ToString produces in Meniu_6 and default to
		// "false", meaning unmuted.
		sound=bool.Parse(PlayerPrefs.GetString("sound", "false"));
		music=bool.Parse(PlayerPrefs.GetString("music", "false"));
		Camera.mainCamera.audio.mute=music;
		
		mmSfx= new GameObject();
		mmSfx.AddComponent("AudioSource");
		mmSfx.audio.playOnAwake=false;
		mmSfx.audio.mute=sound;
		tap = (AudioClip) Resources.Load("Sounds/Button Tap");

		PlayGameServices.enableDebugLog(true);
		
		ChartboostAndroid.init("CHARTBOOST_APP_ID", "CHARTBOOST_APP_SIGNATURE", true);

		ChartboostAndroid.cacheMoreApps();
		ChartboostAndroid.cacheInterstitial(CBLocation.Default);

		FlurryAndroid.onStartSession("FLURRY_API_KEY", false, false);
		
		mustShowLeaderboards = false;

		// Google params
		if (PlayGameServices.isSignedIn())
		{
			GoogleIAB.init("GOOGLE_PLAY_LICENSE_KEY");
		}
		
		purchaseid = -1;
	}
	#endregion

	#region play_game_services_event_handler
	/// <summary>
	/// After a successful sign-in, starts billing so that billingSupportedEvent can query inventory
	/// and finish any waiting purchase. If the leaderboard button caused the sign-in, it submits
	/// the stored score and opens the leaderboards.
	/// </summary>
	void authenticationSucceeded(string result)
	{
		Debug.Log("Authentication succeded with result:" + result );
		
		GoogleIAB.init("GOOGLE_PLAY_LICENSE_KEY_2");
		if (mustShowLeaderboards)
		{
			mustShowLeaderboards=false;
			PlayGameServices.submitScore("LEADERBOARD_ID", (int)PlayerPrefs.GetFloat("score",0));
			PlayGameServices.showLeaderboards();
		}
		
	}
	
	void authenticationFailed(string result)
	{
		Debug.Log("Authentication failed with result:" + result );
		// A failed sign-in drops the waiting purchase and the leaderboard request, so the next
		// button press starts over.
		mustShowLeaderboards=false;
		purchaseid=-1;
	}
	#endregion

	#region Google play events
	
	/// <summary>
	/// Asks the store about every known product. The order of this array sets the meaning of
	/// purchaseid: index 0 all cars, 1 all worlds, 2 to 6 the coin packs, 7 checkpoint, 8 no ads.
	/// </summary>
	void billingSupportedEvent()
	{
		string[] skuArray = {
			"hill_racing_free_all_cars",
			"hill_racing_free_all_worlds",
			"hill_racing_free_coin117",
			"hill_racing_free_coin242",
			"hill_racing_free_coin32",
			"hill_racing_free_coin502",
			"hill_racing_free_coin57",
			"hill_racing_free_checkpoint"
			,"hill_racing_free_no_ads"};
		GoogleIAB.queryInventory( skuArray );
		
		
		Debug.Log("Query inventory success  "+skuArray.Length);
	}

	/// <summary>
	/// Completes a purchase that was waiting for sign-in, then reapplies the permanent purchases
	/// the store reports as owned. This is how removed ads and unlocked cars and worlds come back
	/// after reinstalling.
	/// </summary>
	void queryInventorySucceededEvent( List<GooglePurchase> purchases, List<GoogleSkuInfo> skus )
	{
		Debug.Log("queryInventorySucceededEvent "+purchases.Count+" SKUS: "+skus.Count);
		
		switch (purchaseid) {
		case 0:
			GoogleIAB.purchaseProduct("hill_racing_free_all_cars");
			break;
		case 1:
			GoogleIAB.purchaseProduct("hill_racing_free_all_worlds");
			break;
		case 2:
			GoogleIAB.purchaseProduct("hill_racing_free_coin117");
			break;
		case 3:
			GoogleIAB.purchaseProduct("hill_racing_free_coin242");
			break;
		case 4:
			GoogleIAB.purchaseProduct("hill_racing_free_coin32");
			break;
		case 5:
			GoogleIAB.purchaseProduct("hill_racing_free_coin502");
			break;
		case 6:
			GoogleIAB.purchaseProduct("hill_racing_free_coin57");
			break;
		case 7:
			GoogleIAB.purchaseProduct("hill_racing_free_checkpoint");
			break;
		case 8:
			GoogleIAB.purchaseProduct("hill_racing_free_no_ads");
			break;
		default:			
			break;
		}
		// Cleared after one attempt, so a later inventory query does not buy the same product
		// again.
		purchaseid = -1;
		
		foreach( var purchase in purchases )
		{
			Debug.Log("Purchase:"+purchase.productId);
			
			switch (purchase.productId) 
			{
			case "hill_racing_free_no_ads":
				defines.removeAds=true;
				PlayerPrefs.SetInt("AdsStatus", 1);
				break;
			case "hill_racing_free_all_cars":
				Staticinfo.unlockAllCars();
				break;
			case "hill_racing_free_all_worlds":
				Staticinfo.unlockAllScenes();
				break;
			default:
				break;
			}
		}
	}

	void queryInventoryFailed( string error )
	{
		Debug.Log("Query inventory failed reason: "+error);
	}

	void purchaseFailedMain( string error )
	{
		Debug.Log("FAILED TO PURCHASE : "+error);
	}

	void purchasewaitingMain( string str1, string str2)
	{
		Debug.Log("waiting: "+str1+" ; "+str2);
	}
	
	void purchaseSuccededMain( GooglePurchase purchase )
	{
		Debug.Log("We bought "+purchase.packageName+" with id "+purchase.productId);
	}

	/// <summary>
	/// Applies a completed purchase. Permanent items unlock content or turn off ads and close the
	/// unlock dialog. Coin packs add to both coin counters, save progress, and consume the product
	/// so it can be bought again. For example, the coin57 pack adds 55000 coins.
	/// </summary>
	void PurchaseSucced(GooglePurchase pTemp)
	{
		switch (pTemp.productId)
		{
		case "hill_racing_free_no_ads":
			PlayerPrefs.SetInt("AdsStatus", 1);
			defines.removeAds=true;
			break;
		case "hill_racing_free_all_cars":
			Staticinfo.unlockAllCars();
			queryunlock=false;
			break;
		case "hill_racing_free_all_worlds":
			Staticinfo.unlockAllScenes();
			queryunlock=false;
			break;
		case "hill_racing_free_coin32":
			coins+=30000;
			
			DataStatic.coin_Hit +=30000;
			writePrefs();
			GoogleIAB.consumeProduct("hill_racing_free_coin32");
			break;
		case "hill_racing_free_coin57":
			coins+=55000;
			
			DataStatic.coin_Hit +=55000;
			writePrefs();
			GoogleIAB.consumeProduct("hill_racing_free_coin57");
			break;
		case "hill_racing_free_coin117":
			coins+=115000;
			
			DataStatic.coin_Hit +=115000;
			writePrefs();
			GoogleIAB.consumeProduct("hill_racing_free_coin117");
			break;
		case "hill_racing_free_coin242":
			coins+=240000;
			
			DataStatic.coin_Hit +=240000;
			writePrefs();
			GoogleIAB.consumeProduct("hill_racing_free_coin242");
			break;
		case "hill_racing_free_coin502":
			coins+=500000;
			
			DataStatic.coin_Hit +=500000;
			writePrefs();
			GoogleIAB.consumeProduct("hill_racing_free_coin502");
			break;
		default:
			break;
		}
	}

	/// <summary>
	/// Buys right away when signed in and no other purchase is waiting. Otherwise it records the
	/// local product index, but only if nothing is already waiting, and starts sign-in; the
	/// purchase is then made in queryInventorySucceededEvent. When signed in with a purchase still
	/// waiting, the call does nothing.
	/// </summary>
	void tryToBuyProduct(string purchaseId, int myLocalProductIndex) {
		if (PlayGameServices.isSignedIn())
		{
			if (purchaseid == -1)
			{
				GoogleIAB.purchaseProduct(purchaseId);
			}
		}
		else
		{
			if (purchaseid == -1)
				purchaseid=myLocalProductIndex;
			
			PlayGameServices.authenticate();
		}
	}

	#endregion
	
	#region ADs & their codenames

	/// <summary>
	/// Turns the stored AdsStatus flag into defines.removeAds; 0 or a missing key means ads are
	/// shown.
	/// </summary>
	void GetAdsStatus()
	{
		if (PlayerPrefs.GetInt("AdsStatus", 0) == 0)
		{
			defines.removeAds=false;
		}
		else
		{
			defines.removeAds=true;
		}
	}

	#endregion
	
	
	/// <summary>
	/// Initialises multiplayer once per application run, guarded by defines.initOnlyOnce because
	/// this scene is reloaded. It then sizes fonts and layout units, loads textures and progress,
	/// and picks the mute icons.
	/// </summary>
	void Start ()
	{
		if (!defines.initOnlyOnce)
		{
			NextperManager.initNextpeer("NEXTPEER_GAME_KEY");
			NextperManager.initTournaments();
			defines.initOnlyOnce = true;
		}
		labelStyle.fontSize=(int)(45*sizeY);
		Ress();

		screenw=Screen.width/16f;
		screenh=Screen.height/16f;
		if (Screen.width>=1024)
		{
			descriptionStyle.font=(Font)Resources.Load("Grafica/Hud/Fonturi/Barthowheel40");
			needMoreMoneyStyle.font=(Font)Resources.Load("Grafica/Hud/Fonturi/Barthowheel28");
			needMoreMoneyStyle.alignment=TextAnchor.MiddleCenter;
			textsPosX=screenw;
		}
		else
		{
			textsPosX=screenw+7f;
		}

		// An aspect ratio that rounds to 1.778 is 16:9; those screens get a wider text offset and
		// a larger title font.
		if ((float)Math.Round(Camera.mainCamera.aspect, 3)==1.778f)
		{
			textsPosX=screenw+20f;
			labelStyle.font=(Font)Resources.Load("Grafica/Hud/Fonturi/Barthowheel70");
		}
		
		posx=screenw*5;
		posy=screenh*5;

		// Writing straight after reading saves the defaults built on a first run, so the next read
		// finds a stored string.
		readPrefs();
		writePrefs();
		
		ReadCMaps();
		if (!music)
		{
			curMusic=music_icon;
		}
		else
		{
			curMusic=music_off_icon;
		}
		if (!sound)
		{
			curSound=sound_icon;
		}
		else
		{
			curSound=sound_off_icon;
		}
	}
	
		/// <summary>
		/// Opens the multiplayer dashboard on the tournament matching the selected world index.
		/// </summary>
		void startNextpeer()
		{
			NextperManager.selectTournament(sceneSelected);
			NextperManager.LaunchDashboard();
		}

	void OnApplicationEnter()
	{
		
	}
	
	#region in app purchase
	void inAppPurchase()
	{
		
	}
	/// <summary>
	/// Unlocks all cars or all worlds for the two product ids it knows; any other id is only
	/// printed.
	/// </summary>
	void Unlock(string id)
	{
		print("IDIDIDIDID:   "+id);
		if (id == "Hill_Climb_Cars")
		{
			Staticinfo.unlockAllCars();
		}
		if (id == "Hill_Climb_Worlds")
		{
			Staticinfo.unlockAllScenes();
		}
	}
	
	#endregion
	/// <summary>
	/// Reloads the menu scene when multiplayer asks to return to it, then runs carousel input only
	/// on the three carousel screens.
	/// </summary>
	void Update()
	{
		if (NextperManager.returnToMenu)
		{
			NextperManager.returnToMenu = false;
			Application.LoadLevel(Application.loadedLevel);
		}
		inAppPurchase();
		if (meniulevel==1 || meniulevel==2 || meniulevel==3)
		{
			Move_Slide();
		}
	}
	
	/// <summary>
	/// Moves the carousel and works out which item is centred. Arrow keys step PosVeh directly.
	/// Each touch adds its horizontal delta to posxMenu within the range for the screen's item
	/// count. When no finger is down, posxMenu snaps to the centred item.
	/// </summary>
	void Move_Slide()
	{
		if (Input.GetKey(KeyCode.LeftArrow))
		{
			PosVeh--;
		}
		if (Input.GetKey(KeyCode.RightArrow))
		{
			PosVeh++;
		}
		foreach(Touch touch in Input.touches)
		{
			// Item counts match the lists readPrefs builds by default: 10 cars plus the buy-all
			// entry gives 11, and 7 worlds plus the buy-all entry gives 8.
			int CarsNum=0;
			if (meniulevel==1)
			{
				CarsNum=11;
			}
			else if (meniulevel==3)
			{
				CarsNum=10;
			}
			else if (meniulevel==2)
			{
				CarsNum=8;
			}
			
			if (posxMenu+touch.deltaPosition.x <= 0)
			{
				// Lower bound of the scroll. With 11 items and screenw 64 it is -(10 * 352 - 0.5),
				// so the last item can be scrolled exactly to the centre.
				if ((posxMenu+touch.deltaPosition.x) >= (-((CarsNum-1)*screenw*5.5f-0.5f)))
				{
					posxMenu+=touch.deltaPosition.x;
				}
			}
			
				for(int i = 0;i<CarsNum;i++)
				{
					posx= screenw*5;
					posy= screenh*5;
					
					// posx / 2 is 2.5 * screenw, so an item's centre reduces to 5.5 * screenw * (i
					// + 1) + posxMenu and the reference reduces to 5.5 * screenw. Example: screenw
					// 64, posxMenu -704 puts item 2 at 1056 - 704 = 352, which is the reference,
					// so PosVeh becomes 2.
					float posTemp = 8*screenw*(i+1)+posxMenu-posx/2*(i+1);
					float NewPosTemp = 8*screenw-posx/2;
					// The window is 2.5 * screenw either side of the centre and items are 5.5 *
					// screenw apart, so at most one item matches.
					if (posTemp > NewPosTemp-posx/2 &&
					    posTemp < NewPosTemp+posx/2 )
					{
						PosVeh = i;
					}
				}
			Debug.Log("TouchPhase:" + touch.phase);
			if(touch.phase != TouchPhase.Began)
			{
				// After the first frame of a touch, any movement over one pixel or a frame longer
				// than 0.05 s counts as a drag.
				if( Math.Abs(touch.deltaPosition.x) > 1f || touch.deltaTime > 0.05f)
				{
					touchswype = true;
				}
			}
			else
			{
				touchswype = false;				
			}
		}
		
		if (Input.touchCount > 0)
		{
			touchend=false;
		}
		else
		{
			touchend=true;
		}
		
		if (touchend)
		{
			if (touchswype)
			{
				touchswype = false;
			}
			// Snap back to the centred item. The tile drawn there reaches size exactly 1.5, which
			// is what the menu screens use to record the selection.
			if(posxMenu != -PosVeh*screenw*5.5f)
			{
				posxMenu=-PosVeh*screenw*5.5f;
			}
		}
	}
	
	/// <summary>
	/// Vertical counterpart of the carousel scroll, keeping posyMenu between 0 and -(9 * 5.5 *
	/// screenh - 0.5).
	/// </summary>
	void Move_Vertical()
	{
		foreach(Touch touch in Input.touches)
		{
			if(posyMenu+touch.deltaPosition.y <= 0)
			{
				if (posyMenu + touch.deltaPosition.y >= -(9*screenh*5.5f-0.5f))
				{
					posyMenu+=touch.deltaPosition.y;
				}
			}
		}
	}
	
	/// <summary>
	/// Draws one frame of the menu. While loading, only the loading image is drawn. While pop is
	/// set, the car or coin dialog replaces the screens. Otherwise the current screen is drawn,
	/// disabled under an open unlock dialog, with the dialog on top. The coin counter and a
	/// requested coin store are added last so they appear above the rest.
	/// </summary>
	void OnGUI()
	{
		if (!loading)
		{
			if (meniulevel!=0)
			{
				// Leaving the main screen resets the once-per-visit ad flag, so the next return to
				// the main screen shows an ad again.
				oncepershow=false;
			}
			if (!pop)
			{
				// GUI.enabled is set false before the screen is drawn and true again before the
				// dialog, so only the dialog's buttons react.
				if (queryunlock)
				{
					GUI.enabled=false;
				}
				if(meniulevel==0)
				{
					Meniu_Main();
					
					if (!oncepershow && !NextperManager.isDashboardActive)
					{
						print("show");
						showAd();
						oncepershow = true;
					}
				}
				else if (meniulevel==1)
					Meniu_1();
				else if (meniulevel==2)
					Meniu_2();
				else if (meniulevel==3)
					Meniu_3();
				else if (meniulevel==4)
					Meniu_4();
				else if (meniulevel==5)
					Meniu_5();
				else if (meniulevel==6)
					Meniu_6();
				else if (meniulevel==7)
					Meniu_7();
				else ShowNav();
				if (queryunlock)
				{
					GUI.enabled=true;
					QueryUnlock();
				}
			}
			else
			{
				if (queryCar)
				{
					BuyStuff(carToQuery, carToQueryIndex);
				}
				else if (querycoins)
				{
					BuyCoins();
				}
			}
			if (meniulevel!=0 && !queryunlock)
			{
				// Coin balance in the lower-left corner of every screen except the main one; the
				// unlock dialog draws its own counter instead.
				GUI.Label(new Rect(1.2f*screenw,Screen.height-1.5f*screenh,4*screenw,2*screenh),""+coins, coinsStyle);
				GUI.DrawTexture(new Rect(0.2f*screenw,Screen.height-1.5f*screenh,1.3f*screenh,1.3f*screenh),single_coin);
			}
		}
		else
		{
			GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height),loadingScreen);
		}
		if (showBuyCoins)
		{
			BuyCoins();
		}
	}
	
	/// <summary>
	/// Coroutine that only waits one second.
	/// </summary>
	IEnumerator point()
	{
		yield return new WaitForSeconds(1.0f);
	}
	
	/// <summary>
	/// Parameters of the open unlock dialog, set by showquery and cleared by cleanglobal.
	/// </summary>
	string _unlockmessage;
	string _unlocktype;
	int _unlockindex;
	int _unlockupgradeindex;
	/// <summary>
	/// Picture of the item in the unlock dialog; Ress2 unloads it when a game scene starts.
	/// </summary>
	public static Texture selectedCarTex;
	bool fromSettings;
	Texture2D curSound;
	Texture2D curMusic;
	string Buy = string.Empty;
	
	/// <summary>
	/// Opens the unlock dialog for a car, scene or upgrade and loads the matching picture. For
	/// upgrades, index is the car and unlockupgradeindex is the upgrade row, and the picture comes
	/// from the upgrade index.
	/// </summary>
	void showquery(string message, string type, int index, int unlockupgradeindex = -1)
	{
		queryunlock=true;

		_unlockmessage=message;
		_unlocktype=type;
		_unlockindex=index;
		_unlockupgradeindex=unlockupgradeindex;
		if (type == "car")
		{
			selectedCarTex = (Texture)Resources.Load("Grafica/Meniu/Meniu_Poze3/car_"+_unlockindex+"b");
		}
		else if (type == "scene")
		{
			selectedCarTex=(Texture)Resources.Load ("Grafica/Meniu/Meniu_Poze_Teren2/teren_"+_unlockindex+"b");
		}
		else if (type == "upgrade")
		{
			selectedCarTex=(Texture)Resources.Load ("Grafica/Meniu/Upgrades/icon_"+_unlockupgradeindex);
		}
	}
	
	/// <summary>
	/// Draws the modal unlock dialog each frame. It looks up the item again from Staticinfo, works
	/// out the price (a car or scene cost, or the upgrade's price for its next level), and shows
	/// the amount still missing. The main button either spends coins, starts a real-money bundle
	/// purchase for the buy-all entries, or opens the coin store when coins are short.
	/// </summary>
	void QueryUnlock()
	{
		GUI.DrawTexture(new Rect(0f,0f,Screen.width,Screen.height),background_75);
		
		GUI.DrawTexture(new Rect(screenw*1.8f,1*screenh,Screen.width-3.6f*screenw,Screen.height-3*screenh),cadru_simplu);
		string message=_unlockmessage;
		string type=_unlocktype;
		int index=_unlockindex;
		int unlockupgradeindex=_unlockupgradeindex;
		
		int price=0;

		string description = string.Empty;

		Car car=null;
		Scene scene=null;
		Upgrade upgrade=null;
		if (type=="car") 
		{
			needMoreMoneyStyle.alignment=TextAnchor.UpperCenter;
			descriptionStyle.fontSize=35;
			descriptionStyle.alignment=TextAnchor.MiddleCenter;
			car=Staticinfo.getCar(index);
			price=car.cost;
			message="Enjoy a Better "+((car.name=="Dirt Bike")?"Bike":"Car")+"!";
			description=car.description;
			// Index -2 marks the buy-all-cars entry that readPrefs appends; it is shown with its
			// own picture and no coin price.
			if (car.index!=-2)
			{
				GUI.DrawTexture(new Rect(screenw*5,3.5f*screenh,6*screenw,6*screenh),selectedCarTex);
				GUI.Label(new Rect(screenw*1.8f,9*screenh,Screen.width-3.6f*screenw,2*screenh),"Unlock cost: "+price.ToString("#,##0.##")+" Coins",descriptionStyle);
				if (price>coins)
				{
					GUI.Label(new Rect(screenw*1.8f,10.3f*screenh,Screen.width-3.6f*screenw,2*screenh),"(You need: "+(price-coins).ToString("#,##0.##")+" Coins more)",needMoreMoneyStyle);
				}
			}
			else
			{
				selectedCarTex = (Texture)Resources.Load("Grafica/Meniu/Meniu_Poze3/car_-2");
				GUI.DrawTexture(new Rect(screenw*5,3.5f*screenh,6*screenw,6*screenh),selectedCarTex);
			}
		}
		else if (type=="scene")
		{
			needMoreMoneyStyle.alignment=TextAnchor.UpperCenter;
			descriptionStyle.fontSize=35;
			descriptionStyle.alignment=TextAnchor.MiddleCenter;
			scene=Staticinfo.getScene(index);
			price=scene.cost;
			// World 7 shows the buy-all-worlds picture and title instead of its own name.
			if (scene.index != 7)
			{
				message="Unlock "+scene.name+"?";
			}
			else
			{
				selectedCarTex=(Texture)Resources.Load ("Grafica/Meniu/Meniu_Poze_Teren2/teren_"+7+"b");
				message="Unlock All Worlds?";
			}
			description=scene.description;
			GUI.DrawTexture(new Rect(screenw*4,3.5f*screenh,8*screenw,6*screenh),selectedCarTex);
			if (scene.index!=-2 && scene.index != 7)
			{
				GUI.Label(new Rect(screenw*1.8f,9*screenh,Screen.width-3.6f*screenw,2*screenh),"Unlock cost: "+price.ToString("#,##0.##")+" Coins",descriptionStyle);
				if (price>coins)
				{
					
					GUI.Label(new Rect(screenw*1.8f,10.3f*screenh,Screen.width-3.6f*screenw,2*screenh),"(You need: "+(price-coins).ToString("#,##0.##")+" Coins more)",needMoreMoneyStyle);
					
				}
			}
		}
		else if (type == "upgrade")
		{
			needMoreMoneyStyle.alignment=TextAnchor.UpperCenter;
			descriptionStyle.fontSize=30;
			descriptionStyle.alignment=TextAnchor.MiddleCenter;
			upgrade=Staticinfo.getUpgrade(index,unlockupgradeindex);
			// The price array is read at the current level, so level 3 costs prices[3]. Meniu_4
			// opens this dialog only below level 15.
			price=upgrade.prices[upgrade.level];
			message="Upgrade "+upgrade.name+"?";
			description=upgrade.description;
			GUI.DrawTexture(new Rect(screenw*4,3*screenh,8*screenw,6*screenh),selectedCarTex);
			if (description.Length>50)
			{
				GUI.Label(new Rect(screenw*1.7f,8.5f*screenh,Screen.width-3.9f*screenw,2*screenh),description,descriptionStyle);
			}
			else
			{
				GUI.Label(new Rect(screenw*1.8f,8.5f*screenh,Screen.width-3.6f*screenw,2*screenh),description,descriptionStyle);
			}
			GUI.Label(new Rect(screenw*1.8f,9.2f*screenh,Screen.width-3.6f*screenw,2*screenh),"Unlock cost: "+price.ToString("#,##0.##")+" Coins",descriptionStyle);
			if (price>coins)
			{
				
				GUI.Label(new Rect(screenw*1.8f,10.4f*screenh,Screen.width-3.6f*screenw,2*screenh),"(You need: "+(price-coins).ToString("#,##0.##")+" Coins more)",needMoreMoneyStyle);
				
			}
		}
		// The wrapped result is kept in description but is not drawn after this point.
		description = addEndLines(description);
		GUI.Label(new Rect(4*screenw,1.3f*screenh,8*screenw,4*screenh),message,labelStyle);
		Texture2D ShowUp;
		// With enough coins the button spends them, except for buy-all entries, which go to the
		// store. Without enough coins it offers coins, or the store purchase for buy-all entries.
		if (coins >= price)
		{
			if (type == "upgrade")
			{
				ShowUp = upgrade_now;
			}
			else
			{
				ShowUp = get_it;
			}
			MENIU_btn.normal.background=ShowUp;
			if (GUI.Button(new Rect(Screen.width/2 - 2*screenw,Screen.height/2 + 3.6f*screenh,4f*screenw,2f*screenh),string.Empty,MENIU_btn))
			{
				mmSfx.audio.PlayOneShot(tap);
				if (type == "car")
				{
					if (car.index == -2)
					{
						print("UNLOCK CARS");
						tryToBuyProduct("hill_racing_free_all_cars", 0);
					}
					else
					{
						// Spending coins unlocks the item, refreshes its button texture, and then
						// saves through writePrefs below.
						coins-=price;
						car.locked=false;
						car.setTexture();
					}
				}
				else if (type == "scene")
				{
					if (scene.index == -2)
					{
						print("UNLOCK WORLDS");
						tryToBuyProduct("hill_racing_free_all_worlds", 1);
					}
					else
					{
						coins-=price;
						scene.locked=false;
						scene.setTexture();
					}
				}
				else if (type == "upgrade")
				{
					coins-=price;
					upgrade.level++;
				}
				cleanglobal();
				writePrefs();
				queryunlock=false;
			}
		}
		else
		{
			MENIU_btn.normal.background=get_coins_but;
			if (GUI.Button(new Rect(Screen.width/2 - 2*screenw,Screen.height/2 + 3*screenh,4f*screenw,2f*screenh),string.Empty,MENIU_btn))
			{
				mmSfx.audio.PlayOneShot(tap);
				if (
				    (type == "car" && car.index == -2) ||
				    (type == "scene" && (scene.index == -2 || scene.index == 7)))
				{
					if (type == "car" && car.index == -2)
					{
						print("UNLOCK CARS");
						tryToBuyProduct("hill_racing_free_all_cars", 0);
					}
					if (type == "scene")
					{
						if (scene.index == -2 || scene.index == 7)
						{
							print("UNLOCK WORLDS");
							tryToBuyProduct("hill_racing_free_all_worlds", 1);
						}
						
					}
					
				}
				else
				{
					print("get coins button");
					// Switches to the coin store: pop takes over OnGUI and querycoins selects
					// BuyCoins, while the unlock dialog is closed.
					pop=true;
					querycoins=true;
					queryunlock=false;
				}
			}
		}
		
		
		MENIU_btn.normal.background=cancel;
		if (GUI.Button(new Rect(screenw*1.8f,1*screenh,2f*screenw,2f*screenh),string.Empty,MENIU_btn))
		{
			cleanglobal();
			queryunlock=false;
			mmSfx.audio.PlayOneShot(tap);
			print("cancel");
		}
		GUI.Label(new Rect(11*screenw,Screen.height-14.5f*screenh,4*screenw,2*screenh),""+coins, coinsStyle);
		GUI.DrawTexture(new Rect(10*screenw,Screen.height-14.5f*screenh,1.3f*screenh,1.3f*screenh),single_coin);
	}
	
	/// <summary>
	/// Clears the dialog fields; the upgrade row index is left as it was.
	/// </summary>
	void cleanglobal()
	{
		_unlocktype = string.Empty;
		_unlockmessage = string.Empty;
		_unlockindex = -1;
	}
	
	/// <summary>
	/// Breaks long text into lines by turning the last space seen into a newline each time 50
	/// characters have been counted. The count restarts from the threshold, not from the new line
	/// break. Example: in a 120-character text, breaks happen at the last spaces before positions
	/// 50 and 100. Text of 50 characters or fewer is returned unchanged.
	/// </summary>
	string addEndLines(string text)
	{
		char[] str=text.ToCharArray();
		if (text.Length>50)
		{
			
			int lastSpacePos=0;
			int i =0;
			int length=0;
			
			foreach(char simple in str)
			{
				if(simple.ToString() == " ")
				{
					lastSpacePos=i;
				}
				if(length>=50)
				{
					str[lastSpacePos]='\n';
					length-=50;
				}
				i++;
				length++;
			}
			string tmp=string.Empty;
			foreach(char simple in str)
			{
				tmp+=simple;
			}
			return tmp;
		}
		
		return text;
	}

	/// <summary>
	/// Draws the bottom-left back button. When pressed, it goes to the given screen and moves the
	/// carousel to that screen's stored selection. It also clears fromSettings, which ends the
	/// pinned buy-all selection.
	/// </summary>
	void PrevButton(int level = 0, string text = "Previous")
	{
		switch (text)
		{
		case "Previous":
			BTAlexback = BTback;
			break;
		case "More Games":
			BTAlexback = BTmoregames;
			break;
		default:
			break;
		}
		MENIU_btn.normal.background=BTAlexback;
		if (GUI.Button(new Rect(screenw*1.15f,screenh*11,screenw*4.45f,screenh*3f),string.Empty,MENIU_btn))
		{
			fromSettings = false;
			mmSfx.audio.PlayOneShot(tap);
			print("btn alex back");
			once = false;
			meniulevel = level;
			switch (meniulevel)
			{
			case 1:
				PosVeh = carSelected;
				break;
			case 2:
				PosVeh = sceneSelected;
				break;
			case 3:
				PosVeh = levelSelected;
				break;
			default:
				break;
			}
		}
	}

	/// <summary>
	/// Draws the bottom-right button that moves forward. A locked current car or scene opens the
	/// unlock dialog instead. The buy-all entries do nothing. On screen 7 it starts the game:
	/// single mode loads the scene named after the selected world, multi mode opens the multiplayer
	/// dashboard. Any other case moves to the given screen.
	/// </summary>
	void NextButton(int level, string text = "Next")
	{
		switch (text)
		{
		case "Play":
			BTAlexnext = BTplay;
			break;
		case "Next":
			BTAlexnext = BTnext;
			break;
		case "Play2":
			BTAlexnext = BTplay2;
			break;
		default:
			break;
		}
		MENIU_btn.normal.background=BTAlexnext;
		if (GUI.Button(new Rect(screenw*10.38f,screenh*11,screenw*4.5f,screenh*3f),string.Empty,MENIU_btn))
		{
			fromSettings = false;
			mmSfx.audio.PlayOneShot(tap);
			if (meniulevel == 1 &&  Staticinfo.getCar(carSelected).locked)
			{
				showquery ("Unlock car "+Staticinfo.getCar(carSelected).name,"car",carSelected);
			}
			else
			{
			if (meniulevel == 1 &&  Staticinfo.getCar(carSelected).index == -2)
			{
				
			}
			else
			{
				if (meniulevel == 2 &&  Staticinfo.getScene(sceneSelected).locked)
				{
					showquery ("Unlock scene "+Staticinfo.getScene(sceneSelected).name,"scene",sceneSelected);
				}
				else
				{
					if (meniulevel == 2 &&  Staticinfo.getScene(sceneSelected).index == -2)
					{
						
					}
					else
					{
			if (meniulevel==7)
			{
				Debug.Log("FAILLLLLLLLL");
				if (Staticinfo.getScene(sceneSelected).name != "Get them all!")
				{
					// Textures are released before the load because the loading image is the only
					// thing drawn from here on.
					Ress2();
					if (PlayerPrefs.GetString("gameMode") == "single")
					{
						Application.LoadLevel(Staticinfo.getScene(sceneSelected).name);
					}
					loading=true;
					if (PlayerPrefs.GetString("gameMode") == "multi")
					{
						startNextpeer();
					}
				}
			}
			else
			if (meniulevel==2 &&  Staticinfo.getScene(sceneSelected).name == "Get them all!")
			{
				
			}
			else
			{
				once = false;
				meniulevel = level;
				switch (meniulevel)
				{
				case 1:					
					PosVeh = carSelected;
					break;
				case 2:
					PosVeh = sceneSelected;
					// Entering the world carousel starts it scrolled to its first item; Move_Slide
					// then snaps it to PosVeh once no finger is down.
					posxMenu=0;
					break;
				case 3:
					PosVeh = levelSelected;
					break;
				default:
				break;
				}
			}}}}
			}
		}
	}
	
	/// <summary>
	/// Opens the coin store from any carousel or upgrade screen.
	/// </summary>
	void CoinsButton(int level = 0, string text = "Get Coins")
	{
		MENIU_btn.normal.background=BTgetcoins;
		if (GUI.Button(new Rect(Screen.width/2 - 2.3f*screenw,screenh*11,screenw*4.5f,screenh*3f),string.Empty,MENIU_btn))
		{
			mmSfx.audio.PlayOneShot(tap);
			print("get coins button");
			querycoins = true;
			pop=true;
		}
	}
	
	/// <summary>
	/// Main screen: more games, settings, remove ads, play, a one-time free-coins link, and quick
	/// multiplayer. While the coin store overlay is requested, all these buttons are disabled.
	/// </summary>
	void Meniu_Main()
	{
		GUI.enabled = !showBuyCoins;
		GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height),Bk);
		MENIU_btn.normal.background=BTmoregames;
		if (GUI.Button(new Rect(screenw*0.25f,screenh*12,screenw*3.5f,screenh*3.5f),string.Empty,MENIU_btn))
		{
			mmSfx.audio.PlayOneShot(tap);
			print("more games");
			ChartboostAndroid.showMoreApps();
		}

		MENIU_btn.normal.background=BTsettings;
		if (GUI.Button(new Rect(screenw*4.25f,screenh*12,screenw*3.5f,screenh*3.5f),string.Empty,MENIU_btn))
		{
			meniulevel=6;
			mmSfx.audio.PlayOneShot(tap);
			print("settings");
		}
		MENIU_btn.normal.background=noAdsMenu;
		if (GUI.Button(new Rect(screenw*8.25f,screenh*12,screenw*3.5f,screenh*3.5f),string.Empty,MENIU_btn))
		{
			mmSfx.audio.PlayOneShot(tap);
			tryToBuyProduct("hill_racing_free_no_ads", 8);
		}
		MENIU_btn.normal.background=BTplay;
		if (GUI.Button(new Rect(screenw*12.25f,screenh*12,screenw*3.5f,screenh*3.5f),string.Empty,MENIU_btn))
		{
			mmSfx.audio.PlayOneShot(tap);
			print("play "+mmSfx.audio.isPlaying);
			meniulevel=1;
		}
		MENIU_btn.normal.background=free_coins;	
		if (GUI.Button(new Rect(screenw*12.25f,screenh*9,screenw*3.5f,screenh*2.5f),string.Empty,MENIU_btn))
		{
			mmSfx.audio.PlayOneShot(tap);
			// The "liked" flag lets the 100-coin reward be paid only once, though the link opens
			// every time.
			if (PlayerPrefs.GetInt("liked") == 0)
			{
				PlayerPrefs.SetInt("liked",1);
				coins += 100;
				writePrefs();
			}
			Application.OpenURL("https://fanpage.example/game");
		}
		MENIU_btn.normal.background=startMultiplayerGame;
		if (GUI.Button(new Rect(15 * sizeX, 390 * sizeY, 220 * sizeX, 170 * sizeY),string.Empty,MENIU_btn))
		{
			mmSfx.audio.PlayOneShot(tap);
			PlayerPrefs.SetString("gameMode","multi");
			// Quick multiplayer always uses the first car, world and level.
			Meniu_all.carSelected = 0;
			Meniu_all.sceneSelected = 0;
			Meniu_all.levelSelected = 0;
			startNextpeer();
		}
	}
	
	/// <summary>
	/// Vehicle carousel. Each car is a tile whose size shrinks with its distance from the centre,
	/// from 1.5 at the centre down to a floor of 0.5. The selection follows the centred tile unless
	/// fromSettings pins it to the buy-all entry.
	/// </summary>
	void Meniu_1()
	{
		GUI.DrawTexture(new Rect(0f,0f,Screen.width,Screen.height),BkSelect);
		GUI.DrawTexture(new Rect(screenw*0.8f,0.2f*screenh,Screen.width-1.6f*screenw,Screen.height-1f*screenh),Select_car);
		
		for(int i = 0;i<Staticinfo.cars.Count;i++)
		{
			Car car = (Car)Staticinfo.cars[i];
			float size = 1f;
			
			// Size falls by 1 for each carousel step, so the centred tile is 1.5, its neighbours
			// 0.5, and the rest are clamped to 0.5.
			size=1.5f - Mathf.Abs(8*screenw*(i+1)+posxMenu-posx/2*(i+1)-(8*screenw-posx/2))/(5.5f*screenw);
			if (size<0.5f)
			{
				size=0.5f;
			}
			float buttonSizex= screenw*5*size;
			float buttonSizey= screenh*5*size;
			CarsBk.normal.background=BK_alb;
			// This invisible hit area handles a tap on a tile: it offers to unlock a locked
			// centred car, then either offers the selected locked car or, when not dragging, moves
			// on to the world carousel.
			if(GUI.Button(new Rect(8*screenw*(i+1)+posxMenu-posx/2*(i+1)-(buttonSizex/2-posx/2),screenh*7-buttonSizey/2,buttonSizex,buttonSizey),string.Empty,string.Empty))
			{
				if (size>1.3f && size < 1.7f && !touchswype && car.locked)
				{
					showquery ("Unlock car "+car.name,"car",i);
				}
				fromSettings = false;
				mmSfx.audio.PlayOneShot(tap);
				if (meniulevel == 1 &&  Staticinfo.getCar(carSelected).locked && !touchswype)
				{
					showquery ("Unlock car "+Staticinfo.getCar(carSelected).name,"car",carSelected);
				}
				else
				{
				if (meniulevel == 1 &&  Staticinfo.getCar(carSelected).index == -2)
				{
					
				}
				else
				{
					if (meniulevel == 2 &&  Staticinfo.getScene(sceneSelected).locked && !touchswype)
					{
						showquery ("Unlock scene "+Staticinfo.getScene(sceneSelected).name,"scene",sceneSelected);
					}
					else
					{
						if (meniulevel == 2 &&  Staticinfo.getScene(sceneSelected).index == -2)
						{
							
						}
						else
						{
				if (meniulevel==4)
				{
					Ress2();
					Application.LoadLevel(Staticinfo.getScene(sceneSelected).name);
					loading=true;
				}
				else
				{
					if (!touchswype)
					{
						once = false;
						meniulevel = 2;
						switch (meniulevel)
						{
						case 1:
						
							PosVeh = carSelected;
							break;
						case 2:
							PosVeh = sceneSelected;
							posxMenu=0;
							break;
						case 3:
							PosVeh = levelSelected;
							break;
						default:
						break;
						}
					}
				}
			}}}}
			print("CAR CLICKED2");
                                                                            
            }
			// The lock badge is drawn before and after the image button so it also shows above the
			// car picture.
			if (car.locked)
			{
				GUI.DrawTexture(new Rect(8*screenw*(i+1)+posxMenu-posx/2*(i+1)-(buttonSizex/2-posx/2)+0.2f*screenw*size,screenh*7-buttonSizey/2+0.2f*screenh*size,buttonSizex/7,buttonSizey/5),BTLock);
			}
			CarsBk.normal.background=car.button;
			// A second button at the same spot draws the car picture and also opens the unlock
			// dialog for a locked centred car.
			if(GUI.Button(new Rect(8*screenw*(i+1)+posxMenu-posx/2*(i+1)-(buttonSizex/2-posx/2),screenh*7-buttonSizey/2,buttonSizex,buttonSizey),string.Empty,CarsBk))
			{
				if (size>1.3f && size < 1.7f && !touchswype && car.locked)
				{
					showquery ("Unlock car "+car.name,"car",i);
				}
			}
			if (!this.fromSettings)
			{
			// Exact equality holds only while the carousel is snapped, so the selection changes
			// only when a tile sits exactly at the centre.
			if (size==1.5)
			{
				carSelected=i;
			}
			}
			else
			{
				PosVeh = 10;
                carSelected = 10;	
			}
			if (car.locked)
			{
				GUI.DrawTexture(new Rect(8*screenw*(i+1)+posxMenu-posx/2*(i+1)-(buttonSizex/2-posx/2)+0.2f*screenw*size,screenh*7-buttonSizey/2+0.2f*screenh*size,buttonSizex/7,buttonSizey/5),BTLock);
			}
		}
		
		PrevButton(0);
		CoinsButton();
		NextButton(2);
		GUI.DrawTexture(new Rect(0f,0f,Screen.width,Screen.height),cadru_flip);
	}
	
	/// <summary>
	/// World carousel, built like the vehicle carousel. After a game it reselects the last played
	/// world once, and a tap moves on to the upgrades screen unless the buy-all-worlds entry is
	/// selected.
	/// </summary>
	void Meniu_2()
	{
		GUI.DrawTexture(new Rect(0f,0f,Screen.width,Screen.height),BkSelect);
		GUI.DrawTexture(new Rect(screenw*0.8f,0.2f*screenh,Screen.width-1.6f*screenw,Screen.height-1*screenh),Select_location);
		if (fromGame)
		{
			sceneSelected=lastPlayedLevel;
		}
		
		for(int i = 0;i<Staticinfo.scenes.Count;i++)
		{
			Scene scene = (Scene)Staticinfo.scenes[i];
			float size = 1.0f;
			
			size=1.5f - Mathf.Abs(8*screenw*(i+1)+posxMenu-posx/2*(i+1)-(8*screenw-posx/2))/(5.5f*screenw);
			if (size<0.5f)
			{
				size=0.5f;
			}
			float buttonSizex= screenw*5*size;
			float buttonSizey= screenh*5*size;
			
			
			if(GUI.Button(new Rect(8*screenw*(i+1)+posxMenu-posx/2*(i+1)-(buttonSizex/2-posx/2),screenh*7-buttonSizey/2,buttonSizex,buttonSizey),string.Empty,CarsBk))
			{
				if (size>1.3f && size < 1.7f && !touchswype && scene.locked)
				{
					showquery ("Unlock scene "+((Scene)scenes[i]).name,"scene",i);
					print("button pressed2");
				}
				fromSettings = false;
				mmSfx.audio.PlayOneShot(tap);
				if (meniulevel == 1 &&  Staticinfo.getCar(carSelected).locked && !touchswype)
				{
					showquery ("Unlock car "+Staticinfo.getCar(carSelected).name,"car",carSelected);
				}
				else
				{
					if (meniulevel == 1 &&  Staticinfo.getCar(carSelected).index == -2)
					{
						
					}
					else
					{
						if (meniulevel == 2 &&  Staticinfo.getScene(sceneSelected).locked && !touchswype)
						{
							showquery ("Unlock scene "+Staticinfo.getScene(sceneSelected).name,"scene",sceneSelected);
							print("button pressed");
						}
						else
						{
							if (meniulevel == 2 &&  Staticinfo.getScene(sceneSelected).index == -2)
							{
								
							}
							else
							{
				if (meniulevel==4)
				{
					Ress2();
					Application.LoadLevel(Staticinfo.getScene(sceneSelected).name);
					loading=true;
				}
				else
				{
					if (!touchswype)
					{
						once = false;
						// The buy-all-worlds entry never opens the upgrade screen.
						if (Staticinfo.getScene(sceneSelected).name != "Get them all!")
						{
							meniulevel = 4;
						}
						switch (meniulevel)
						{
						case 1:
							PosVeh = carSelected;
							break;
						case 2:
							PosVeh = sceneSelected;
							posxMenu=0;
							break;
						case 3:
							PosVeh = levelSelected;
							break;
						default:
						break;
						}
					}
				}}}}
			}
			
			print("Maps Clicked");
			
			}
			if (scene.locked)
			{
				GUI.DrawTexture(new Rect(8*screenw*(i+1)+posxMenu-posx/2*(i+1)-(buttonSizex/2-posx/2)+0.2f*screenw*size,screenh*7-buttonSizey/2+0.2f*screenh*size,buttonSizex/7,buttonSizey/5),BTLock);
			}
			
			CarsBk.normal.background=scene.button;
			if(GUI.Button(new Rect(8*screenw*(i+1)+posxMenu-posx/2*(i+1)-(buttonSizex/2-posx/2),screenh*7-buttonSizey/2,buttonSizex,buttonSizey),string.Empty,CarsBk))
			{
				if (size>1.3f && size < 1.7f && !touchswype && scene.locked)
				{
				print("button pressed3");
					showquery ("Unlock scene "+scene.name,"scene",i);
				}
			}
			if (!this.fromSettings)
			{
				if (fromGame)
				{
					sceneSelected=lastPlayedLevel;
					fromGame=false;
				}
				else if (size==1.5)
				{
					sceneSelected=i;
				}
			}
			else
			{
				PosVeh = 7;
				sceneSelected = 7;
			}
			if (scene.locked)
			{
				GUI.DrawTexture(new Rect(8*screenw*(i+1)+posxMenu-posx/2*(i+1)-(buttonSizex/2-posx/2)+0.2f*screenw*size,screenh*7-buttonSizey/2+0.2f*screenh*size,buttonSizex/7,buttonSizey/5),BTLock);
			}
		}
		
		PrevButton(1);
		CoinsButton();
		NextButton(4);
		GUI.DrawTexture(new Rect(0f,0f,Screen.width,Screen.height),cadru_flip);
	}
	
	/// <summary>
	/// Lists the levels of the selected world as labelled buttons and records the centred one as
	/// levelSelected.
	/// </summary>
	void Meniu_3()
	{
		print ("menu3");
		GUI.DrawTexture(new Rect(0f,0f,Screen.width,Screen.height),Bk);
		for(int i = 0;i<(scenes[sceneSelected] as Scene).levels.Count;i++)
		{
			float size = 1.0f;
			size=1.5f - Mathf.Abs(8*screenw*(i+1)+posxMenu-posx/2*(i+1)-(8*screenw-posx/2))/(5.5f*screenw);
			if (size<0.5f)
			{
				size=0.5f;
			}
			float buttonSizex= screenw*5*size;
			float buttonSizey= screenh*5*size;
			
			GUI.Button(new Rect(8*screenw*(i+1)+posxMenu-posx/2*(i+1)-(buttonSizex/2-posx/2),screenh*7-buttonSizey/2,buttonSizex,buttonSizey),"level"+(i+1)+" name: "+((scenes[sceneSelected] as Scene).levels[i]as Level).name+" cost: "+((scenes[sceneSelected] as Scene).levels[i]as Level).cost+" locked? "+((scenes[sceneSelected] as Scene).levels[i]as Level).locked);
			if (size==1.5)
			{
				levelSelected=i;
			}
		}
		PrevButton(2);
		CoinsButton();
		NextButton(4);
	}
	
	/// <summary>
	/// Upgrade screen for the selected car. Each row shows a name, a 15-step bar, the next price
	/// (or "Full" at level 15), an icon and an upgrade button. Rows are 1.5 * screenh apart,
	/// starting at 3 * screenh.
	/// </summary>
	void Meniu_4()
	{
		GUI.DrawTexture(new Rect(0f,0f,Screen.width,Screen.height),BkSelect);
		GUI.DrawTexture(new Rect(-15, 0.2f*screenh, Screen.width+30, Screen.height-1*screenh),Select_upgrade);
		descriptionStyle.alignment=TextAnchor.MiddleCenter;
		
		for(int i = 0;i<(cars[carSelected] as Car).upgrades.Count;i++)
		{
			
			Car car = (cars[carSelected] as Car);
			Upgrade upg = (car.upgrades[i] as Upgrade);
			string price;
			if ((car.upgrades[i] as Upgrade).level < 15)
			{
				price = (car.upgrades[i] as Upgrade).prices[(car.upgrades[i] as Upgrade).level].ToString("#,##0.##");
			}
			else
			{
				price = "Full";
			}
			GUI.Label(new Rect(screenw*2,(1.5f*i+1)*screenh+2*screenh,3*screenw,1.5f*screenh),upg.name,labelStyle);
			showbars((car.upgrades[i] as Upgrade).level,screenw*3.7f,(1.5f*i+1)*screenh+2*screenh);
			GUI.Label(new Rect(screenw*14.6f,(1.5f*i+1)*screenh+2*screenh,3*screenw,1.5f*screenh),price,labelStyle);
			MENIU_btn.normal.background=upg.button;
			GUI.Button(new Rect(screenw-50,(1.5f*i+1)*screenh+2*screenh,1.5f*screenw,1.5f*screenh),string.Empty,MENIU_btn);
			MENIU_btn.normal.background=upgradeNowBtn;
			if (GUI.Button(new Rect(screenw*12.2f,(1.5f*i+0.8f)*screenh+2*screenh,2f*screenw,1.5f*screenh),string.Empty,MENIU_btn))
			{
				mmSfx.audio.PlayOneShot(tap);
				if ((car.upgrades[i] as Upgrade).level<15)
				{
					// Passes the car index and the upgrade row to the dialog, which looks up the
					// price again through Staticinfo.
					showquery("Upgrade "+((Upgrade)car.upgrades[i]).name,"upgrade",carSelected,i);
				}
			}
		}
		PrevButton(2);
		CoinsButton();
		NextButton(7);
	}
	
	/// <summary>
	/// Game-mode choice. Each button writes the mode that NextButton reads when starting the game
	/// and swaps the two button textures so the chosen one shows its clicked art.
	/// </summary>
	void Meniu_7()
	{
		GUI.DrawTexture(new Rect(0f,0f,Screen.width,Screen.height),BkSelect);
		GUI.DrawTexture(new Rect(Screen.width/2 - 462f*sizeX,Screen.height/2 - 334f*sizeY,924f*sizeX,668f*sizeY), gameTypeBack);	
		
		if (GUI.Button(new Rect(Screen.width/2 - 175f*sizeX,Screen.height/2 - 155f*sizeY,350f*sizeX,100f*sizeY),string.Empty,singleButStyle))
		{
			PlayerPrefs.SetString("gameMode","single");
			singleButStyle.normal.background = singleButSel;
			multiButStyle.normal.background = multiButUnSel;
		}

		if (GUI.Button(new Rect(Screen.width/2 - 175f*sizeX,Screen.height/2 - 25f*sizeY,350f*sizeX,100f*sizeY),string.Empty,multiButStyle))
		{
			PlayerPrefs.SetString("gameMode","multi");
			multiButStyle.normal.background = multiButSel;
			singleButStyle.normal.background = singleButUnSel;
		}


		PrevButton(4);
		CoinsButton();
		NextButton(7, "Play2");
	}
	
	/// <summary>
	/// Draws 15 bar slots and fills the first number of them, coloured by level: 0 to 4 red, 5 to 8
	/// orange, 9 to 12 yellow, 13 to 15 green. For example, level 7 fills 7 slots in orange.
	/// </summary>
	void showbars(int number, float StartWidth, float StartHeight)
	{
		Texture2D toUse=null;
		if ((number<5))
		{
			toUse = line_red;
		}
		else if (number>4 && number<9)
		{
			toUse = line_orange;
		}
		else if (number>8 && number<13)
		{
			toUse = line_yellow;
		}
		else if (number>12 && number<16)
		{
			toUse = line_green;
		}
		for (int i=0; i<15; i++)
		{
			GUI.DrawTexture(new Rect(StartWidth+(0.5f*i+1)*screenw,StartHeight,0.5f*screenw,1*screenh),line_empty);
			if (i<number)
			{
				GUI.DrawTexture(new Rect(StartWidth+(0.5f*i+1)*screenw,StartHeight,0.5f*screenw,1*screenh),toUse);
			}
		}
	}
	
	/// <summary>
	/// Twenty saved editor maps, filled by ReadCMaps from the keys CMap0 to CMap19.
	/// </summary>
	string[] Maps= new string[20];
	string test = string.Empty;
	
	/// <summary>
	/// Grid of the 20 editor map slots in 4 columns of 5; slot i + j * 5 is at column j and row i.
	/// A slot counts as filled when its stored text is longer than 5 characters. Choosing a filled
	/// slot stores it under "Nivel" and loads the editor loader scene.
	/// </summary>
	void Meniu_5()
	{
		for (int j=0; j<4; j++)
		{
			for (int i=0; i<5; i++)
			{
				string MapTest="Empty";
				if (Maps[i+j*5].Length>5)
				{
					MapTest="Map "+(i+j*5);
				}
				if (GUI.Button(new Rect(0.5f*screenw+j*3.5f*screenw,0.5f*screenh+i*3*screenh,3*screenw,screenh*2.5f),MapTest))
				{
					PlayerPrefs.SetString("Nivel",Maps[i+j*5]);
					if (MapTest!="Empty")
					{
						Ress2();
						Application.LoadLevel("Teren_LoadEditor");
					}
				}
			}
		}
			if (GUI.Button(new Rect(14.5f*screenw,0.5f*screenh,screenw*1.5f,screenh*14.5f),"B\nA\nC\nK"))
			{
				meniulevel=0;
			}
	}
		
	
	/// <summary>
	/// Settings screen: music and sound toggles, remove ads, jumps to the buy-all entries of both
	/// carousels, and the leaderboard. The toggles save their new value straight away as "True" or
	/// "False".
	/// </summary>
	void Meniu_6()
	{
		GUI.DrawTexture(new Rect(0f,0f,Screen.width,Screen.height),Bk);
		GUI.DrawTexture(new Rect(screenw*3f,0.2f*screenh,10*screenw,Screen.height-1f*screenh),BkSettings);
		GUI.DrawTexture(new Rect(3.5f*screenw,screenh*2.8f,screenw*2.1f,1.5f*screenh),BTMusic);
		GUI.DrawTexture(new Rect(7.5f*screenw,screenh*2.8f,screenw*2.1f,1.5f*screenh),BTSound);
		
		if (!music)
		{
			curMusic=music_icon;
		}
		else
		{
			curMusic=music_off_icon;
		}
		
		if (!sound)
		{
			curSound=sound_icon;
		}
		else
		{
			curSound=sound_off_icon;
		}
		
		GUI.DrawTexture(new Rect(5.5f*screenw,screenh*2.5f,screenw*1.7f,1.7f*screenh),curMusic);
		GUI.DrawTexture(new Rect(10.5f*screenw,screenh*2.5f,screenw*1.7f,1.7f*screenh),curSound);
		if (GUI.Button(new Rect(3.5f*screenw,screenh*2.8f,screenw*4,2.5f*screenh),string.Empty,string.Empty))
		{
			music=!music;
			Camera.mainCamera.audio.mute=music;
			PlayerPrefs.SetString("music",music.ToString());
		}
		if (GUI.Button(new Rect(8*screenw,screenh*2.8f,screenw*4.5f,2.5f*screenh),string.Empty,string.Empty))
		{
			sound=!sound;
			mmSfx.audio.mute=sound;
			PlayerPrefs.SetString("sound",sound.ToString());
		}
		MENIU_btn.normal.background=noAdsGame;
		if(GUI.Button(new Rect(Screen.width/2-screenw*3,screenh*4.5f,screenw*6,screenh*2),string.Empty,MENIU_btn))
		{
			mmSfx.audio.PlayOneShot(tap);
			tryToBuyProduct("hill_racing_free_no_ads", 8);
		}
		MENIU_btn.normal.background=unlock_and_play_all;
		if(GUI.Button(new Rect(Screen.width/2-screenw*3,screenh*6.5f,screenw*6,screenh*2),string.Empty,MENIU_btn))
		{
			// Opens the world carousel pinned to the buy-all-worlds entry; fromSettings keeps it
			// selected until a navigation button or tile clears the flag.
			meniulevel=2;
			PosVeh=7;
			sceneSelected=7;
			print(PosVeh);
			fromSettings=true;
			mmSfx.audio.PlayOneShot(tap);
			print("unlock and play all");
		}
		MENIU_btn.normal.background=BTback;
		if (GUI.Button(new Rect(Screen.width/2-screenw*1.35f,screenh*12.7f,screenw*2.7f,screenh*2),string.Empty,MENIU_btn))
		{
			mmSfx.audio.PlayOneShot(tap);
			print("bt back");
			meniulevel=0;
		}
		MENIU_btn.normal.background=get_all_cars;
		if(GUI.Button(new Rect(Screen.width/2-screenw*3,screenh*8.7f,screenw*6,screenh*2),string.Empty,MENIU_btn))
		{
			// Same as above for the vehicle carousel and its buy-all-cars entry at index 10.
			meniulevel=1;
			PosVeh=10;
			carSelected=10;
			print(PosVeh);
			fromSettings=true;
			mmSfx.audio.PlayOneShot(tap);
			print("get all cars");
		}
		MENIU_btn.normal.background=restore;
		if(GUI.Button(new Rect(Screen.width/2-screenw*3.3f,screenh*10.7f,screenw*3f,screenh*2f),string.Empty,MENIU_btn))
		{
			print("Restore");
			mmSfx.audio.PlayOneShot(tap);
		}
		MENIU_btn.normal.background=newGamecenterTex;
		if(GUI.Button(new Rect(Screen.width/2+screenw*0.2f,screenh*10.7f,screenw*3f,screenh*2f),string.Empty,MENIU_btn))
		{
			mmSfx.audio.PlayOneShot(tap);
			if (PlayGameServices.isSignedIn())
			{
				PlayGameServices.submitScore("LEADERBOARD_ID", (int)PlayerPrefs.GetFloat("score",0));
				PlayGameServices.showLeaderboards();
			}
			else
			{
				// When not signed in, the leaderboard is shown later by authenticationSucceeded
				// after sign-in succeeds.
				PlayGameServices.authenticate();
				mustShowLeaderboards=true;
			}
		}
	}
	
	
	/// <summary>
	/// Rebuilds the car and scene lists, either from the saved string or from defaults, and passes
	/// them to Staticinfo. The saved form is coins@sound@music@cars@scenes. Cars look like
	/// index$locked$upgIndex&amp;level%... and are joined by '#'; scenes use the same form with
	/// levels index&amp;locked&amp;cost.
	/// </summary>
	void readPrefs()
	{
		Staticinfo.readcheckprefs();
		
		// Emptied first because the static lists survive scene reloads, and rebuilding on top
		// would duplicate every entry.
		Meniu_all.cars.RemoveRange(0, Meniu_all.cars.Count);
		Meniu_all.scenes.RemoveRange(0, Meniu_all.scenes.Count);
		

		string tempString = PlayerPrefs.GetString("preferences", string.Empty);
		if(tempString != string.Empty)
		{
			int carLocked=0;
			int scenesLocked=0;
			print("different");
			string[] tempStringsFP = tempString.Split ('@');
			
			Meniu_all.coins = int.Parse(tempStringsFP[0]);
			
			
			string[] tempStringsCC = tempStringsFP[3].Split('#');
			// The last '#' segment is skipped because writePrefs saves the buy-all entry last, for
			// example "-2$True$", and it is rebuilt separately below.
			for (int ii=0; ii<tempStringsCC.Length-1; ii++)
			{
				string[] tempCars = tempStringsCC[ii].Split ('$');
				ArrayList upgrades=new ArrayList();
				
				
				string[] tempUpgs = tempCars[2].Split ('%');
				for (int j=0; j<tempUpgs.Length; j++)
				{
					string[] tempUpStr = tempUpgs[j].Split ('&');
					
					
					upgrades.Add(new Upgrade(int.Parse(tempUpStr[0]), int.Parse(tempUpStr[1])));
					
					
				}
				
				if (bool.Parse(tempCars[1]))
				{
					carLocked++;
				}
				
				Car upgCar = new Car(int.Parse(tempCars[0]), bool.Parse(tempCars[1]), upgrades);
				
				Meniu_all.cars.Add(upgCar);
				
				
			}
			
			string[] tempStringsSC = tempStringsFP[4].Split('#');
			for (int i=0; i<tempStringsSC.Length-1; i++)
			{
				string[] tempScenes = tempStringsSC[i].Split ('$');
				ArrayList levels=new ArrayList();
				
				string[] tempLevs = tempScenes[2].Split ('%');
				for (int j=0; j<tempLevs.Length; j++)
				{
					string[] tempLevStr = tempLevs[j].Split ('&');
					levels.Add(new Level(int.Parse(tempLevStr[0]), bool.Parse(tempLevStr[1]), int.Parse(tempLevStr[2])));
				}
				
				if (bool.Parse(tempScenes[1]))
				{
					scenesLocked++;
				}
				
				Scene scene = new Scene(int.Parse(tempScenes[0]), bool.Parse(tempScenes[1]), levels);
				
				Meniu_all.scenes.Add(scene);
			}
			#region Last Car/Scene
			bool unlockAllCarsBuy = false;
			
			// The buy-all entry stays locked, and so purchasable, while any car read from the
			// string is still locked.
			if (carLocked != 0)
			{
				unlockAllCarsBuy = true;
			}
			
			Car AllCarsElement = new Car(-2, unlockAllCarsBuy, new ArrayList());
			Meniu_all.cars.Add(AllCarsElement);
			
			bool unlockAllScenesBuy = false;
			
			if (scenesLocked != 0)
			{
				unlockAllScenesBuy = true;
			}
			
			Scene AllScenesElement = new Scene(-2, unlockAllScenesBuy, new ArrayList());
			Meniu_all.scenes.Add(AllScenesElement);
			#endregion
			

		}
		else
		{
			// First run: 10 cars with five level-1 upgrades each, only car 0 unlocked; 7 worlds of
			// 10 levels costing 0, 100 … 900 each, with only world 0 and each world's first level
			// unlocked; plus a locked buy-all entry at the end of each list.
			Meniu_all.coins = 0;

			for (int i=0; i<10; i++)
			{

			ArrayList upgrades = new ArrayList();
				for (int j=0; j<5; j++)
				{
					upgrades.Add(new Upgrade(j,1));
				}
				Car car = null;
				if (i==0)
				{
					car = new Car(i,false,upgrades);
				}
				else
				{
					car = new Car(i,true,upgrades);
				}
				
				Meniu_all.cars.Add(car);
			
			
			}

			#region Car+Scenes Last element(All Worlds/Cars)
			Car AllCarsElementG = new Car(-2, true, new ArrayList());
			Meniu_all.cars.Add(AllCarsElementG);
			#endregion
			for (int i=0; i<7; i++)
			{
				ArrayList Levels= new ArrayList();
				


			for (int j=0; j<10; j++)
			{
					Level lev;
					if (j == 0)
					{
						lev = new Level(j, false, j*100);	
					}
					else
					{
						lev = new Level(j, true, j*100);	
					}
					
				Levels.Add(lev);
			}
				Scene scene;
				if (i==0)
				{
					scene=new Scene(i,false,Levels);
				}
				else
				{
					scene=new Scene(i,true,Levels);
				}
				
				Meniu_all.scenes.Add(scene);
			}
			
			#region Car+Scenes Last element(All Worlds/Cars)
			Scene AllScenesElementG = new Scene(-2, true, new ArrayList());
			Meniu_all.scenes.Add(AllScenesElementG);
			#endregion
		}
		Staticinfo.setCars(Meniu_all.cars);
		Staticinfo.setScenes(Meniu_all.scenes);
		
		carsCount=Meniu_all.cars.Count;
	}
		
	/// <summary>
	/// Turns coins, both mute flags and every car and scene into the '@'-separated string that
	/// readPrefs parses. Separators are written only between items, so no section has a trailing
	/// separator.
	/// </summary>
	public static void writePrefs()
	{
		string tempString = string.Empty;
		
		tempString+=Meniu_all.coins.ToString();
		
		tempString+="@";
		
		tempString+=Meniu_all.sound.ToString();
		tempString+="@";
		tempString+=Meniu_all.music.ToString();
		tempString+="@";
		
		
		
		int i = 0;
		int j = 0;
		foreach (Car c in Staticinfo.cars)
		{
			tempString += c.index.ToString() + "$" + (c.locked).ToString() + "$";
			j=0;
			
			foreach (Upgrade u in c.upgrades)
			{
				tempString += u.index + "&" + u.level;
				
				if (j < c.upgrades.Count-1)
				{
					tempString += "%";
				}
				j++;
			}
			
			// The separator test counts Meniu_all.cars while the loop walks Staticinfo.cars; both
			// come from the same list given to Staticinfo in readPrefs.
			if (i < Meniu_all.cars.Count-1)
			{
				tempString += "#";
			}
			i++;
		}
		
		tempString+="@";
		
		i=0;
		j=0;
		foreach (Scene s in Staticinfo.scenes)
		{
			tempString += s.index.ToString() + "$" + (s.locked).ToString() + "$";
			j=0;
			foreach (Level l in s.levels)
			{
				tempString += l.index + "&" + l.locked + "&" + l.cost;
				
				if (j < s.levels.Count-1)
				{
					tempString += "%";
				}
				j++;
			}
			
			if (i < Meniu_all.scenes.Count-1)
			{
				tempString += "#";
			}
			i++;
		}
		
		PlayerPrefs.SetString("preferences", tempString);
	}
	
	void drawHeader(string text = "Default")
	{
		GUI.Label(new Rect(Screen.width/2-2*screenw,1*screenh,4*screenw,2*screenh),text);
	}
	
	/// <summary>
	/// Chooses the page-indicator image for screens 1, 2 and 4; any other screen draws nothing.
	/// </summary>
	void ShowNav()
	{
		Texture2D getting = null;
		bool cond=false;
		switch (meniulevel)
		{
		case 1:
			getting = nav1;
			break;
		case 2:
			getting = nav2;
			break;
		case 4:
			getting = nav3;
			break;
		default:
			cond=true;
			break;
		}
		if (!cond)
		{
			GUI.DrawTexture(new Rect(Screen.width/2-screenw,Screen.height-0.9f*screenh,2*screenw,1*screenh),getting);
		}
	}
	// Add editor maps from the saved preferences
	void ReadCMaps()
	{
		for (int i=0; i<20; i++)
		{
			Maps[i]= PlayerPrefs.GetString("CMap"+i);
		}
	}
	
	/// <summary>
	/// Opens the simple car purchase dialog by storing the car and its index and setting pop, which
	/// makes OnGUI draw BuyStuff.
	/// </summary>
	void Pop(Car C, int i)
	{
		queryCar = true;
		carToQuery = C;
		carToQueryIndex = i;
		pop=true;
	}

	/// <summary>
	/// Simple yes/no car purchase. Without enough coins it switches to the coin store by leaving
	/// pop set and turning querycoins on. With enough coins it unlocks the car in the list, saves,
	/// and closes.
	/// </summary>
	void BuyStuff(Car C, int i)
	{
		GUI.DrawTexture(new Rect(0f,0f,Screen.width,Screen.height),BkSelect);
		GUI.DrawTexture(new Rect(screenw*0.8f,0.2f*screenh,Screen.width-1.6f*screenw,Screen.height-1*screenh),Select_location);
		GUI.Label(new Rect(2*screenw,4*screenh,2*screenw,4*screenh),"Buy the "+C.name+" car for "+C.cost+" coins?");
		if (GUI.Button(new Rect(2*screenw,6*screenh,2*screenw,2*screenh),"Yes"))
		{
			mmSfx.audio.PlayOneShot(tap);
			print("yes");
			if (coins<C.cost)
			{
				querycoins = true;
				queryCar = false;
				
			}	
			else
			{
				coins-=C.cost;
				(Meniu_all.cars[i] as Car).locked = false;
				((Car)cars[i]).setTexture();
				writePrefs();
				queryCar = false;
				pop = false;
			}
		}
		if (GUI.Button(new Rect(4*screenw,6*screenh,2*screenw,2*screenh),"No"))
		{
			mmSfx.audio.PlayOneShot(tap);
			print("no");
			queryCar = false;
			carToQuery = null;
			carToQueryIndex = -1;
			pop = false;
		}
	}
	
	/// <summary>
	/// Coin store with five packs. It turns GUI.enabled back on because it can be drawn after a
	/// screen has disabled input. The second argument of each purchase is the pack's position in
	/// the SKU array, so coin32 is 4 and coin502 is 5.
	/// </summary>
	void BuyCoins()
	{
		GUI.enabled=true;
		GUI.DrawTexture(new Rect(0f,0f,Screen.width,Screen.height),BkSelect);
		GUI.DrawTexture(new Rect(screenw*0.8f,0.2f*screenh,Screen.width-1.6f*screenw,Screen.height-1*screenh),get_coins_simplu);
		GUI.DrawTexture(new Rect(screenw*1f,0.4f*screenh,2*screenh,2*screenh),single_coin);
		
		if (GUI.Button(new Rect(1.3f*screenw,2.6f*screenh,2.7f*screenw,9*screenh),string.Empty,coins_1))
		{
			mmSfx.audio.PlayOneShot(tap);
			print("coin30");
			tryToBuyProduct("hill_racing_free_coin32",4);
		}
		
		if (GUI.Button(new Rect(4*screenw,2.6f*screenh,2.7f*screenw,9*screenh),string.Empty,coins_2))
		{
			mmSfx.audio.PlayOneShot(tap);
			tryToBuyProduct("hill_racing_free_coin57",6);
		}
		if (GUI.Button(new Rect(6.7f*screenw,2.6f*screenh,2.7f*screenw,9*screenh),string.Empty,coins_3))
		{
			mmSfx.audio.PlayOneShot(tap);
			tryToBuyProduct("hill_racing_free_coin117",2);
		}
		if (GUI.Button(new Rect(9.4f*screenw,2.6f*screenh,2.7f*screenw,9*screenh),string.Empty,coins_4))
		{
			mmSfx.audio.PlayOneShot(tap);
			tryToBuyProduct("hill_racing_free_coin242",3);
		}
		if (GUI.Button(new Rect(12.1f*screenw,2.6f*screenh,2.7f*screenw,9*screenh),string.Empty,coins_5))
		{
			mmSfx.audio.PlayOneShot(tap);
			tryToBuyProduct("hill_racing_free_coin502",5);
		}
		MENIU_btn.normal.background=BTBackCoin;
		// Back closes the store however it was opened, whether through the pop flags or through
		// showBuyCoins.
		if (GUI.Button(new Rect(screenw*1.15f,screenh*11.5f,screenw*4.45f,screenh*3f),string.Empty,MENIU_btn))
		{
			mmSfx.audio.PlayOneShot(tap);
			print("back coins");
			querycoins = false;
			pop=false;
			showBuyCoins = false;
		}
		GUI.DrawTexture(new Rect(0f,0f,Screen.width,Screen.height),cadru_flip);
	}
	
	/// <summary>
	/// True once the main screen has shown its ad in the current visit.
	/// </summary>
	bool oncepershow;
	/// <summary>
	/// Shows an interstitial unless ads are removed or the multiplayer dashboard is open, then
	/// caches the next one so it is ready for the following visit.
	/// </summary>
	void showAd()
	{
		if (defines.removeAds)
		{
			return;
		}
		if (NextperManager.isDashboardActive)
		{
			return;
		}
		ChartboostAndroid.showInterstitial(CBLocation.Default);
		ChartboostAndroid.cacheInterstitial(CBLocation.Default);
	}
}
