/*
 * Menu and service tests: each loads scenes through Player, drives them with Play commands or
 * direct calls on the GameManager's components, and checks the scene name, what Find sees, what
 * PlayerPrefs holds and which lines reached the console that GameTest captures. Stub services only
 * print, so lines such as "Analytics: name key=value" or "Open URL: ..." are how their calls are
 * seen. Player.Reset inside a test clears objects and time but not PlayerPrefs or the leaderboard
 * file, so a second half sees the first half's saved values.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

public class MenuTests : GameTest {

	/// <summary>
	/// The scene must still be the splash after 2.4 s and be the main menu by 3.1 s; LoadScene only
	/// sets Player.pending, which Frame loads at the end of a frame.
	/// </summary>
	[Fact]
	public void SplashShowsThenLoadsTheMenuAfterItsDelayAndAFade() {
		Player.Load("0Splash");
		Play("wait 2.4");
		Assert.Equal("0Splash", Player.scene);
		Play("wait 0.7");
		Assert.Equal("1MainMenu", Player.scene);
	}

	/// <summary>
	/// Player.Load destroys only root objects not marked kept, so the Same and Single checks hold
	/// only if the first manager lives through both loads and is the only active GameManager.
	/// </summary>
	[Fact]
	public void OneGameManagerSurvivesSceneLoadsAndHandsOnItsServices() {
		Menu();
		GameObject manager = Find("GameManager");
		Play("press MainMenu LoadScene 2Arcade", "wait 1");
		Player.Load("1MainMenu");
		Play("wait 0.1");
		Assert.Same(manager, Find("GameManager"));
		Assert.Single(Player.Objects, o => o.name == "GameManager");
		Assert.Same(manager.GetComponent<AdmobManager>(), manager.GetComponent<GameManager>().GetAdmobManager());
	}

	[Fact]
	public void ConfigAppliesBundledThenHigherRemoteVersionsAndScalesTheGetters() {
		// Version 2 must be stored and applied: shockShootMinRate_x10=25 reads back as 2.5 through
		// the getter, the unknown key is not stored, and the non-numeric reviveDuration must leave
		// an Exception line in the log.
		Config("version=2\nshockShootMinRate_x10=25\nunknownKey=4\nreviveDuration=x\ngapFadeSpeed=9");
		Menu();
		ConfigPlayerPrefs config = Find("GameManager").GetComponent<ConfigPlayerPrefs>();
		Assert.Equal(2, PlayerPrefs.GetInt("version"));
		Assert.Equal(2.5f, config.GetShockShootMinRate());
		Assert.False(PlayerPrefs.HasKey("unknownKey"));
		Assert.Contains("Exception", Log);
		Assert.Equal(1, config.GetGapFadeSpeed());
		Assert.Equal(0.05f, config.GetCharacterFadeSpeed());
		Assert.Equal(0.02f, config.GetObstacleMovementDurationDecreaseModifier());

		// Reset keeps PlayerPrefs, so version 2 stays stored; a remote file with the same version
		// must not turn 2.5 into 3.5, while a value set in PlayerPrefs directly is what the getter
		// returns.
		Config("version=2\nshockShootMinRate_x10=35");
		PlayerPrefs.SetInt("maxDifficultyLevel", 7);
		Player.Reset();
		Menu();
		Assert.Equal(2.5f, config.GetShockShootMinRate());
		Assert.Equal(7, config.GetMaxDifficultyLevel());
	}

	[Fact]
	public void MainMenuButtonsLoadScenesSwapPanelsOpenLinksAndQuit() {
		PlayerPrefs.SetInt("music", 1);
		Menu();
		Assert.Contains("Sound: Main Camera", Log);
		Play("press MainMenu OpenFacebookUrl", "press MainMenu OpenTwitterUrl", "press MainMenu OpenLeaderboards");
		Assert.Contains("Open URL: YOUR_FACEBOOK_PAGE_URL", Log);
		Assert.Contains("Open URL: YOUR_TWITTER_PAGE_URL", Log);
		Assert.Contains("Play Games leaderboards:", Log);
		// The panel swap takes between 0.4 s and 0.6 s: MainMenu is still found at 0.4 and gone,
		// with Options present, at 0.6.
		Play("press MainMenu Options", "wait 0.4");
		Assert.NotNull(Find("MainMenu"));
		Play("wait 0.2");
		Assert.Null(Find("MainMenu"));
		Assert.NotNull(Find("Options"));
		// The first back returns from Options to the main menu and the second quits.
		Play("back", "back");
		Assert.True(Application.hasQuit);
		// Player.Run runs no frames while hasQuit is set, so it is cleared before the Arcade load
		// is waited for.
		Application.hasQuit = false;
		Play("press MainMenu LoadScene 2Arcade", "wait 1");
		Assert.Contains("Analytics: TitleScreen_TapArcadeMode", Log);
		Assert.Equal("2Arcade", Player.scene);
	}

	[Fact]
	public void OptionsToggleMusicAndSoundAndGoBack() {
		Menu();
		Play("press MainMenu Options", "wait 1");
		Assert.NotNull(Find("MusicOff"));
		Assert.NotNull(Find("SfxOff"));
		// Both start off, as the Off objects show; after these presses both prefs are 1, the
		// camera's music plays, and each link or restore call leaves its own log line.
		Play("press Options TurnMusicOn", "press Options TurnSfxOn", "press Options MoreGames", "press Options RateUs", "press Options RestorePurchases");
		Assert.Equal(1, PlayerPrefs.GetInt("music"));
		Assert.Equal(1, PlayerPrefs.GetInt("sfx"));
		Assert.True(Camera.main.GetComponent<AudioSource>().isPlaying);
		Assert.NotNull(Find("SfxOn"));
		Assert.Contains("Analytics: Options_MoreGames", Log);
		Assert.Contains("Open URL: YOUR_MORE_GAMES_URL", Log);
		Assert.Contains("Open URL: YOUR_STORE_PAGE_URL", Log);
		Assert.Contains("restored purchases: 0", Log);
		// Turning music off stops the camera's audio, and going back mirrors the 0.4 to 0.6 s
		// swap.
		Play("press Options TurnMusicOff", "press Options MainMenu", "wait 0.4");
		Assert.False(Camera.main.GetComponent<AudioSource>().isPlaying);
		Assert.Null(Find("MainMenu"));
		Play("wait 0.2");
		Assert.NotNull(Find("MainMenu"));
		Play("press MainMenu Options", "wait 0.6", "back");
		Assert.NotNull(Find("MainMenu"));
	}

	/// <summary>
	/// With no kept score the panel is locked; after a reset with an arcade best of 11 on the
	/// leaderboard, the menu shows the unlocking panel, stores endlessUnlocked as 2, and 1.5 s
	/// later shows the unlocked one.
	/// </summary>
	[Fact]
	public void EndlessPanelFollowsTheUnlockState() {
		Menu();
		Assert.NotNull(Find("EndlessLocked"));
		Player.Reset();
		Kept("YOUR_ARCADE_LEADERBOARD_ID", 11);
		Player.Load("1MainMenu");
		Play("wait 0.1");
		Assert.NotNull(Find("EndlessUnlocking"));
		Assert.Equal(2, PlayerPrefs.GetInt("endlessUnlocked"));
		Play("wait 1.5");
		Assert.Null(Find("EndlessUnlocking"));
		Assert.NotNull(Find("EndlessUnlocked"));
	}

	[Fact]
	public void BuyPopupPurchasesPlaysArcadeOrGoesBack() {
		Menu();
		// Buying while the store is unpaid logs buy=True yet leaves endlessUnlocked at 0; back
		// then closes the popup and the locked panel shows again.
		Play("press MainMenu UnlockEndless", "wait 1", "press BuyEndless Buy", "wait 1");
		Assert.Contains("Analytics: TitleScreen_EndlessMode locked=True", Log);
		Assert.Contains("Analytics: TitleScreen_PurchaseEndlessModePopUp buy=True", Log);
		Assert.Equal(0, PlayerPrefs.GetInt("endlessUnlocked"));
		Play("back");
		Assert.Null(Find("BuyEndless"));
		Assert.NotNull(Find("EndlessLocked"));
		Play("press MainMenu UnlockEndless", "wait 1", "press BuyEndless Arcade", "wait 1");
		Assert.Contains("Analytics: TitleScreen_PurchaseEndlessModePopUp buy=False", Log);
		Assert.Equal("2Arcade", Player.scene);

		// Once the store pays, the same Buy press leads to the unlocking panel.
		Store.SetPaidForTests(true);
		Player.Load("1MainMenu");
		Play("press MainMenu UnlockEndless", "wait 1", "press BuyEndless Buy", "wait 1");
		Assert.NotNull(Find("EndlessUnlocking"));
	}

	[Fact]
	public void PurchasesAreUnpaidUnlessTheTestPaysAndRestoreGivesBackWhatWasPaid() {
		// An unpaid BuyNoAds leaves noAds at 0; a paid one sets it and destroys the banner, and a
		// restore after clearing the pref sets it back to 1 and reports one restored purchase.
		Menu();
		GameObject manager = Find("GameManager");
		manager.GetComponent<Purchaser>().BuyNoAds();
		Assert.Equal(0, PlayerPrefs.GetInt("noAds"));
		Store.SetPaidForTests(true);
		manager.GetComponent<Purchaser>().BuyNoAds();
		Assert.Equal(1, PlayerPrefs.GetInt("noAds"));
		Assert.Contains("Banner ad destroyed", Log);
		PlayerPrefs.SetInt("noAds", 0);
		manager.GetComponent<Purchaser>().RestorePurchases();
		Assert.Equal(1, PlayerPrefs.GetInt("noAds"));
		Assert.Contains("restored purchases: 1", Log);
	}

	[Fact]
	public void InterstitialShowsEveryThirdLoadedCallOrEverySecondAboveArcadeTenAndNeverWithNoAds() {
		// Counts shows by splitting the log: n occurrences give n + 1 parts, so two shows split
		// into three.
		int Shown() => Log.Split("Interstitial ad shown").Length - 1;
		GoogleMobileAds.Api.InterstitialAd.filled = false;
		Menu();
		AdmobManager admob = Find("GameManager").GetComponent<AdmobManager>();
		for (int i = 0; i < 4; i++) admob.ShowInterstitial();
		Assert.Equal(0, Shown());

		Player.Reset();
		GoogleMobileAds.Api.InterstitialAd.filled = true;
		Menu();
		admob = Find("GameManager").GetComponent<AdmobManager>();
		// With fill, the third call is the first shown; after the arcade best is set to 11, two
		// more calls give one more show, 2 in all.
		admob.ShowInterstitial();
		admob.ShowInterstitial();
		Assert.Equal(0, Shown());
		admob.ShowInterstitial();
		Assert.Equal(1, Shown());
		PlayerPrefs.SetInt("arcade", 11);
		admob.ShowInterstitial();
		admob.ShowInterstitial();
		Assert.Equal(2, Shown());
		admob.SetBannerVisible(true);
		Assert.Contains("Banner ad shown", Log);

		// After a paid no-ads purchase, four more calls and a banner request show nothing, so the
		// counts stay at 2 and 1.
		Store.SetPaidForTests(true);
		Find("GameManager").GetComponent<Purchaser>().BuyNoAds();
		for (int i = 0; i < 4; i++) admob.ShowInterstitial();
		admob.SetBannerVisible(true);
		Assert.Equal(2, Shown());
		Assert.Equal(1, Log.Split("Banner ad shown").Length - 1);
	}

	[Fact]
	public void GameServicesSignInPostLocalBestsAndPullHigherRemoteOnes() {
		PlayerPrefs.SetInt("endless", 9);
		Menu();
		GameServicesManager services = Find("GameManager").GetComponent<GameServicesManager>();
		services.PostAchievement("YOUR_ACHIEVEMENT_ID");
		services.OpenLeaderboards();
		services.OpenAchievements();
		Assert.Contains("Play Games leaderboards: YOUR_ARCADE_LEADERBOARD_ID=0 YOUR_ENDLESS_LEADERBOARD_ID=9", Log);
		Assert.Contains("Play Games achievements: YOUR_ACHIEVEMENT_ID=100", Log);

		// The leaderboard file survives Reset and DeleteAll, so with an arcade score of 11
		// appended the menu must pull endless 9 back, store arcade 12 and endlessUnlocked 2, and
		// hide the banner three times.
		Player.Reset();
		PlayerPrefs.DeleteAll();
		Kept("YOUR_ARCADE_LEADERBOARD_ID", 11);
		Menu();
		Assert.Equal(9, PlayerPrefs.GetInt("endless"));
		Assert.Equal(12, PlayerPrefs.GetInt("arcade"));
		Assert.Equal(2, PlayerPrefs.GetInt("endlessUnlocked"));
		Assert.Equal(3, Log.Split("Banner ad hidden").Length - 1);
	}
}
