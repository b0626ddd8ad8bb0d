/*
 * Runs the in-game heads-up display for a driving level in Unity's immediate-mode GUI: speed and
 * boost gauges, a fuel bar, readouts for distance, time and coins, and the pause, game-over and
 * level-complete panels. Update runs first each frame. It tracks the car's start and furthest x
 * position, raises the on-screen level at each distance band and sets Time.timeScale from the
 * shared pause and end flags. OnGUI then uses the same static flags to choose which panel to draw.
 * Checkpoint and ad-removal purchases go through tryToBuyProduct, which may sign in to play
 * services first and finish the purchase from the inventory callback. Progress is saved in
 * PlayerPrefs, partly as one delimited string built by writePrefs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HUD_car : MonoBehaviour
{
    /// <summary>
    /// Layout units computed once in Start. screenw and screenh split the screen into a 16 by 16
    /// grid, so on a 1920 by 1080 screen screenw is 120 pixels and screenh is 67.5 pixels.
    /// </summary>
    private float screenw;
    private float screenh;
    /// <summary>
    /// screenx and screeny scale a 960 by 640 reference layout. On a 1920 by 1280 screen both are
    /// 2, so the speedometer placed at reference x 220 is drawn at 440 pixels.
    /// </summary>
    private float screenx;
    private float screeny;
    /// <summary>
    /// These are static, so every instance and any other class share one value, and the values
    /// survive scene loads. Update stops time while either end flag or pause_game is set, and OnGUI
    /// shows the matching panel.
    /// </summary>
    public static bool pause_game;
    public static bool end_game;

    /// <summary>
    /// While true, OnGUI freezes time and draws the level-complete panel on every pass.
    /// </summary>
    public static bool complete;
    /// <summary>
    /// Holds Time.time as it was in Start. The HUD timer shows the difference, and because
    /// Time.time is scaled time, the timer does not advance while timeScale is 0.
    /// </summary>
    public static double TimeStart;
    public GameObject CAMX;

    private Texture2D SpeedUP;
    private Texture2D SpeedDOWN;
    private Texture2D speedometer;
    private Texture2D boostometer;
    private Texture2D ac;
    private Texture2D pause_simplu;
    private Texture2D game_over_simplu;
    private Texture2D restart;
    private Texture2D restart_selectat;
    private Texture2D resume;
    private Texture2D resume_selectat;
    private Texture2D unlock_and_play_all;
    private Texture2D get_new_car;
    private Texture2D get_new_car_or_bike;
    private Texture2D get_all_cars;
    private Texture2D unlock_and_play_next_lvl;
    private Texture2D try_again;
    private Texture2D try_yes;
    private Texture2D try_no;
    private Texture2D no_normal;
    private Texture2D no_selectat;
    private Texture2D yes_normal;
    private Texture2D yes_selectat;
    private Texture2D main_menu;
    private Texture2D create_checkpoint;
    private Texture2D get_a_better_car;
    private Texture2D make_your_car_better;
    private Texture2D get_all_worlds;
    private Texture2D fuel;
    private Texture2D fuel_bar;
    private Texture2D fuel_bk_tr;
    private Texture2D fuel_bk_tr_bar_stroke;
    private Texture2D stroke_fuel_bar;
    private Texture2D green_bar;
    private Texture2D orange_bar;
    private Texture2D red_bar;
    private Texture2D noAdsTex;
    private Texture2D congrats_simplu;
    private Texture2D coins_complete;
    private Texture2D next_lvl_complete;
    private Texture2D play_again_complete;
    private Texture2D distance_complete;

    /// <summary>
    /// Icons for the top-left readouts and the coin texture, loaded in Start.
    /// </summary>
    Texture2D distance_icon;
    Texture2D time_icon;
    Texture2D pause_icon;
    Texture2D BTcoins;

    /// <summary>
    /// Styles assigned in the Inspector; Start fills in their backgrounds, fonts and colours.
    /// </summary>
    public GUIStyle restartStyle;
    public GUIStyle resumeStyle;

    public GUIStyle tryYesStyle;
    public GUIStyle tryNoStyle;

    public GUIStyle labelStyle;
    public GUIStyle distanceStyle;

    public GUIStyle Level_;
    public GUIStyle MeniuGUI;

    /// <summary>
    /// Furthest x reached. It only advances after Pozitie_start has been recorded, and the distance
    /// labels and checklevel subtract Pozitie_start from it.
    /// </summary>
    public float Pozitie_max;
    /// <summary>
    /// Keeps the largest Pozitie_max this component has seen.
    /// </summary>
    public float Pozitie_max_stored;
    /// <summary>
    /// oldlevel is the highest distance level already rewarded. It is seeded from the saved best
    /// distance, so bands reached in earlier runs do not pay again. levelbest is the best run
    /// distance in metres for this scene and car.
    /// </summary>
    int oldlevel;
    int levelbest;
    Font Barthowheel40;
    float alltimemax;
    /// <summary>
    /// If this is true when the car first settles, Update treats the run as resumed from a
    /// checkpoint. It measures from x 0 and clears this flag and checkpoint_val.
    /// </summary>
    public static bool checkpoint_inst;
    /// <summary>
    /// -1 means the start x has not been taken yet. Until it changes, the furthest position stays
    /// untouched.
    /// </summary>
    public float Pozitie_start = -1f;
    
    /// <summary>
    /// -1 means no checkpoint value; Update sets it back to -1 when it handles a checkpoint start.
    /// </summary>
    public static float checkpoint_val = -1f;
    public GUIStyle coinsStyle;
    /// <summary>
    /// checkpoint is set when the create-checkpoint button is pressed. buycheckpoint makes OnGUI
    /// show the checkpoint confirmation. While setCheckpoint is true, the create-checkpoint button
    /// shows a warning instead of buying. checkpointx and checkpointy hold the car position saved
    /// by that button.
    /// </summary>
    bool checkpoint;
    bool buycheckpoint;
    float checkpointx;
    float checkpointy;
    Texture2D MeniuCheckpoint;
    Texture2D MeniuYes;
    Texture2D MeniuNo;
    Texture2D ConfirmCheckpoint;
    Texture2D ConfirmOk;
    Texture2D checkpointWarning;
    /// <summary>
    /// Level number shown during the run. It starts at 1, Update raises it each time the car passes
    /// the next distance band, and it is copied into CarScript.level.
    /// </summary>
    public int lvlcurent;
    bool lvlshow;
    /// <summary>
    /// Makes the end-of-run score report happen only once while end_game stays set.
    /// </summary>
    bool gamecenterSent;
    bool setCheckpoint;
    bool showCheckpointWarning;

    /// <summary>
    /// MoneyLevel is the coin total captured in Start. CoinEnd is the number of coins earned in
    /// this run, computed at game over.
    /// </summary>
    public int MoneyLevel, CoinEnd;
    /// <summary>
    /// Object created in Start that carries both the tap-sound source and the ambience source.
    /// </summary>
    GameObject mmSfx;
    private string Buy = string.Empty;

    /// <summary>
    /// Static, so other code can reach the looping ambience source and the audio script created in
    /// Start.
    /// </summary>
    public static AudioSource ambience;
    AudioClip tap;
    public static AudioScript audios;

    public static Vector3 initialPosition, initialRotation;

    /// <summary>
    /// Needle angle in degrees for the speed gauge. The starting value of -100 matches zero speed
    /// until the first Update runs.
    /// </summary>
    float rot = -100f;
    
    /// <summary>
    /// Text of the level-complete label, built in checklevel.
    /// </summary>
    string LevelUp = string.Empty;

    /// <summary>
    /// Read in authenticationSucceeded; it is cleared in Awake and when sign-in fails.
    /// </summary>
    bool mustShowLeaderboards;

    /// <summary>
    /// Index into the nine product IDs listed in billingSupportedEvent, for a purchase that is
    /// waiting on sign-in. -1 means no purchase is pending.
    /// </summary>
    int purchaseid = -1;

    /// <summary>
    /// Distance in metres that closes the next unrewarded level band; it is shown after the current
    /// distance in the HUD label.
    /// </summary>
    int shlvl;
    public float xx;
    public float yy;
    public static bool disableGui;
    /// <summary>
    /// True while the unlock overlay for a locked next scene is open; it also disables the
    /// level-complete buttons underneath.
    /// </summary>
    bool showUnlockNextWorld;
    Scene S;
    bool ShowLevelUp;

    /// <summary>
    /// Resets the shared flags, creates the audio objects, loads every texture and font from
    /// Resources and computes the layout units. OnGUI depends on all of this being done, because it
    /// draws with these textures and styles.
    /// </summary>
    void Start()
    {
        purchaseid = -1;
        GetAdsStatus();
        // Static values survive a scene reload, so without this reset a restarted level would
        // begin paused or already ended.
        pause_game = false;
        DataStatic.end_game = false;
        end_game = false;

        descriptionStyle.normal.textColor = Color.white; // text color
        needMoreMoneyStyle.normal.textColor = Color.white; // text color

        coinsStyle.font = Resources.Load("Grafica/Hud/Fonturi/Barthowheel_Regular") as Font;
        coinsStyle.normal.textColor = Color.yellow;

        // Screens at least 1024 pixels wide get the larger fonts for the unlock overlay text.
        if (Screen.width >= 1024)
        {
            descriptionStyle.font = Resources.Load("Grafica/Hud/Fonturi/Barthowheel40") as Font;
            needMoreMoneyStyle.font = Resources.Load("Grafica/Hud/Fonturi/Barthowheel28") as Font;
        }
        else
        {
            descriptionStyle.font = Resources.Load("Grafica/Hud/Fonturi/Barthowheel28") as Font;
            needMoreMoneyStyle.font = Resources.Load("Grafica/Hud/Fonturi/Barthowheel19") as Font;
        }

        setCheckpoint = false;

        print("HUD RESTART");

        // Sound and music are stored as strings and parsed to bool. A true value is used as the
        // mute setting, so a saved true means muted.
        Meniu_all.sound = bool.Parse(PlayerPrefs.GetString("sound","false"));
        // mmSfx ends up with two AudioSource components. The first, reached through .audio, plays
        // button taps; the second becomes the looping scene ambience.
        mmSfx = new GameObject();
        mmSfx.name = "SFX";
        mmSfx.AddComponent("AudioSource");
        mmSfx.audio.mute = Meniu_all.sound;
        mmSfx.audio.playOnAwake = false;
        mmSfx.AddComponent("AudioScript");
        
        
        Meniu_all.music = bool.Parse(PlayerPrefs.GetString("music","false"));
        ambience = mmSfx.AddComponent("AudioSource") as AudioSource;
        ambience.mute = Meniu_all.music;
        // The ambience clip path is built from the loaded scene name, so each scene needs a clip
        // with a matching name under Sounds.
        ambience.clip = (AudioClip)Resources.Load("Sounds/Ambience - " + Application.loadedLevelName);
        ambience.loop = true;
        ambience.Play();

        GameObject InGameSound = new GameObject();
        InGameSound.name = "In Game Sound";
        InGameSound.AddComponent("AudioSource");
        InGameSound.audio.clip = (AudioClip)Resources.Load("Sounds/In Game Theme");
        InGameSound.audio.loop = true;
        InGameSound.audio.volume = 0.2F;
        InGameSound.audio.mute = Meniu_all.music;
        InGameSound.audio.Play();

        complete = false;

        tap = (AudioClip)Resources.Load("Sounds/Button Tap");

        // Level 1 is set here and mirrored into CarScript.level before any distance has been
        // covered.
        lvlcurent = 1;
        CarScript.level = lvlcurent;

        // Finds the audio script by the name given to mmSfx above, so that name and this lookup
        // have to stay in step.
        audios = GameObject.Find("SFX").GetComponent("AudioScript") as AudioScript;

        // Snapshot of the coin total at the start of the run; game over subtracts it to get the
        // coins earned in this run.
        MoneyLevel = Meniu_all.coins;
        checkpoint = false;

        screenw = Screen.width / 16.0f;
        screenh = Screen.height / 16.0f;
        screenx = Screen.width / 960.0f;
        screeny = Screen.height / 640.0f;
        SpeedDOWN = (Texture2D)Resources.Load("Grafica/Hud/SpeedDOWN");
        SpeedUP = (Texture2D)Resources.Load("Grafica/Hud/SpeedUP");
        speedometer = (Texture2D)Resources.Load("Grafica/Hud/speed");
        boostometer = (Texture2D)Resources.Load("Grafica/Hud/boost");
        ac = (Texture2D)Resources.Load("Grafica/Hud/ac");
        pause_simplu = (Texture2D)Resources.Load("Grafica/Hud/pause/pause_simplu");
        restart = (Texture2D)Resources.Load("Grafica/Hud/pause/restart");
        resume = (Texture2D)Resources.Load("Grafica/Hud/pause/resume");
        get_new_car = (Texture2D)Resources.Load("Grafica/Hud/pause/get_new_car");
        restart_selectat = (Texture2D)Resources.Load("Grafica/Hud/pause/restart_selectat");
        resume_selectat = (Texture2D)Resources.Load("Grafica/Hud/pause/resume_selectat");
        main_menu = (Texture2D)Resources.Load("Grafica/Hud/pause/Main");
        no_normal = (Texture2D)Resources.Load("Grafica/Hud/game_over/no_normal");
        no_selectat = (Texture2D)Resources.Load("Grafica/Hud/game_over/no_selectat");
        yes_normal = (Texture2D)Resources.Load("Grafica/Hud/game_over/yes_normal");
        yes_selectat = (Texture2D)Resources.Load("Grafica/Hud/game_over/yes_selectat");
        get_new_car_or_bike = (Texture2D)Resources.Load("Grafica/Hud/pause/get_new_car_or_bike");
        noAdsTex = Resources.Load("Grafica/Meniu/NewButtons/NoAdsGame") as Texture2D;
        get_all_cars = (Texture2D)Resources.Load("Grafica/Hud/pause/get_all_cars");
        unlock_and_play_all = (Texture2D)Resources.Load("Grafica/Hud/pause/unlock_and_play_all");
        game_over_simplu = (Texture2D)Resources.Load("Grafica/Hud/game_over/game_over_simplu");
        unlock_and_play_next_lvl = (Texture2D)Resources.Load("Grafica/Hud/game_over/unlock_and_play_next_lvl");
        try_again = (Texture2D)Resources.Load("Grafica/Hud/game_over/try_again");
        try_yes = (Texture2D)Resources.Load("Grafica/Hud/game_over/try_yes");
        try_no = (Texture2D)Resources.Load("Grafica/Hud/game_over/try_no");
        create_checkpoint = (Texture2D)Resources.Load("Grafica/Hud/game_over/create_checkpoint");
        checkpointWarning = (Texture2D)Resources.Load("Grafica/Hud/game_over/already have checkpoint");
        get_a_better_car = (Texture2D)Resources.Load("Grafica/Hud/game_over/get_a_better_car");
        make_your_car_better = (Texture2D)Resources.Load("Grafica/Hud/game_over/make_your_car_better");
        fuel = (Texture2D)Resources.Load("Grafica/Hud/Fuel/fuel");
        fuel_bar = (Texture2D)Resources.Load("Grafica/Hud/Fuel/fuel_bar");
        fuel_bk_tr = (Texture2D)Resources.Load("Grafica/Hud/Fuel/fuel_bk_tr");
        fuel_bk_tr_bar_stroke = (Texture2D)Resources.Load("Grafica/Hud/Fuel/fuel_bk_tr_bar_stroke");
        stroke_fuel_bar = (Texture2D)Resources.Load("Grafica/Hud/Fuel/stroke_fuel_bar");
        green_bar = (Texture2D)Resources.Load("Grafica/Hud/Fuel/green_bar");
        orange_bar = (Texture2D)Resources.Load("Grafica/Hud/Fuel/orange_bar");
        red_bar = (Texture2D)Resources.Load("Grafica/Hud/Fuel/red_bar");
        congrats_simplu = (Texture2D)Resources.Load("Grafica/Hud/lvl_comp/congrats_simplu");
        coins_complete = (Texture2D)Resources.Load("Grafica/Hud/lvl_comp/coins_complete");
        next_lvl_complete = (Texture2D)Resources.Load("Grafica/Hud/lvl_comp/next_lvl_but");
        play_again_complete = (Texture2D)Resources.Load("Grafica/Hud/lvl_comp/play_again_but");
        distance_complete = (Texture2D)Resources.Load("Grafica/Hud/lvl_comp/distance_complete");
        BTcoins = (Texture2D)Resources.Load("Grafica/Meniu/Main/coin");

        distance_icon = (Texture2D)Resources.Load("Grafica/Hud/Icons/distance_icon");
        time_icon = (Texture2D)Resources.Load("Grafica/Hud/Icons/time_icon");
        pause_icon = (Texture2D)Resources.Load("Grafica/Hud/Icons/pause_icon");
        Barthowheel40 = (Font)Resources.Load("Grafica/Hud/Fonturi/Barthowheel40");

        MeniuCheckpoint = (Texture2D)Resources.Load("Grafica/Ingame/Checkpoint_meniu/Meniu");
        MeniuYes = (Texture2D)Resources.Load("Grafica/Ingame/Checkpoint_meniu/Yes");
        MeniuNo = (Texture2D)Resources.Load("Grafica/Ingame/Checkpoint_meniu/No");
        ConfirmCheckpoint = (Texture2D)Resources.Load("Grafica/Ingame/Checkpoint_meniu/Confirm");
        ConfirmOk = (Texture2D)Resources.Load("Grafica/Ingame/Checkpoint_meniu/Ok");

        get_all_worlds = (Texture2D)Resources.Load("Grafica/Hud/lvl_comp/get_all_worlds");


        distanceStyle.font = Barthowheel40;
        distanceStyle.normal.textColor = Color.white;

        // Each of these buttons switches to its selected texture while pressed, through the
        // style's active state.
        tryYesStyle.normal.background = yes_normal;
        tryYesStyle.active.background = yes_selectat;
        tryNoStyle.normal.background = no_normal;
        tryNoStyle.active.background = no_selectat;
        restartStyle.normal.background = restart;
        restartStyle.active.background = restart_selectat;
        resumeStyle.normal.background = resume;
        resumeStyle.active.background = resume_selectat;
        TimeStart = Time.time;
        // Loads the saved best distance and the level it reaches, so checklevel only pays for
        // bands beyond it.
        levelbest = readmaxdist();
        oldlevel = getmaxlevel();
        // Pre-caches an interstitial so that showAd can show one at once.
        ChartboostAndroid.cacheInterstitial(CBLocation.Default);
    }

    /// <summary>
    /// Subscribes to the sign-in and billing events. OnDisable removes the same handlers, so a
    /// reloaded scene does not leave callbacks pointing at a destroyed HUD. Two handlers are
    /// attached to purchaseSucceededEvent: PurchaseSucced applies the product, and
    /// purchaseSuccededMain only logs it.
    /// </summary>
    void OnEnable()
    {
        GPGManager.authenticationSucceededEvent += authenticationSucceeded;
        GPGManager.authenticationFailedEvent += authenticationFailed;

        GoogleIABManager.billingSupportedEvent += billingSupportedEvent;
        GoogleIABManager.purchaseSucceededEvent += PurchaseSucced;

        GoogleIABManager.queryInventoryFailedEvent += queryInventoryFailed;
        GoogleIABManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
        GoogleIABManager.purchaseSucceededEvent += purchaseSuccededMain;
        GoogleIABManager.purchaseFailedEvent += purchaseFailedMain;
        GetAdsStatus();
    }

    void OnDisable()
    {
        GPGManager.authenticationSucceededEvent -= authenticationSucceeded;
        GPGManager.authenticationFailedEvent -= authenticationFailed;

        GoogleIABManager.billingSupportedEvent -= billingSupportedEvent;
        GoogleIABManager.purchaseSucceededEvent -= PurchaseSucced;

        GoogleIABManager.queryInventoryFailedEvent -= queryInventoryFailed;
        GoogleIABManager.queryInventorySucceededEvent -= queryInventorySucceededEvent;
        GoogleIABManager.purchaseSucceededEvent -= purchaseSuccededMain;
        GoogleIABManager.purchaseFailedEvent -= purchaseFailedMain;
    }

    /// <summary>
    /// Starts billing at load only if the player is already signed in. Otherwise billing is started
    /// from authenticationSucceeded.
    /// </summary>
    void Awake()
    {
        PlayGameServices.enableDebugLog(true);
        mustShowLeaderboards = false;

        if (PlayGameServices.isSignedIn())
        {
            GoogleIAB.init("BILLING_PUBLIC_KEY_A");
        }
    }

    /// <summary>
    /// Step in the sign-in path that tryToBuyProduct starts. Starting billing leads to
    /// billingSupportedEvent, which queries the inventory; the inventory callback then buys the
    /// pending product. The leaderboard branch runs only when mustShowLeaderboards was already
    /// true.
    /// </summary>
    private void authenticationSucceeded(string result)
    {
        Debug.Log("Authentication succeded with result:" + result);
        GoogleIAB.init("BILLING_PUBLIC_KEY_B");
        if (mustShowLeaderboards == true)
        {
            mustShowLeaderboards = false;
            PlayGameServices.submitScore("LEADERBOARD_ID_MOUNTAIN", (int)PlayerPrefs.GetFloat("score", 0));
            PlayGameServices.showLeaderboards();
        }
    }

    /// <summary>
    /// Drops any purchase that was waiting on sign-in, so the next tap starts a fresh attempt.
    /// </summary>
    private void authenticationFailed(string result)
    {
        Debug.Log("Authentication failed with result:" + result);
        mustShowLeaderboards = false;
        purchaseid = -1;
    }

    private void billingSupportedEvent()
    {
        // The position of each ID in this array matches the purchaseid index handled in
        // queryInventorySucceededEvent. For example, index 7 is the checkpoint and index 8 is ad
        // removal.
        string[] skuArray = new string[9] { "hill_racing_free_all_cars", "hill_racing_free_all_worlds", "hill_racing_free_coin117", "hill_racing_free_coin242", "hill_racing_free_coin32", "hill_racing_free_coin502", "hill_racing_free_coin57", "hill_racing_free_checkpoint", "hill_racing_free_no_ads" };

        GoogleIAB.queryInventory(skuArray);
        Debug.Log("Query inventory success  " + skuArray.Length);
    }

    /// <summary>
    /// Finishes a purchase that was waiting on sign-in, then reapplies owned products from the
    /// returned inventory.
    /// </summary>
    private void queryInventorySucceededEvent(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus)
    {
        Debug.Log("queryInventorySucceededEvent " + purchases.Count + " SKUS: " + skus.Count);
        // -1 and any index outside 0 to 8 buy nothing.
        switch (purchaseid)
        {
            case -1:
                break;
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
        // Cleared before the restore loop, so a later inventory query does not buy the same
        // product again.
        purchaseid = -1;
        // Ad removal, all cars and all worlds are reapplied from owned purchases. Coin packs and
        // the checkpoint are not handled in this loop.
        foreach (GooglePurchase purchase in purchases)
        {
            Debug.Log("Purchase:" + purchase.productId);
            switch (purchase.productId)
            {
                case "hill_racing_free_no_ads":
                    defines.removeAds = true;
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
    private void queryInventoryFailed(string error)
    {
        Debug.Log("Query inventory failed reason: " + error);
    }

    private void purchaseFailedMain(string error)
    {
        Debug.Log("FAILED TO PURCHASE : " + error);
    }

    private void purchasewaitingMain(string str1, string str2)
    {
        Debug.Log("waiting: " + str1 + " ; " + str2);
    }

    private void purchaseSuccededMain(GooglePurchase purchase)
    {
        Debug.Log("We bought " + purchase.packageName + " with id " + purchase.productId);
    }

    /// <summary>
    /// Applies a completed purchase; this method handles only ad removal and the checkpoint.
    /// </summary>
    void PurchaseSucced(GooglePurchase pTemp)
    {
        switch (pTemp.productId)
        {
            case "hill_racing_free_no_ads":
                {
                    PlayerPrefs.SetInt("AdsStatus", 1);
                    defines.removeAds = true;
                }
                break;
            case "hill_racing_free_checkpoint":
                {
                    // These coordinates were written to PlayerPrefs by the create-checkpoint
                    // button in EndGame before the purchase started, because the result only
                    // arrives later, through this callback.
                    checkpointx = PlayerPrefs.GetFloat("checkpointx");
                    checkpointy = PlayerPrefs.GetFloat("checkpointy");
                    Staticinfo.setCheckpoint(Application.loadedLevelName, checkpointx, checkpointy);
                    buycheckpoint = true;
                    setCheckpoint = true;
                    // Consuming the checkpoint product lets it be bought again later.
                    GoogleIAB.consumeProduct("hill_racing_free_checkpoint");
                }
                break;
        }
    }

    /// <summary>
    /// When signed in, the product is bought at once, but only if no index is pending. Otherwise
    /// the local index is stored and sign-in starts; authenticationSucceeded, billingSupportedEvent
    /// and queryInventorySucceededEvent then complete the purchase. An index that is already
    /// pending is kept, so a second tap while waiting does not replace it.
    /// </summary>
    private void tryToBuyProduct(string purchaseId, int myLocalProductIndex)
    {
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
            {
                purchaseid = myLocalProductIndex;
            }
            PlayGameServices.authenticate();
        }
    }

/// <summary>
/// Loads the ad-removal flag from PlayerPrefs; any nonzero AdsStatus counts as removed.
/// </summary>
private void GetAdsStatus()
    {
        if (PlayerPrefs.GetInt("AdsStatus", 0) == 0)
        {
            defines.removeAds = false;
        }
        else
        {
            defines.removeAds = true;
        }
    }

    /// <summary>
    /// Runs before OnGUI each frame and keeps the values that OnGUI reads up to date: the needle
    /// angle, the start and furthest positions, the time scale and the level counter.
    /// </summary>
    void Update()
    {
        // Maps speed to a needle angle. A speed of 0 gives -100 degrees, 7.5 gives 0 and 15 gives
        // 100; higher speeds keep turning past 100.
        rot = 200f * Mathf.Abs(CarScript.carVelocity) / 15f - 100f;
        inAppPurchase();
        // The start x is taken on the first frame in which DataStatic.isonair is false, so the
        // distance is measured from where the car settles.
        if (!DataStatic.isonair && Pozitie_start == -1f && !checkpoint_inst)
        {
            Pozitie_start = transform.position.x;
        }
        else if (!DataStatic.isonair && Pozitie_start == -1f && checkpoint_inst)
        {
            // A run resumed from a checkpoint is measured from x 0. Once Pozitie_start is no
            // longer -1, neither branch runs again, so this happens only once.
            Pozitie_start = 0f;
            checkpoint_val = -1f;
            checkpoint_inst = false;
        }
        // Pozitie_max only advances once a start position exists.
        if (transform.position.x > Pozitie_max && Pozitie_start != -1f)
        {
            Pozitie_max = transform.position.x;
        }
        if (Pozitie_max > Pozitie_max_stored)
        {
            Pozitie_max_stored = Pozitie_max;
        }

        // Time stops while the game is paused, at game over, and in multiplayer until the match
        // starts.
        if (pause_game || DataStatic.end_game || end_game || (CarScript.multiplayerMode && !NextperManager.startTheGame))
        {
            Time.timeScale = 0;
        }
        // Time resumes only when no pause or end flag is set and either the match has started or
        // the game is single player. In every other case the scale set above stays at 0.
        if (!pause_game && !DataStatic.end_game && !end_game)
        {
            if (NextperManager.startTheGame || !CarScript.multiplayerMode)
            {
                Time.timeScale = 1.0f;
            }
        }
        // Level bands are measured from Pozitie_start to the current position, not the furthest
        // one. Below level 6 each band is 150 m, so level 1 moves to 2 past 150 m and level 5
        // moves to 6 past 750 m. From level 6 the threshold is 900 m plus 200 m for each level
        // beyond 6: level 6 moves to 7 past 900 m, and level 7 moves to 8 past 1100 m.
        if (lvlcurent < 6)
        {
            if (Mathf.Abs(transform.position.x - Pozitie_start) > lvlcurent * 150)
            {
                print(" aaaaa " + lvlshow + "  " + lvlcurent);
                lvlcurent++;
                lvlshow = true;
                // Resets the coin count kept for the level that has just begun.
                CarScript.coinslevel = 0;
                StartCoroutine(lvlShow());
            }
        }
        else if (Mathf.Abs(transform.position.x - Pozitie_start) > 900 + (lvlcurent - 6) * 200)
        {
            print(" aaaaa " + lvlshow + "  " + lvlcurent);
            lvlcurent++;
            lvlshow = true;
            CarScript.coinslevel = 0;
            StartCoroutine(lvlShow());
        }
    }
    /// <summary>
    /// Sets the coin target for the level just reached, plays the level sound and keeps the level
    /// label visible for 1.5 seconds. WaitForSeconds counts scaled time, so while timeScale is 0
    /// the label stays up until time runs again.
    /// </summary>
    IEnumerator lvlShow()
    {
        // Target coins by level: 500 for levels 1 to 2, 600 for 3 to 4, 700 for 5 to 6, 800 for 7
        // to 8 and 900 above that. Then 50 is added for each step of the selected scene index, so
        // level 3 in scene 2 gives 600 + 100 = 700.
        if (lvlcurent <= 2)
            CarScript.coinsPerLevel = 500;
        else if (lvlcurent > 2 && lvlcurent <= 4)
            CarScript.coinsPerLevel = 600;
        else if (lvlcurent > 4 && lvlcurent <= 6)
            CarScript.coinsPerLevel = 700;
        else if (lvlcurent > 6 && lvlcurent <= 8)
            CarScript.coinsPerLevel = 800;
        else if (lvlcurent > 8)
            CarScript.coinsPerLevel = 900;
        audios.PlayLevelComplete();
        CarScript.coinsPerLevel += Meniu_all.sceneSelected * 50;

        CarScript.level = lvlcurent;
        CarScript.startCoroutine = false;
        print("  lvlc  " + lvlcurent);
        yield return new WaitForSeconds(1.5f);
        lvlshow = false;

    }
    void inAppPurchase()
    {
    }
    /// <summary>
    /// Draws the checkpoint notice, then clears buycheckpoint and setCheckpoint six seconds of
    /// scaled time later. A coroutine runs synchronously up to its first yield, so these draw calls
    /// happen inside the StartCoroutine call made from OnGUI.
    /// </summary>
    IEnumerator showCheckpointInGame()
    {
        GUI.DrawTexture(new Rect(Screen.width * 0.35f, 0, Screen.width * 0.4f, Screen.height * 0.1f), ConfirmCheckpoint);
        GUI.Label(new Rect(Screen.width * 0.4f, 0, Screen.width * 0.4f, Screen.height * 0.1f), "Checkpoint was created \n on the " + checkpointx.ToString("00.00") + " meters", distanceStyle);   
        yield return new WaitForSeconds(6);
        buycheckpoint = false;
        setCheckpoint = false;
    }

    /// <summary>
    /// In multiplayer mode, leaves the current tournament before the caller loads the menu scene.
    /// </summary>
    void exitProtocol()
    {
        if (PlayerPrefs.GetString("gameMode") == "multi")
        {
            if (Nextpeer.IsCurrentlyInTournament())
            {
                NextperManager.UserWishesToExit();
            }
        }
    }

    /// <summary>
    /// Called by Unity for each GUI event, so everything here is drawn again on every pass. The
    /// gauges and fuel bar are drawn first on every pass, then the flags choose the overlays;
    /// whatever is drawn later sits on top.
    /// </summary>
    void OnGUI()
    {
        // While disableGui is true, every control drawn after this line in the pass is disabled.
        GUI.enabled = !disableGui;
        if (buycheckpoint && !end_game)
        {
            StartCoroutine("showCheckpointInGame");
        }
        // The two 128-unit gauge faces are placed in the 960 by 640 reference layout; the fuel
        // frame and icon are centred on the 16-column grid.
        GUI.DrawTexture(new Rect(220f * screenx, 530f * screeny, 128f * screenx, 128f * screeny), speedometer);
        GUI.DrawTexture(new Rect(610f * screenx, 530f * screeny, 128f * screenx, 128f * screeny), boostometer);
        GUI.DrawTexture(new Rect(Screen.width / 2 - 2 * screenw, Screen.height - 1.5f * screenh, 4 * screenw, 1.5f * screenh), fuel_bk_tr_bar_stroke);
        GUI.DrawTexture(new Rect(Screen.width / 2 - 2 * screenw, Screen.height - 1.5f * screenh, 4 * screenw, 1.5f * screenh), fuel);
        // The bar colour follows the fuel level: above 50 is green, above 25 is orange and
        // anything else is red, so exactly 25 shows red. The width is the fuel fraction of 2.8
        // grid columns, so 50 fuel draws 1.4 columns.
        if (CarScript.fuel > 50)
            GUI.DrawTexture(new Rect((Screen.width / 2) - 1.05f * screenw, Screen.height - 1.17f * screenh, (CarScript.fuel / 100) * 2.8f * screenw, 0.9f * screenh), green_bar);
        else if (CarScript.fuel > 25)
            GUI.DrawTexture(new Rect((Screen.width / 2) - 1.05f * screenw, Screen.height - 1.17f * screenh, (CarScript.fuel / 100) * 2.8f * screenw, 0.9f * screenh), orange_bar);
        else
            GUI.DrawTexture(new Rect((Screen.width / 2) - 1.05f * screenw, Screen.height - 1.17f * screenh, (CarScript.fuel / 100) * 2.8f * screenw, 0.9f * screenh), red_bar);

        // The driving controls and readouts appear only while no panel is open.
        if (!pause_game && !end_game && !DataStatic.end_game && !complete)
        {
            GUI.DrawTexture(new Rect(screenw * 0.5f, screenh * 12.5f, screenw * 3, screenh * 3), SpeedDOWN);
            GUI.DrawTexture(new Rect(screenw * 13.5f, screenh * 11.5f, screenw * 2, screenh * 4), SpeedUP);

            // Pays for newly reached distance levels before the labels below read oldlevel.
            checklevel();

            GUI.DrawTexture(new Rect(0.15f * screenw, 0.15f * screenh, 1.2f * screenh, 1.2f * screenh), distance_icon);

            // levelbest grows during the run; setmaxdist saves it on pause, at game over and at
            // level complete.
            if (Pozitie_max - Pozitie_start > levelbest)
                levelbest = (int)(Pozitie_max - Pozitie_start);
            // Uses the same bands as checklevel. An oldlevel of 2 shows 450 m as the next target;
            // an oldlevel of 6 shows 900 + 200 = 1100 m.
            if (oldlevel < 6)
                shlvl = ((oldlevel + 1) * 150);
            else
                shlvl = 900 + ((oldlevel - 5) * 200);
 
            GUI.Label(new Rect(1.3f * screenw, 0.25f * screenh, 7 * screenw, 2 * screenh), Mathf.Abs(transform.position.x - Pozitie_start).ToString("0") + " m/" + shlvl + "m (Best: " + levelbest + ")", distanceStyle);

            GUI.DrawTexture(new Rect(0.15f * screenw, 1.15f * screenh, 1.2f * screenh, 1.2f * screenh), time_icon);
            GUI.Label(new Rect(1.3f * screenw, 1.25f * screenh, 2 * screenw, 2 * screenh), (Time.time - TimeStart).ToString("0.0"), distanceStyle);

            GUI.DrawTexture(new Rect(0.2f * screenw, 2.5f * screenh, screenh, screenh), BTcoins);
            GUI.Label(new Rect(1.3f * screenw, 2.5f * screenh, 2 * screenw, 2 * screenh), Meniu_all.coins.ToString(), distanceStyle);

            MeniuGUI.normal.background = pause_icon;
            // Pausing saves the best distance and may show an interstitial; Update stops time on
            // the next frame.
            if (GUI.Button(new Rect(Screen.width - 2 * screenw, 0.15f * screenh, screenw * 1.5f, screenh * 2), "", MeniuGUI))
            {
                mmSfx.audio.PlayOneShot(tap);
                Debug.Log("pause");
                pause_game = true;
                setmaxdist(Mathf.Abs(levelbest));
                showAd();
            }

            // The level-complete text from checklevel takes priority over the plain level label
            // from lvlShow.
            if (ShowLevelUp)
            {
                GUI.color = Color.green;
                GUI.Label(new Rect(screenw * 6.5f, screenh * 7, screenw * 3f, screenh * 4), LevelUp, distanceStyle);
            }

            if (lvlshow&&!ShowLevelUp)
            {
                GUI.color = Color.green;
                GUI.Label(new Rect(screenw * 6.5f, screenh * 7, screenw * 3f, screenh * 4), "Level "+lvlcurent, distanceStyle);
            }
        }
        if (pause_game)
        {
            PauseMenu();
        }
        // At game over, the earned coins are reported once. After that, the checkpoint
        // confirmation, the checkpoint warning or the game-over panel is shown, in that order of
        // priority.
        if (end_game)
        {
            if (!gamecenterSent)
            {
                // Only this run's coins are reported: with 1000 coins at Start and 1350 now, 350
                // is submitted.
                CoinEnd = Meniu_all.coins - MoneyLevel;
                ReportScore(CoinEnd);
                gamecenterSent = true;
            }

            if (buycheckpoint)
            {
                ConfirmCheckPoint();
            }
            else
            {
                if (!showCheckpointWarning)
                {
                    EndGame();
                }
                else
                {
                    ShowCheckpointWarning();
                }
            }
        }
        // While the level-complete panel is up, every pass saves progress and the best distance
        // and stops time. GUI.enabled turns these buttons off while the unlock overlay is open.
        if (complete)
        {
            GUI.enabled = !showUnlockNextWorld;
            Meniu_all.writePrefs();
            setmaxdist(Mathf.Abs(levelbest));
            Debug.Log("TimeScale2");
            Time.timeScale = 0;

            GUI.DrawTexture(new Rect(Screen.width / 2 - 4f * screenw, Screen.height / 2 - 8f * screenh, 8f * screenw, 14f * screenh), congrats_simplu);
            MeniuGUI.normal.background = distance_complete;
            if (GUI.Button(new Rect(5f * screenw, screenh * 2.6f, screenw * 3.1f, 1.5f * screenh), "", MeniuGUI))
            {
                mmSfx.audio.PlayOneShot(tap);
                Debug.Log("complete");
                complete = false;
            }
            // Shows the furthest distance of this run with two decimals.
            GUI.Label(new Rect(8f * screenw, screenh * 3.0f, screenw * 3.1f, 1.5f * screenh), Mathf.Abs(Pozitie_max - Pozitie_start).ToString("0.00"), labelStyle);
            MeniuGUI.normal.background = coins_complete;
            if (GUI.Button(new Rect(5f * screenw, screenh * 4f, screenw * 3.1f, 1.5f * screenh), "", MeniuGUI))
            {
            }
            GUI.Label(new Rect(8f * screenw, screenh * 4.3f, screenw * 3.1f, 1.5f * screenh), Meniu_all.coins.ToString(), labelStyle);



            // The next-level button is hidden when the next entry in Staticinfo.scenes is named
            // "Get them all!".
            if (((Scene)Staticinfo.scenes[Meniu_all.sceneSelected + 1]).name != "Get them all!")
            {
                MeniuGUI.normal.background = next_lvl_complete;
                if (GUI.Button(new Rect(Screen.width / 2 - screenw * 3f, screenh * 5.5f, screenw * 3f, screenh * 1.5f), "", MeniuGUI))
                {
                    mmSfx.audio.PlayOneShot(tap);
                    GUI.depth = 0;
                    Debug.Log("next level");
                    // Moves on to the next scene and loads the art that Meniu_2 draws for the
                    // unlock overlay; Meniu_2 unloads that art when the overlay closes.
                    Meniu_all.sceneSelected++;
                    S = ((Scene)Staticinfo.scenes[Meniu_all.lastPlayedLevel]);


                    Meniu_all.cadru_simplu = (Texture2D)Resources.Load("Grafica/Meniu/Unlock/cadru_simplu");
                    Meniu_all.background_75 = (Texture2D)Resources.Load("Grafica/Meniu/Unlock/background_75");
                    Meniu_all.selectedCarTex = Resources.Load("Grafica/Meniu/Meniu_Poze_Teren2/teren_" + Meniu_all.sceneSelected + "b") as Texture;
                    Meniu_all.cancel = (Texture2D)Resources.Load("Grafica/Meniu/Unlock/cancel");
                    Meniu_all.single_coin = (Texture2D)Resources.Load("Grafica/Meniu/Get_Coins/coin");
                    Meniu_all.get_it = (Texture2D)Resources.Load("Grafica/Meniu/Unlock/get_it");

                    // A locked scene opens the unlock overlay instead of loading; the overlay's
                    // cancel button steps sceneSelected back.
                    if (((Scene)Staticinfo.scenes[Meniu_all.sceneSelected]).locked)
                    {
                        showUnlockNextWorld = true;
                    }
                    else
                    {
                        Application.LoadLevel(((Scene)Staticinfo.scenes[Meniu_all.sceneSelected]).name);
                    }
                }
            }
            MeniuGUI.normal.background = play_again_complete;
            if (GUI.Button(new Rect(Screen.width / 2, screenh * 5.5f, screenw * 3f, screenh * 1.5f), "", MeniuGUI))
            {
                mmSfx.audio.PlayOneShot(tap);
                Debug.Log("play again");
                complete = false;
                // In the Touch_Editor scene, a reload flag is set on Staticinfo before the scene
                // is reloaded.
                if (Application.loadedLevelName == "Touch_Editor")
                {
                    Staticinfo.editortouchreload = true;
                }
                writePrefs();
                // Single player reloads the current scene; in multiplayer, the player's end is
                // reported through NextperManager instead.
                if (PlayerPrefs.GetString("gameMode") != "multi")
                {
                    Application.LoadLevel(Application.loadedLevel);
                }
                else
                {
                    NextperManager.playerDied(0);
                }
            }
            // Each menu button saves progress, leaves any tournament and loads the Meniu scene.
            // meniulevel and PosVeh are static values that scene reads.
            MeniuGUI.normal.background = main_menu;
            if (GUI.Button(new Rect(Screen.width / 2 - screenw * 2f, screenh * 6.8f, screenw * 4f, screenh * 1.8f), "", MeniuGUI))
            {
                mmSfx.audio.PlayOneShot(tap);
                Debug.Log("main menu");
                Meniu_all.meniulevel = 0;
                Meniu_all.fromGame = true;
                Meniu_all.lastPlayedLevel = Meniu_all.sceneSelected;
                writePrefs();
                exitProtocol();
                Application.LoadLevel("Meniu");
            }
            MeniuGUI.normal.background = get_new_car_or_bike;
            if (GUI.Button(new Rect(Screen.width / 2 - screenw * 3f, screenh * 10.1f, screenw * 6f, screenh * 1.8f), "", MeniuGUI))
            {
                mmSfx.audio.PlayOneShot(tap);
                Debug.Log("get new car or bike");
                
                Meniu_all.meniulevel = 1;
                writePrefs();
                exitProtocol();
                Application.LoadLevel("Meniu");
            }
            MeniuGUI.normal.background = get_all_cars;
            if (GUI.Button(new Rect(Screen.width / 2 - screenw * 3f, screenh * 11.7f, screenw * 6f, screenh * 1.8f), "", MeniuGUI))
            {
                mmSfx.audio.PlayOneShot(tap);
                Debug.Log("get all cars");
                Meniu_all.meniulevel = 1;
                Meniu_all.PosVeh = 10;
                writePrefs();
                exitProtocol();
                Application.LoadLevel("Meniu");
            }
            MeniuGUI.normal.background = get_all_worlds;
            if (GUI.Button(new Rect(Screen.width / 2 - screenw * 3f, screenh * 8.5f, screenw * 6f, screenh * 1.8f), "", MeniuGUI))
            {
                mmSfx.audio.PlayOneShot(tap);
                Debug.Log("get all cars");
                Meniu_all.meniulevel = 2;
                Meniu_all.PosVeh = 7;
                writePrefs();
                exitProtocol();
                Application.LoadLevel("Meniu");
            }
        }
        // Drawn after the complete panel so that the overlay sits on top of it.
        if (showUnlockNextWorld)
        {
            Meniu_2();
        }
        // The rotation has to come last: RotateAroundPivot changes GUI.matrix for everything drawn
        // after it in the same pass, so only the needle turns. The pivot is the centre of the
        // 128-unit speedometer rect, 220+64 by 530+64 in reference units, plus a small pixel
        // offset.
        GUIUtility.RotateAroundPivot(rot, new Vector2(220f * screenx + 64f * screenx + 2.5f, 530f * screeny + 64f * screeny + 3.5f));
        GUI.DrawTexture(new Rect(220f * screenx, 530f * screeny, 128f * screenx, 128f * screeny), ac);

    }
    /// <summary>
    /// Drawn on every OnGUI pass while pause_game is set. Each button clears the flags it needs to,
    /// and Update then restores the time scale if nothing else keeps it at 0.
    /// </summary>
    void PauseMenu()
    {
        GUI.DrawTexture(new Rect(Screen.width / 2 - 4f * screenw, Screen.height / 2 - 6f * screenh, 8f * screenw, 12f * screenh), pause_simplu);
        // Restart reloads the scene, or in multiplayer reports the player's end, then saves
        // progress and clears the pause and end flags.
        if (GUI.Button(new Rect(Screen.width / 2 + 0.2f * screenw, screenh * 4.5f, screenw * 3f, screenh * 2f), "", restartStyle))
        {
            mmSfx.audio.PlayOneShot(tap);
            Debug.Log("restart");
            if (Application.loadedLevelName == "Touch_Editor")
            {
                Staticinfo.editortouchreload = true;
            }
            if (PlayerPrefs.GetString("gameMode") != "multi")
            {
                Application.LoadLevel(Application.loadedLevel);
            }
            else
            {
                NextperManager.playerDied(0);
            }
            writePrefs();
            pause_game = false;
            DataStatic.end_game = false;
            end_game = false;



        }
        // Resume only clears the flags; time starts again in the next Update.
        if (GUI.Button(new Rect(Screen.width / 2 - screenw * 3.2f, screenh * 4.5f, screenw * 3f, screenh * 2f), "", resumeStyle))
        {
            mmSfx.audio.PlayOneShot(tap);
            Debug.Log("resume");
            pause_game = false;
            end_game = false;
        }
        MeniuGUI.normal.background = main_menu;
        if (GUI.Button(new Rect(Screen.width / 2 - screenw * 2f, screenh * 7.3f, screenw * 4f, screenh * 2.3f), "", MeniuGUI))
        {
            mmSfx.audio.PlayOneShot(tap);
            Debug.Log("main menu");
            Meniu_all.meniulevel = 0;
            writePrefs();
            Meniu_all.lastPlayedLevel = Meniu_all.sceneSelected;
            Meniu_all.fromGame = true;
            pause_game = false;
            end_game = false;
            exitProtocol();
            Application.LoadLevel("Meniu");
        }
        MeniuGUI.normal.background = get_new_car_or_bike;
        if (GUI.Button(new Rect(Screen.width / 2 - screenw * 3f, screenh * 9.5f, screenw * 6f, screenh * 1.8f), "", MeniuGUI))
        {
            mmSfx.audio.PlayOneShot(tap);
            Debug.Log("get new car or bike");
            Meniu_all.meniulevel = 1;
            writePrefs();
            pause_game = false;
            end_game = false;
            exitProtocol();
            Application.LoadLevel("Meniu");
        }
        MeniuGUI.normal.background = get_all_cars;
        if (GUI.Button(new Rect(Screen.width / 2 - screenw * 3f, screenh * 11.4f, screenw * 6f, screenh * 2.3f), "", MeniuGUI))
        {
            mmSfx.audio.PlayOneShot(tap);
            Debug.Log("get all cars");
            Meniu_all.meniulevel = 1;
            Meniu_all.PosVeh = 10;
            writePrefs();
            pause_game = false;
            end_game = false;
            exitProtocol();
            Application.LoadLevel("Meniu");
        }
    }

    /// <summary>
    /// Styles for the unlock overlay text; Start sets their fonts and colours.
    /// </summary>
    public GUIStyle descriptionStyle;
    public GUIStyle needMoreMoneyStyle;
    public GUIStyle MENIU_btn;

    /// <summary>
    /// Overlay that offers to unlock the scene chosen by the next-level button, using the textures
    /// loaded just before it opened. It turns GUI back on because the complete panel turned it off.
    /// </summary>
    private void Meniu_2()
    {
        GUI.enabled = true;
        GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), Meniu_all.background_75);
        GUI.DrawTexture(new Rect(screenw * 1.8f, 1f * screenh, Screen.width - 3.6f * screenw, Screen.height - 3f * screenh), Meniu_all.cadru_simplu);

        // coins holds the scene's unlock cost; the shortfall line is shown only when the player
        // has fewer coins than that.
        Scene _scn = Staticinfo.getScene(Meniu_all.sceneSelected);
        int coins = _scn.cost;

        GUI.DrawTexture(new Rect(screenw * 4f, 3.5f * screenh, 8f * screenw, 6f * screenh), Meniu_all.selectedCarTex);

        // With a cost of 1500 and 1200 coins owned, the labels read "Unlock cost: 1,500 Coins" and
        // "You need: 300 Coins more".
        GUI.Label(new Rect(Meniu_all.textsPosX * 5f, screenh * 9.4f, screenw * 10, screenh * 2), "Unlock cost: " + (coins).ToString("#,##0.##") + " Coins", descriptionStyle);
        if (coins > Meniu_all.coins)
        {
            GUI.Label(new Rect(Meniu_all.textsPosX * 5.5f, screenh * 10.3f, screenw * 10, screenh * 2), "(You need: " + (coins - Meniu_all.coins).ToString("#,##0.##") + " Coins more)", needMoreMoneyStyle);
        }
        MENIU_btn.normal.background = Meniu_all.cancel;

        // Cancel frees the overlay textures and undoes the sceneSelected step made by the
        // next-level button.
        if (GUI.Button(new Rect(screenw * 1.8f, 1f * screenh, 2 * screenw, 2 * screenh), "", MENIU_btn))
        {
            mmSfx.audio.PlayOneShot(tap);

            Resources.UnloadAsset(Meniu_all.cadru_simplu);
            Resources.UnloadAsset(Meniu_all.background_75);
            Resources.UnloadAsset(Meniu_all.selectedCarTex);
            Resources.UnloadAsset(Meniu_all.cancel);
            Resources.UnloadAsset(Meniu_all.single_coin);
            Resources.UnloadAsset(Meniu_all.get_it);

            Meniu_all.sceneSelected--;
            showUnlockNextWorld = false;
        }



        MENIU_btn.normal.background = Meniu_all.get_it;
        if (GUI.Button(new Rect(Screen.width / 2 - 2 * screenw, Screen.height / 2 + 3f * screenh, 4 * screenw, 2 * screenh), "", MENIU_btn))
        {
            mmSfx.audio.PlayOneShot(tap);
            // With enough coins, the scene is unlocked, paid for, saved and loaded. Otherwise the
            // player is sent to the menu with showBuyCoins set. The overlay textures are unloaded
            // in both cases.
            if (coins <= Meniu_all.coins)
            {
                _scn.locked = false;

                Meniu_all.coins -= coins;
                writePrefs();
                Application.LoadLevel(((Scene)Staticinfo.scenes[Meniu_all.sceneSelected]).name);
            }
            else
            {
                Debug.Log("main menu");
                Meniu_all.meniulevel = 0;
                Meniu_all.fromGame = true;
                pause_game = false;
                end_game = false;
                Meniu_all.showBuyCoins = true;
                writePrefs();
                exitProtocol();
                Application.LoadLevel("Meniu");
            }
            Resources.UnloadAsset(Meniu_all.cadru_simplu);
            Resources.UnloadAsset(Meniu_all.background_75);
            Resources.UnloadAsset(Meniu_all.selectedCarTex);
            Resources.UnloadAsset(Meniu_all.cancel);
            Resources.UnloadAsset(Meniu_all.single_coin);
            Resources.UnloadAsset(Meniu_all.get_it);
        }
        GUI.Label(new Rect(screenw * 11, Screen.height - 14.5f * screenh, screenw * 4, screenh * 2), Meniu_all.coins.ToString(), coinsStyle);
        GUI.DrawTexture(new Rect(screenw * 10, Screen.height - 14.5f * screenh, screenh * 1.3f, screenh * 1.3f), Meniu_all.single_coin);
    }

    /// <summary>
    /// Skips ads when ad removal is owned; after an interstitial is shown, the next one is cached
    /// straight away.
    /// </summary>
    public static void showAd()
    {
        if (defines.removeAds)
        {
            return;
        }
        ChartboostAndroid.showInterstitial(CBLocation.Default);
        ChartboostAndroid.cacheInterstitial(CBLocation.Default);
    }
    /// <summary>
    /// Game-over panel, drawn on each pass while end_game is set and no checkpoint dialog is
    /// showing; each pass also saves progress and the best distance.
    /// </summary>
    void EndGame()
    {
        Meniu_all.writePrefs();

        setmaxdist(Mathf.Abs(levelbest));

        GUI.DrawTexture(new Rect(Screen.width / 2 - 4f * screenw, Screen.height / 2 - 7f * screenh, 8f * screenw, 13f * screenh), game_over_simplu);
        MeniuGUI.normal.background = try_again;
        if (GUI.Button(new Rect(Screen.width / 2 - screenw * 3f, screenh * 3.2f, screenw * 3f, screenh * 2f), "", MeniuGUI))
        {

        }


        // Yes retries: it calls CarR on the child Kill component, clears end_game, then reloads
        // the scene or, in multiplayer, reports the player's end.
        if (GUI.Button(new Rect(Screen.width / 2 + 0.3f * screenw, screenh * 2.6f, screenw * 3.1f, 1.5f * screenh), "", tryYesStyle))
        {
            mmSfx.audio.PlayOneShot(tap);
            Debug.Log("yes");
            GetComponentInChildren<Kill>().CarR();
            end_game = false;
            if (Application.loadedLevelName == "Touch_Editor")
            {
                Staticinfo.editortouchreload = true;
            }
            if (PlayerPrefs.GetString("gameMode") != "multi")
            {
                Application.LoadLevel(Application.loadedLevel);
            }
            else
            {
                NextperManager.playerDied(0);
            }
        }
        // No returns to the first page of the Meniu scene and records the scene just played.
        if (GUI.Button(new Rect(Screen.width / 2 + 0.3f * screenw, screenh * 4.3f, screenw * 3.1f, 1.5f * screenh), "", tryNoStyle))
        {
            mmSfx.audio.PlayOneShot(tap);
            Debug.Log("no");
            GetComponentInChildren<Kill>().CarR();
            end_game = false;
            Meniu_all.fromGame = true;
            Meniu_all.lastPlayedLevel = Meniu_all.sceneSelected;
            Meniu_all.meniulevel = 0;
            exitProtocol();
            Application.LoadLevel("Meniu");
        }
        MeniuGUI.normal.background = create_checkpoint;
        // The car position is stored in PlayerPrefs first, because PurchaseSucced reads it back
        // when the purchase completes. While setCheckpoint is true, a warning is shown instead of
        // starting a purchase.
        if (GUI.Button(new Rect(Screen.width / 2 - screenw * 3.5f, screenh * 6.4f, screenw * 6.5f, screenh * 2.5f), "", MeniuGUI))
        {
            checkpointx = transform.position.x;
            checkpointy = transform.position.y;
            PlayerPrefs.SetFloat("checkpointx", checkpointx);
            PlayerPrefs.SetFloat("checkpointy", checkpointy);
            mmSfx.audio.PlayOneShot(tap);
            Debug.Log("create checkpoint");
            print("buy checkpoint");
            checkpoint = true;
            if (!setCheckpoint)
            {
                // Index 7 matches the checkpoint ID in the list in billingSupportedEvent.
                tryToBuyProduct("hill_racing_free_checkpoint", 7);
            }
            else
            {
                showCheckpointWarning = true;
            }
        }
        MeniuGUI.normal.background = make_your_car_better;
        if (GUI.Button(new Rect(Screen.width / 2 - screenw * 3f, screenh * 8.9f, screenw * 6f, screenh * 2.5f), "", MeniuGUI))
        {
            mmSfx.audio.PlayOneShot(tap);
            Debug.Log("make your car better");
            GetComponentInChildren<Kill>().CarR();
            Meniu_all.meniulevel = 1;
            Meniu_all.PosVeh = 10;
            writePrefs();
            end_game = false;
            pause_game = false;
            exitProtocol();
            Application.LoadLevel("Meniu");
        }


        // Starts the ad-removal purchase with index 8, matching the order of the product list.
        MeniuGUI.normal.background = noAdsTex;
        if (GUI.Button(new Rect(Screen.width / 2 - screenw * 3f, screenh * 11.4f, screenw * 6f, screenh * 2f), "", MeniuGUI))
        {
            mmSfx.audio.PlayOneShot(tap);
            tryToBuyProduct("hill_racing_free_no_ads", 8);
        }
    }

    /// <summary>
    /// Dismissing the warning clears its flag, so OnGUI goes back to the game-over panel.
    /// </summary>
    void ShowCheckpointWarning()
    {
        GUI.DrawTexture(new Rect(Screen.width / 2 - 4f * screenw, Screen.height / 2 - 6f * screenh, 8f * screenw, 12f * screenh), checkpointWarning);
        MeniuGUI.normal.background = ConfirmOk;
        if (GUI.Button(new Rect(screenw * 6f, screenh * 11f, screenw * 4f, screenh * 2f), "", MeniuGUI))
        {
            mmSfx.audio.PlayOneShot(tap);
            showCheckpointWarning = false;
        }
    }

    void BuyCheckPoint()
    {
        GUI.DrawTexture(new Rect(screenw * 4f, screenh * 2f, screenw * 8f, screenh * 12f), MeniuCheckpoint);
        MeniuGUI.normal.background = MeniuYes;
        if (GUI.Button(new Rect(screenw * 5f, screenh * 9f, screenw * 6f, screenh * 2f), "", MeniuGUI))
        {
            mmSfx.audio.PlayOneShot(tap);
            tryToBuyProduct("hill_racing_free_checkpoint", 7);
        }
        MeniuGUI.normal.background = MeniuNo;
        if (GUI.Button(new Rect(screenw * 5f, screenh * 11.5f, screenw * 6f, screenh * 2f), "", MeniuGUI))
        {
            checkpoint = false;
        }
    }

    /// <summary>
    /// Shown instead of the game-over panel once the checkpoint purchase succeeds; OK restarts the
    /// run the same way as the retry button.
    /// </summary>
    void ConfirmCheckPoint()
    {
        GUI.DrawTexture(new Rect(screenw * 4f, screenh * 2f, screenw * 8f, screenh * 12f), ConfirmCheckpoint);
        GUI.Label(new Rect(screenw * 5f, screenh * 4f, screenw * 6f, screenh * 8f), "Checkpoint was created \n on the " + checkpointx.ToString("00.00") + " meters", distanceStyle);
        MeniuGUI.normal.background = ConfirmOk;
        if (GUI.Button(new Rect(screenw * 6f, screenh * 11f, screenw * 4f, screenh * 2f), "", MeniuGUI))
        {
            mmSfx.audio.PlayOneShot(tap);
            GetComponentInChildren<Kill>().CarR();
            if (Application.loadedLevelName == "Touch_Editor")
            {
                Staticinfo.editortouchreload = true;
            }
            end_game = false;
            if (PlayerPrefs.GetString("gameMode") != "multi")
            {
                Application.LoadLevel(Application.loadedLevel);
            }
            else
            {
                NextperManager.playerDied(0);
            }
        }
    }

    void setPlayAgain()
    {
        if (CarScript.multiplayerMode)
        {
            transform.position += new Vector3(0, 5f, 0);
            transform.rotation = Quaternion.Euler(initialRotation);
            CarScript.fuel = 100;
            pause_game = false;
            DataStatic.end_game = false;
            end_game = false;
        }
        else
        {
            Application.LoadLevel(Application.loadedLevel);
        }
    }

    /// <summary>
    /// Turns the furthest run distance into a level, using integer division. 750 m gives 750 / 150
    /// = 5, and 1000 m gives 6 + 100 / 200 = 6. When the result is above oldlevel, the text is set
    /// and the reward for level nou, getcoins(nou - 1), is added; going from 4 to 5 adds
    /// getcoins(4) = 150.
    /// </summary>
    void checklevel()
    {
        int en = Mathf.FloorToInt(Mathf.Abs(Pozitie_max - Pozitie_start));
        int nou;
        if (en <= 900)
            nou = en / 150;
        else
            nou = 6 + (en - 900) / 200;
        if (oldlevel < nou)
        {
            LevelUp = "  Level " + nou + "\nCompleted!";
            ShowLevelUp = true;
            StartCoroutine(ShowNextLevel());
            Meniu_all.coins += getcoins(nou - 1);
            oldlevel = nou;
        }
    }

    void ShowMessage(string textinfo)
    {
        UnityEngine.Object obj = Resources.Load("Prefabs/floatingText");
        GameObject instanceMessage = Instantiate(obj, Vector3.zero, Quaternion.identity) as GameObject;
        instanceMessage.SendMessage("Display", textinfo);
    }

    /// <summary>
    /// Hides the level-complete text 2.5 seconds of scaled time after it appeared.
    /// </summary>
    IEnumerator ShowNextLevel()
    {
        yield return new WaitForSeconds(2.5f);
        ShowLevelUp = false;
    }

    /// <summary>
    /// The best distance is stored per scene and per car, under a key made of the scene name, "max"
    /// and CarScript.numeMasina.
    /// </summary>
    void setmaxdist(int dist)
    {
        PlayerPrefs.SetInt(Application.loadedLevelName + "max" + CarScript.numeMasina, dist);
    }

    /// <summary>
    /// Returns 0 when nothing has been saved yet for this scene and car.
    /// </summary>
    int readmaxdist()
    {
        return PlayerPrefs.GetInt(Application.loadedLevelName + "max" + CarScript.numeMasina, 0);
    }

    /// <summary>
    /// Uses the same bands as checklevel: 1300 m gives 6 + 400 / 200 = 8, and 0 m gives 0.
    /// </summary>
    int getmaxlevel()
    {
        int dist = readmaxdist();
        int cat;
        if (dist <= 900)
            cat = dist / 150;
        else
            cat = 6 + (dist - 900) / 200;
        return cat;
    }

    /// <summary>
    /// Reward by zero-based index. Levels 1 to 3 pay 100, 4 to 6 pay 150, 7 to 8 pay 200 and 9 to
    /// 10 pay 250; any index outside 0 to 9 pays 0.
    /// </summary>
    int getcoins(int _index)
    {
        int[] coinsArr = new int[] { 100, 100, 100, 150, 150, 150, 200, 200, 250, 250 };
        if (_index >= 0 && _index < coinsArr.Length)
        {
            return coinsArr[_index];
        }
        else
        {
            Debug.Log("Shouldn't get in here...");
            return 0;
        }
    }

    /// <summary>
    /// Builds one PlayerPrefs string from coins, sound, music, cars and scenes. Sections are
    /// separated by @, entries by #, an entry's fields by $, sub-items by %, and a sub-item's
    /// fields by &amp;. For 300 coins, sound False and music True, the string begins
    /// 300@False@True@.
    /// </summary>
    public static void writePrefs()
    {
        string stringToSave = string.Empty;
        stringToSave += Meniu_all.coins.ToString();
        stringToSave += "@";
        stringToSave += Meniu_all.sound.ToString();
        stringToSave += "@";
        stringToSave += Meniu_all.music.ToString();
        stringToSave += "@";
        int i = 0;
        foreach (Car car in Staticinfo.cars)
        {
            // Car entry: index$locked$ followed by index&level for each upgrade.
            stringToSave += car.index.ToString() + '$' + car.locked.ToString() + '$';
            int j = 0;
            foreach (Upgrade upgrade in car.upgrades)
            {
                stringToSave += upgrade.index + "&" + upgrade.level;
                if (j < car.upgrades.Count - 1)
                {
                    stringToSave += '%';
                }
                j++;
            }
            if (i < Meniu_all.cars.Count - 1)
                stringToSave += "#";
            i++;
        }

        stringToSave += "@";

        i = 0;
        foreach (Scene scene in Staticinfo.scenes)
        {
            // Scene entry: index$locked$ followed by index&locked&cost for each level.
            stringToSave += scene.index.ToString() + '$' + scene.locked.ToString() + '$';
            int j = 0;
            foreach (Level level in scene.levels)
            {
                stringToSave += level.index + "&" + level.locked + "&" + level.cost;
                if (j < scene.levels.Count - 1)
                {
                    stringToSave += '%';
                }
                j++;
            }
            if (i < Meniu_all.scenes.Count - 1)
                stringToSave += '#';
            i++;
        }
        PlayerPrefs.SetString("preferences", stringToSave);
    }

    /// <summary>
    /// Chooses the leaderboard from the scene name; a scene that is not listed submits nothing.
    /// </summary>
    void ReportScore(long score)
    {
        switch (Application.loadedLevelName)
        {
            case "Mountain":
                submitScore(score, "LEADERBOARD_ID_MOUNTAIN");
                break;
            case "City":
                submitScore(score, "LEADERBOARD_ID_CITY");
                break;
            case "Desert":
                submitScore(score, "LEADERBOARD_ID_DESERT");
                break;
            case "Snow":
                submitScore(score, "LEADERBOARD_ID_SNOW");
                break;
            case "Moon":
                submitScore(score, "LEADERBOARD_ID_MOON");
                break;
            case "Forest":
                submitScore(score, "LEADERBOARD_ID_FOREST");
                break;
            case "Mars":
                submitScore(score, "LEADERBOARD_ID_MARS");
                break;
        }
    }

    /// <summary>
    /// Submits only when the player is signed in.
    /// </summary>
    void submitScore(long score, string leaderboardID)
    {
        if (PlayGameServices.isSignedIn())
        {
            PlayGameServices.submitScore(leaderboardID, score);
        }
    }
}
