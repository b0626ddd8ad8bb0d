using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests
{
	/// <summary>
	/// Staticinfo holds untyped lists, so the helpers cast by index.
	/// </summary>
	static Car CarAt(int i) { return (Car)Staticinfo.cars[i]; }
	static Scene SceneAt(int i) { return (Scene)Staticinfo.scenes[i]; }

	/// <summary>
	/// The two extra frames let the menu react after the key is released.
	/// </summary>
	static void Arrow(string key, int frames)
	{
		Play.Hold(key, frames);
		Host.Frames(2);
	}

	[Fact]
	public void FirstRunMakesTheDefaultsAndAReloadReadsBackWhatWasSaved()
	{
		Play.Start();
		Assert.Equal(11, Staticinfo.cars.Count);
		Assert.False(CarAt(0).locked);
		Assert.All(Enumerable.Range(1, 9), i => Assert.True(CarAt(i).locked));
		// The last of the 11 cars carries index -2 and is left out of the unlocked checks.
		Assert.Equal(-2, CarAt(10).index);
		Assert.Equal(8, Staticinfo.scenes.Count);
		Assert.False(SceneAt(0).locked);
		Assert.Equal("Get them all!", SceneAt(7).name);
		Assert.Equal(0, Meniu_all.coins);
		// The first car's first upgrade pair reads "0&1", meaning level 1, followed by pairs 1&1
		// to 4&1.
		Assert.StartsWith("0@False@False@0$False$0&1%1&1%2&1%3&1%4&1#1$True$", PlayerPrefs.GetString("preferences"));

		Meniu_all.coins = 1234;
		CarAt(3).locked = false;
		((Upgrade)CarAt(0).upgrades[2]).level = 7;
		((Level)SceneAt(0).levels[1]).locked = false;
		SceneAt(2).locked = false;
		Meniu_all.writePrefs();
		Host.LoadScene("Meniu");
		Host.Frames(2);

		Assert.Equal(1234, Meniu_all.coins);
		Assert.False(CarAt(3).locked);
		// An unlocked car's button takes the sprite name ending in "b".
		Assert.Equal("Grafica/Meniu/Meniu_Poze3/car_3b", CarAt(3).button.name);
		Assert.True(CarAt(4).locked);
		Assert.Equal(7, ((Upgrade)CarAt(0).upgrades[2]).level);
		Assert.False(((Level)SceneAt(0).levels[1]).locked);
		Assert.False(SceneAt(2).locked);
		Assert.Equal(11, Staticinfo.cars.Count);
		Assert.Equal(8, Staticinfo.scenes.Count);
	}

	[Fact]
	public void TheMenuPathLoadsTheChosenWorldAndPreviousStepsBack()
	{
		Play.Start();
		((Scene)Staticinfo.scenes[1]).locked = false;
		Play.Press(Play.MainPlay);
		// meniulevel goes 0 for main, 1 for car choice, 2 for world choice, 4 for upgrades, 7 for
		// the last screen before play, and 6 for settings.
		Assert.Equal(1, Meniu_all.meniulevel);
		Arrow("right", 1);
		Assert.Equal(1, Meniu_all.carSelected);
		Arrow("left", 1);
		Assert.Equal(0, Meniu_all.carSelected);
		Play.Press(Play.Next);
		Assert.Equal(2, Meniu_all.meniulevel);
		Play.Press("Grafica/Meniu/Select/Back");
		Assert.Equal(1, Meniu_all.meniulevel);
		Play.Press(Play.Next);
		Arrow("right", 1);
		Assert.Equal(1, Meniu_all.sceneSelected);
		Play.Press(Play.Next);
		Assert.Equal(4, Meniu_all.meniulevel);
		Play.Press(Play.Next);
		Assert.Equal(7, Meniu_all.meniulevel);
		Play.Press("Grafica/Meniu/Select/Play");
		Assert.Equal("City", Application.loadedLevelName);
	}

	[Fact]
	public void UnlockingACarTakesItsCostOrSendsToTheCoinShop()
	{
		Play.Start();
		Meniu_all.coins = 6000;
		Play.Press(Play.MainPlay);
		Arrow("right", 1);
		Play.Press(Play.Next);
		Assert.True(Play.Shows("Unlock cost: 5,000 Coins"));
		Play.Press("Grafica/Meniu/Unlock/get_it");
		// Car 1 costs 5,000, so 6,000 leaves 1,000. Car 2 needs 9,000 more, so its cost is 10,000.
		Assert.Equal(1000, Meniu_all.coins);
		Assert.False(CarAt(1).locked);
		Assert.Equal("Grafica/Meniu/Meniu_Poze3/car_1b", CarAt(1).button.name);
		Assert.Contains("1$False$", PlayerPrefs.GetString("preferences"));

		Arrow("right", 1);
		Play.Press(Play.Next);
		Assert.True(Play.Shows("(You need: 9,000 Coins more)"));
		Play.Press("Grafica/Meniu/Unlock/cancel");
		Assert.False(Play.Shows("(You need: 9,000 Coins more)"));
		Play.Press(Play.Next);
		Play.Press("Grafica/Meniu/Unlock/get_coins_but");
		Assert.True(Play.Shows("Grafica/Meniu/Get_Coins/get_coins_simplu"));
		Assert.True(CarAt(2).locked);
		// Going to the coin shop leaves the car locked and the coins unchanged.
		Assert.Equal(1000, Meniu_all.coins);
	}

	[Fact]
	public void AnUpgradeCostsItsLevelsPriceAndStopsAtFull()
	{
		Play.Start();
		Meniu_all.coins = 250;
		Play.Press(Play.MainPlay);
		Play.Press(Play.Next);
		Play.Press(Play.Next);
		Assert.Equal(4, Meniu_all.meniulevel);
		Play.Click(Play.Buttons("Grafica/Meniu/Unlock/upgrade_now").First().Rect);
		Assert.True(Play.Shows("Unlock cost: 250 Coins"));
		Play.Press("Grafica/Meniu/Unlock/upgrade_now");
		Upgrade engine = (Upgrade)CarAt(0).upgrades[0];
		Assert.Equal(2, engine.level);
		Assert.Equal(0, Meniu_all.coins);
		// Level 1 to 2 of the engine costs 250, the whole purse, and the first pair is stored as
		// "0&2".
		Assert.StartsWith("0@False@False@0$False$0&2%", PlayerPrefs.GetString("preferences"));

		engine.level = 15;
		Host.Frame();
		Assert.True(Play.Shows("Full"));
	}

	[Fact]
	public void SettingsMuteTheMusicAndTheSoundAndSaveThem()
	{
		Play.Start();
		Play.Press("Grafica/Meniu/Main/Settings");
		Assert.Equal(6, Meniu_all.meniulevel);
		// The two rects are the music and sound toggles on the settings screen, and each toggle
		// saves "True" when it mutes.
		Play.Click(new Rect(210, 112, 240, 100));
		Assert.True(Camera.mainCamera.audio.mute);
		Assert.Equal("True", PlayerPrefs.GetString("music"));
		Play.Click(new Rect(480, 112, 270, 100));
		Assert.Equal("True", PlayerPrefs.GetString("sound"));
		Host.Log.Clear();
		Play.Press("Grafica/Meniu/Select/Back");
		Assert.Equal(0, Meniu_all.meniulevel);
		// With the sound muted, Back plays no tap sound; toggling it again brings the sound back.
		Assert.False(Play.Logged("sound: Sounds/Button Tap"));
		Play.Press("Grafica/Meniu/Main/Settings");
		Play.Click(new Rect(480, 112, 270, 100));
		Play.Press("Grafica/Meniu/Select/Back");
		Assert.True(Play.Logged("sound: Sounds/Button Tap"));

		// Unlock and play all opens the world selection on the "Get them all!" entry; the car stays.
		Play.Press("Grafica/Meniu/Main/Settings");
		Play.Press("Grafica/Hud/pause/unlock_and_play_all");
		Assert.Equal(2, Meniu_all.meniulevel);
		Assert.Equal(7, Meniu_all.sceneSelected);
		Assert.Equal(0, Meniu_all.carSelected);
	}

	[Fact]
	public void APurchaseSignsInAndIsRefusedUnlessATestMarkedItPaid()
	{
		Play.Start();
		Play.Press(Play.MainPlay);
		Play.Press("Grafica/Meniu/Select/Getcoins");
		Play.Press("Grafica/Meniu/Get_Coins/coins_1");
		Host.Frames(2);
		Assert.True(PlayGameServices.isSignedIn());
		Assert.True(Play.Logged("FAILED TO PURCHASE"));
		Assert.Equal(0, Meniu_all.coins);

		GoogleIAB.MarkPaid("hill_racing_free_coin32");
		Play.Press("Grafica/Meniu/Get_Coins/coins_1");
		Assert.Equal(30000, Meniu_all.coins);
		Assert.StartsWith("30000@", PlayerPrefs.GetString("preferences"));
		// The coin pack is consumed after granting 30,000, so it is no longer owned and can be
		// bought again.
		Assert.False(GoogleIAB.IsOwned("hill_racing_free_coin32"));
	}

	[Fact]
	public void PaidNoAdsAndAllCarsAreGranted()
	{
		Play.Start();
		PlayGameServices.authenticate();
		Host.Frames(2);
		GoogleIAB.MarkPaid("hill_racing_free_no_ads");
		Play.Press("Grafica/Meniu/NewButtons/NoAdsMenu");
		Assert.Equal(1, PlayerPrefs.GetInt("AdsStatus"));
		Assert.True(defines.removeAds);

		GoogleIAB.MarkPaid("hill_racing_free_all_cars");
		Play.Press(Play.MainPlay);
		Arrow("right", 10);
		Play.Press(Play.Next);
		Play.Press("Grafica/Meniu/Unlock/get_it");
		// The all-cars purchase unlocks cars 0 to 9, the last of them stored as "9$False$".
		Assert.All(Enumerable.Range(0, 10), i => Assert.False(CarAt(i).locked));
		Assert.Contains("9$False$", PlayerPrefs.GetString("preferences"));
	}

	[Fact]
	public void TheMainMenuShowsAnInterstitialUnlessAdsWereRemoved()
	{
		Play.Start();
		Assert.True(Play.Logged("ad: interstitial"));
		PlayerPrefs.SetInt("AdsStatus", 1);
		Host.LoadScene("Meniu");
		Host.Log.Clear();
		Host.Frames(3);
		// An AdsStatus of 1 stops the interstitial on later menu loads.
		Assert.False(Play.Logged("ad: interstitial"));
	}

	[Fact]
	public void TheLeaderboardButtonSignsInSubmitsAndShows()
	{
		Play.Start();
		PlayerPrefs.SetFloat("score", 420);
		Play.Press("Grafica/Meniu/Main/Settings");
		Play.Press("Grafica/Meniu/NewButtons/Gamecenter");
		Host.Frames(2);
		Assert.Equal(420, PlayGameServices.BestScores["LEADERBOARD_ID"]);
		Assert.True(Play.Logged("leaderboard LEADERBOARD_ID: 420"));

		// The end of a game submits the coins it earned to the world's leaderboard.
		Host.LoadScene("Mountain");
		Host.Frames(3);
		Meniu_all.coins += 75;
		HUD_car.end_game = true;
		Host.Frames(2);
		// The 75 coins earned in the Mountain world become that world's leaderboard score.
		Assert.Equal(75, PlayGameServices.BestScores["LEADERBOARD_ID_MOUNTAIN"]);
	}

	[Fact]
	public void FreeCoinsAreGivenOnceAndOpenTheFanPage()
	{
		Play.Start();
		Play.Press("Grafica/Meniu/Main/free_coins");
		Play.Press("Grafica/Meniu/Main/free_coins");
		// The second press gives nothing more, so the total stays 100.
		Assert.Equal(100, Meniu_all.coins);
		Assert.Equal(1, PlayerPrefs.GetInt("liked"));
		Assert.True(Play.Logged("url: https://fanpage.example/game"));
	}
}
