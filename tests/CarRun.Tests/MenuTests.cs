/*
 * Drives the menu scenes through a scripted TestGame, by clicks, taps, keys, frame steps and
 * waits, and checks the game state, the stub service call logs and the text that "look" returns.
 * The Panels and Sounds helpers cut the open panels or the playing sounds out of that text, and
 * PlayLaneRunToGameOver runs a whole lane run. Game state is kept in statics such as Game.*,
 * PlayGamesPlatform.Calls and UnityPurchasing.TestApprovePurchases, which tests set before acting.
 * Restart stands for a fresh launch, and several tests use it to check what was saved to
 * PlayerPrefs.
 */
using ChartboostSDK;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

public class MenuTests {
	// The open panels `look` lists (between "panels:" and "texts:").
	static string Panels (string look) {
		// The look must hold "panels:" followed later by "texts:". If "panels:" is missing, start
		// is -1 and Substring throws, so a malformed look fails the test instead of passing
		// silently.
		int start = look.IndexOf ("panels:");
		return look.Substring (start, look.IndexOf ("texts:", start) - start);
	}

	// The sounds `look` lists as playing (and heard).
	static string Sounds (string look) {
		// The section runs from "sounds:" up to the "url:" line. When nothing plays it is exactly
		// "sounds:\n", which several tests compare against directly.
		int start = look.IndexOf ("sounds:");
		return look.Substring (start, look.IndexOf ("url:", start) - start);
	}

	// Plays a lane run from the menu, tapping once a second, until it is over.
	static void PlayLaneRunToGameOver (TestGame game) {
		// Each pass taps once and then waits one second, so the run gets at most 60 seconds before
		// the assertion below fails it.
		game.Run ("click MenuScreenScript BtnPlayGame");
		for (int i = 0; i < 60 && Game.gameState != GameState.GameOver; i++)
			game.Run ("tap 240 160", "wait 1");
		Assert.Equal (GameState.GameOver, Game.gameState);
		// One more second runs after game over, so the game-over steps such as counting the game,
		// reporting and ads have finished before callers check them.
		game.Run ("wait 1");
	}

	[Fact]
	public void LaunchTriesSignInCreatesServicesAndPlaysMenuMusic () {
		using (TestGame game = new TestGame ()) {
			// Thirty frames take the launch past the loading screen, so the menu panel and its
			// music are in place when the look is taken.
			string look = game.Run ("frames 30", "look");
			Assert.Contains ("Authenticate: false", PlayGamesPlatform.Calls);
			Assert.Contains ("Create", Chartboost.Calls);
			Assert.Single (Vungle.Calls);
			Assert.Contains ("Create", Advertisements.Calls);
			Assert.Contains ("Create", SocialDemo.Calls);
			Assert.NotNull (AnalyticsDemo.instance);
			Assert.NotNull (Purchaser.singleton);
			Assert.DoesNotContain ("LoadingScreen", Panels (look));
			Assert.Contains ("MenuScreenScript", Panels (look));
			Assert.Contains ("mainMenuMusic", Sounds (look));
			Assert.DoesNotContain ("gameplayMusic", Sounds (look));

			// The failed sign-in is remembered (saved when the player quits): no sign-in next launch.
			game.Run ("key Escape", "click GameQuitScreen BtnYes");
			// Restart keeps PlayerPrefs, so this second launch sees the sign-in result saved when
			// the player quit.
			game.Restart ();
			game.Run ("frames 30");
			Assert.DoesNotContain ("Authenticate: false", PlayGamesPlatform.Calls);
			// The login function still runs, even though no Authenticate call is made this time.
			Assert.True (ScoresDemo.loginFunctionCalled);
			Assert.False (TestGame.Active ("LoadingScreen"));
		}
	}

	[Fact]
	public void MenuButtonsOpenTheirScreensAndBackButtonsReturn () {
		// Each row holds the menu button, the panel it opens, and that panel's back button.
		// Settings closes with its own button, and the other screens use OnBackButtonPressed.
		string[,] screens = {
			{ "BtnSettingScreen", "SettingsScreen", "BtnDisableSettingsScreen" },
			{ "BtnLeaderboardScreen", "LeaderboardScreen", "OnBackButtonPressed" },
			{ "BtnStoreScreen", "StoreScreenScript", "OnBackButtonPressed" },
			{ "BtnCharacterSelectScreen", "CharacterSelectScreen", "OnBackButtonPressed" },
			{ "BtnAchievementScreen", "AchievementScreen", "OnBackButtonPressed" },
			{ "BtnStatsScreen", "StatsScreenScripts", "OnBackButtonPressed" },
			{ "BtnStageSelectScreen", "LevelSelectionScript", "OnBackButtonPressed" },
		};
		using (TestGame game = new TestGame ()) {
			game.Run ("frames 10");
			for (int i = 0; i < screens.GetLength (0); i++) {
				// Twenty frames let the screen change finish before the look is taken. The open
				// and back checks for each screen run in turn, from the same menu.
				string open = Panels (game.Run ("click MenuScreenScript " + screens [i, 0], "frames 20", "look"));
				Assert.Contains (screens [i, 1], open);
				Assert.DoesNotContain ("MenuScreenScript", open);
				string back = Panels (game.Run ("click " + screens [i, 1] + " " + screens [i, 2], "frames 20", "look"));
				Assert.DoesNotContain (screens [i, 1], back);
				Assert.Contains ("MenuScreenScript", back);
			}
			// No screen change in the loop may throw.
			Assert.Equal (0, EngineLoop.ExceptionCount);
		}
	}

	[Fact]
	public void SettingsToggleMusicAndKnobsAndOpenLinks () {
		using (TestGame game = new TestGame ()) {
			game.Run ("frames 10", "click MenuScreenScript BtnSettingScreen", "frames 20");
			// The music toggle sets musicMuted to -1, which means off; 1 means on, as the reset
			// test shows.
			string look = game.Run ("click SettingsScreen ToggleMusicButton", "frames 2", "look");
			Assert.Equal (-1, Game.musicMuted);
			// Passing true also returns inactive AudioSources, so sources that are not playing
			// must be muted as well.
			foreach (AudioSource s in AudioManager.instance.GetComponentsInChildren<AudioSource> (true))
				Assert.True (s.mute, s.name + " not muted");
			Assert.Equal ("sounds:\n", Sounds (look));

			// Each knob starts at x 20 and one click moves it to -20.
			foreach (string knob in new[] { "AccKnob", "InvertKnob", "QualityKnob" })
				Assert.Equal (20, TestGame.Find<RectTransform> (knob).anchoredPosition.x);
			game.Run ("click SettingsScreen ToggleAccelerometerButton", "click SettingsScreen ToggleInvertSettingButton", "click SettingsScreen ToggleQualitySettingButton");
			foreach (string knob in new[] { "AccKnob", "InvertKnob", "QualityKnob" })
				Assert.Equal (-20, TestGame.Find<RectTransform> (knob).anchoredPosition.x);

			Assert.Contains ("url: https://www.facebook.com/", game.Run ("click SettingsScreen BtnFacebook", "look"));
			Assert.Contains ("url: https://twitter.com/", game.Run ("click SettingsScreen BtnTwitter", "look"));
			string moreGames = game.Run ("click SettingsScreen BtnMoreGames", "look");
			Assert.Contains ("url: https://play.google.com/store/", moreGames);
			Assert.Equal (0, Game.ratedGame);
			// Facebook changes the last opened url, so the equality below shows that Rate opens
			// the store url itself and does not leave the More Games url in place.
			game.Run ("click SettingsScreen BtnFacebook");
			Assert.Equal (moreGames, game.Run ("click SettingsScreen BtnRateGame", "look"));
			Assert.Equal (1, Game.ratedGame);
			// Sharing goes through SocialDemo, which logs "shareGameText".
			game.Run ("click SettingsScreen BtnShareGame");
			Assert.Contains ("shareGameText", SocialDemo.Calls);
		}
	}

	[Fact]
	public void MusicOffIsKeptAcrossARestart () {
		using (TestGame game = new TestGame ()) {
			game.Run ("frames 10", "click MenuScreenScript BtnSettingScreen", "frames 20", "click SettingsScreen ToggleMusicButton");
			game.Restart ();
			// After the restart the saved mute is applied before the music starts, so no sound
			// plays at all.
			string look = game.Run ("frames 30", "look");
			Assert.Equal (-1, Game.musicMuted);
			Assert.Equal ("sounds:\n", Sounds (look));
			game.Run ("click MenuScreenScript BtnSettingScreen", "frames 20");
			// The settings screen reads the saved value, so the music knob is already in the off
			// position.
			Assert.Equal (-20, TestGame.Find<RectTransform> ("MusicKnob").anchoredPosition.x);
			// Turning it back on is saved too.
			game.Run ("click SettingsScreen ToggleMusicButton");
			game.Restart ();
			Assert.Contains ("mainMenuMusic", Sounds (game.Run ("frames 30", "look")));
		}
	}

	[Fact]
	public void LevelSelectionArrowsStepMissionsMoveTheBoardAndPlayLoadsGameplay () {
		using (TestGame game = new TestGame ()) {
			game.Run ("frames 10", "click MenuScreenScript BtnStageSelectScreen", "frames 2");
			// The test grabs the script and its board so it can check the mission index and the
			// board position directly; at mission 0 there is no Left arrow.
			LevelSelectionScript levels = TestGame.Find<LevelSelectionScript> ("LevelSelectionScript");
			Transform board = levels.areaBoardHolder;
			Assert.False (TestGame.Active ("LeftBtn"));

			string look = game.Run ("click LevelSelectionScript RightBtn", "frames 10", "look");
			Assert.Equal (1, levels.currentMission);
			Assert.Contains ("LeftBtn: <", look);
			Assert.Contains ("RightBtn: >", look);
			// Each mission moves the board 850 to the left. Precision 1 compares the values
			// rounded to one decimal, and the ten frames let the slide settle.
			Assert.Equal (-850, board.localPosition.x, 1);

			// Two clicks from mission 1 reach only mission 2, so the index stops at the last
			// mission and the Right arrow's text disappears there.
			look = game.Run ("click LevelSelectionScript RightBtn", "click LevelSelectionScript RightBtn", "frames 10", "look");
			Assert.Equal (2, levels.currentMission);
			Assert.DoesNotContain ("RightBtn: >", look);
			Assert.Equal (-1700, board.localPosition.x, 1);

			// Three Left clicks from 2 stop at 0, the first mission, where the board is back at x
			// 0.
			look = game.Run ("click LevelSelectionScript LeftBtn", "click LevelSelectionScript LeftBtn", "click LevelSelectionScript LeftBtn", "frames 20", "look");
			Assert.Equal (0, levels.currentMission);
			Assert.DoesNotContain ("LeftBtn: <", look);
			Assert.Equal (0, board.localPosition.x, 1);

			ScreenHandler before = ScreenHandler.instance;
			look = game.Run ("click LevelSelectionScript BtnPlayGame", "frames 5", "look");
			Assert.Equal ("Gameplay", UnityEngine.SceneManagement.SceneManager.GetActiveScene ().name);
			// Unity's == reports a destroyed object as null, so this passes for the handler from
			// the old scene, where Assert.Null would not.
			Assert.True (before == null);		// the scene was loaded again
			Assert.Contains ("HudScreen", Panels (look));		// a run begins in the new scene
			Assert.DoesNotContain ("MenuScreenScript", Panels (look));
			Assert.DoesNotContain ("LoadingScreen", Panels (look));
			Assert.DoesNotContain ("TabBar", Panels (look));
			// The Play button starts the run in the Gameplay scene.
			Assert.Equal (1, PlayerMoveX.GameStatus);
		}
	}

	[Fact]
	public void PurchasesUnpaidGrantNothing () {
		using (TestGame game = new TestGame ()) {
			game.Run ("frames 10", "click MenuScreenScript BtnStoreScreen", "frames 2");
			// Without TestApprovePurchases the store buttons get no payment, so none of the six
			// products nor the restore grants anything.
			for (int i = 1; i <= 6; i++)
				game.Run ("click StoreScreenScript BtnBuy" + i);
			game.Run ("click StoreScreenScript BtnRestore", "frames 2");
			Assert.Equal (0, Game.starsBought);
			Assert.Equal (0, Game.adsRemoved);
			Assert.True (Advertisements.visible);
			Assert.False (Game.car1);
			Assert.False (Game.car2);
			// After the restart nothing granted was found in the saved values either.
			game.Restart ();
			game.Run ("frames 2");
			Assert.Equal (0, Game.starsBought);
			Assert.Equal (0, Game.adsRemoved);
			Assert.False (Game.car1 || Game.car2);
		}
	}

	[Fact]
	public void PurchasesPaidGrantEachProductSaveItAndRemoveAdsStopsAds () {
		using (TestGame game = new TestGame ()) {
			game.Run ("frames 10", "click MenuScreenScript BtnStoreScreen", "frames 2");
			UnityPurchasing.TestApprovePurchases = true;
			// Products 1 to 3 add 3, 8 and 15 stars: 3, then 3 + 8 = 11, then 11 + 15 = 26.
			game.Run ("click StoreScreenScript BtnBuy1");
			Assert.Equal (3, Game.starsBought);
			game.Run ("click StoreScreenScript BtnBuy2");
			Assert.Equal (11, Game.starsBought);
			game.Run ("click StoreScreenScript BtnBuy3");
			Assert.Equal (26, Game.starsBought);
			Assert.Equal (0, Game.adsRemoved);
			Assert.False (Game.car1 || Game.car2);
			// Product 4 removes ads and hides the banner; products 5 and 6 unlock car1 and car2
			// one at a time.
			game.Run ("click StoreScreenScript BtnBuy4");
			Assert.Equal (1, Game.adsRemoved);
			Assert.False (Advertisements.visible);
			Assert.False (Game.car1 || Game.car2);
			game.Run ("click StoreScreenScript BtnBuy5");
			Assert.True (Game.car1);
			Assert.False (Game.car2);
			game.Run ("click StoreScreenScript BtnBuy6");
			Assert.True (Game.car2);

			game.Restart ();
			game.Run ("frames 10");
			Assert.Equal (26, Game.starsBought);
			Assert.Equal (1, Game.adsRemoved);
			Assert.True (Game.car1 && Game.car2);

			// An ad would be due after this game over (the 12th game), but ads are removed.
			Game.gamesPlayed = 11;
			PlayLaneRunToGameOver (game);
			Assert.Equal (12, Game.gamesPlayed);
			Assert.Empty (InterstitialAdDemo.Calls);
			Assert.DoesNotContain (Chartboost.Calls, c => c.Contains ("Interstitial"));
		}
	}

	[Fact]
	public void PlayGamesButtonTriesSignInAndSignedInPopupOpensTheViews () {
		using (TestGame game = new TestGame ()) {
			game.Run ("frames 10");
			// Calls made during launch are cleared, so only the calls from this button are
			// counted.
			PlayGamesPlatform.Calls.Clear ();
			string look = game.Run ("click MenuScreenScript achievementScreen", "frames 2", "look");
			// While signed out, the button starts the platform and tries a silent sign-in, and no
			// popup opens.
			Assert.Equal (new[] { "InitializeInstance", "Authenticate: false" }, PlayGamesPlatform.Calls);
			Assert.DoesNotContain ("PopupScreen", Panels (look));

			// When signed in, the same button shows a popup that offers the Google Play
			// leaderboard (Yes) or achievements (No).
			PlayGamesPlatform.TestSignedIn = true;
			look = game.Run ("click MenuScreenScript achievementScreen", "frames 2", "look");
			Assert.Contains ("PopupScreen", Panels (look));
			Assert.Contains ("Message: Please Choose.", look);
			Assert.Contains ("yesButton: Leaderboard", look);
			Assert.Contains ("noButton: Achievement", look);
			look = game.Run ("click PopupScreen yesButton", "frames 2", "look");
			Assert.DoesNotContain ("PopupScreen", Panels (look));
			Assert.Equal ("ShowLeaderboardUI", PlayGamesPlatform.Calls [PlayGamesPlatform.Calls.Count - 1]);

			game.Run ("click MenuScreenScript achievementScreen", "frames 2", "click PopupScreen noButton", "frames 2");
			Assert.Equal ("ShowAchievementsUI", PlayGamesPlatform.Calls [PlayGamesPlatform.Calls.Count - 1]);
			// The successful sign-in is stored as GoogleSignin 1.
			Assert.Equal (1, PlayerPrefs.GetInt ("GoogleSignin", -1));
		}
	}

	[Fact]
	public void Popup541SignedOutOpensTheLocalLeaderboardOrAchievements () {
		using (TestGame game = new TestGame ()) {
			game.Run ("frames 10");
			// The popup is opened directly while signed out. Here Yes opens the in-game
			// leaderboard panel through tab 4, instead of a platform view.
			ScreenHandler.instance.popupScreen.SetPopup (541, "Please Choose. ", true, true, "Leaderboard", "Achievement");
			string look = game.Run ("frames 2", "click PopupScreen yesButton", "frames 2", "look");
			Assert.Contains ("LeaderboardScreen", Panels (look));
			Assert.DoesNotContain ("PopupScreen", Panels (look));
			Assert.Equal (4, Game.currentTab);
			game.Run ("click LeaderboardScreen OnBackButtonPressed", "frames 2");

			ScreenHandler.instance.popupScreen.SetPopup (541, "Please Choose. ", true, true, "Leaderboard", "Achievement");
			look = game.Run ("frames 2", "click PopupScreen noButton", "frames 2", "look");
			// No opens the local achievements panel and makes no ShowAchievementsUI call.
			Assert.Contains ("AchievementForWindowsAndEditor", Panels (look));
			Assert.DoesNotContain ("PopupScreen", Panels (look));
			Assert.DoesNotContain ("ShowAchievementsUI", PlayGamesPlatform.Calls);

			// Another popup's No only closes it.
			game.Run ("click AchievementForWindowsAndEditor OnBackButtonPressed");
			// A popup with another id closes on No and opens no panel.
			ScreenHandler.instance.popupScreen.SetPopup (7, "Sure?", true, true, "Yes", "No");
			look = game.Run ("frames 2", "click PopupScreen noButton", "frames 2", "look");
			Assert.DoesNotContain ("PopupScreen", Panels (look));
			Assert.DoesNotContain ("AchievementForWindowsAndEditor", Panels (look));
		}
	}

	[Fact]
	public void LaneGameOverSavesLocalAchievementsAndReportsThemOnlyWhenSignedIn () {
		using (TestGame game = new TestGame ()) {
			game.Run ("frames 10");
			// achievementBuddha is the only mark set, and at game over it completes entry 2, the
			// third achievement, without any platform report while signed out.
			Game.achievementBuddha = 1;		// as ScoreVelrinorManager marks it during a run
			PlayLaneRunToGameOver (game);
			Assert.Equal (new[] { false, false, true, false }, ScoresDemo.achievementsCompleted);
			Assert.DoesNotContain (PlayGamesPlatform.Calls, c => c.StartsWith ("Report"));

			game.Restart ();
			game.Run ("frames 10");
			Assert.True (ScoresDemo.achievementsCompleted [2]);
			// The saved flag survives the restart and shows in the achievement screen's list.
			Assert.Contains ("List: Real Ninja: locked | Lighting Fast Buddha: locked | Buddha: unlocked", game.Run ("click MenuScreenScript BtnAchievementScreen", "frames 2", "look"));
			game.Run ("click AchievementScreen OnBackButtonPressed", "frames 2");

			PlayGamesPlatform.TestSignedIn = true;
			PlayLaneRunToGameOver (game);
			// A signed-in game over reports the score and the full progress for the achievement.
			// It keeps a separate record of what was reported to Google Play, and that record is
			// saved too.
			Assert.Contains (PlayGamesPlatform.Calls, c => c.StartsWith ("ReportScore ") && c.EndsWith (" YOUR_LEADERBOARD_ID_1: true"));
			Assert.Contains ("ReportProgress YOUR_ACHIEVEMENT_ID_3 100: true", PlayGamesPlatform.Calls);
			Assert.Equal (new[] { false, false, true, false }, ScoresDemo.achievementsCompletedGooglePlay);
			game.Restart ();
			game.Run ("frames 2");
			Assert.True (ScoresDemo.achievementsCompletedGooglePlay [2]);
		}
	}

	[Fact]
	public void AdsAfterGameOverAndResetSettingsShowsRewardedVideoAndReloads () {
		using (TestGame game = new TestGame ()) {
			game.Run ("frames 10");
			// The first run ends with gamesPlayed at 1, which is too early for any ad.
			PlayLaneRunToGameOver (game);		// no ads in the first 10 games
			Assert.Empty (InterstitialAdDemo.Calls);
			Assert.DoesNotContain (Chartboost.Calls, c => c.Contains ("Interstitial"));

			game.Run ("click LeaderboardScreen ButtonMainMenu", "frames 10");
			// At game 12 there is no cached ad yet, so the interstitial and Chartboost only cache
			// one.
			Game.gamesPlayed = 11;		// every 6th game after the 10th has one: none cached yet
			PlayLaneRunToGameOver (game);
			Assert.Equal (new[] { "cacheAd" }, InterstitialAdDemo.Calls);
			Assert.Contains ("cacheInterstitial Home Screen", Chartboost.Calls);

			game.Run ("click LeaderboardScreen ButtonMainMenu", "frames 10");
			// Game 18, six games later, shows the ad cached at game 12.
			Game.gamesPlayed = 17;		// the cached one is shown
			PlayLaneRunToGameOver (game);
			Assert.Equal (new[] { "cacheAd", "showAdClicked: shown" }, InterstitialAdDemo.Calls);

			game.Run ("click LeaderboardScreen ButtonMainMenu", "frames 10");
			ScreenHandler before = ScreenHandler.instance;
			// Reset plays a rewarded video, clears the saved count, and reloads the scene, so the
			// old ScreenHandler is destroyed and the menu opens again.
			game.Run ("click MenuScreenScript BtnResetSettings", "frames 10");
			Assert.Contains ("showRewardedVideo Home Screen: shown", Chartboost.Calls);
			Assert.True (before == null);
			Assert.Equal (0, Game.gamesPlayed);
			Assert.False (PlayerPrefs.HasKey ("gGames"));
			Assert.Contains ("MenuScreenScript", Panels (game.Run ("look")));
		}
	}

	[Fact]
	public void ResetSettingsReturnsEverySavedValueToItsDefault () {
		using (TestGame game = new TestGame ()) {
			// Every saved value is changed first: music off, the game rated, four products bought,
			// and one achievement unlocked and saved.
			game.Run ("frames 10", "click MenuScreenScript BtnSettingScreen", "frames 20", "click SettingsScreen ToggleMusicButton", "click SettingsScreen BtnRateGame");
			UnityPurchasing.TestApprovePurchases = true;
			game.Run ("click SettingsScreen BtnDisableSettingsScreen", "frames 20", "click MenuScreenScript BtnStoreScreen", "frames 2");
			game.Run ("click StoreScreenScript BtnBuy3", "click StoreScreenScript BtnBuy4", "click StoreScreenScript BtnBuy5", "click StoreScreenScript BtnBuy6");
			Game.achievementBuddha = 1;
			Game.checkAndUnlockAcheivements (false);
			// The reset and the restart that follows show that the cleared values were removed
			// from storage and are not just reset in memory.
			game.Run ("click StoreScreenScript OnBackButtonPressed", "frames 2", "click MenuScreenScript BtnResetSettings", "frames 10");

			game.Restart ();
			string look = game.Run ("frames 30", "look");
			// The default musicMuted is 1, which means music on, so the menu music plays again.
			Assert.Equal (1, Game.musicMuted);
			Assert.Equal (0, Game.starsBought);
			Assert.Equal (0, Game.adsRemoved);
			Assert.Equal (0, Game.ratedGame);
			Assert.False (Game.car1 || Game.car2);
			Assert.Equal (0, Game.achievementBuddha);
			Assert.DoesNotContain (true, ScoresDemo.achievementsCompleted);
			Assert.Contains ("mainMenuMusic", Sounds (look));
		}
	}

	[Fact]
	public void EscapeOnTheHomeTabOpensTheQuitDialogAndYesQuits () {
		using (TestGame game = new TestGame ()) {
			game.Run ("frames 10");
			// At home, Escape toggles the quit dialog open and shut. The quit only happens on
			// BtnYes.
			Assert.Contains ("GameQuitScreen", Panels (game.Run ("key Escape", "look")));
			Assert.DoesNotContain ("GameQuitScreen", Panels (game.Run ("key Escape", "look")));
			Assert.Contains ("Title: Quit the game?", game.Run ("key Escape", "look"));
			Assert.False (Application.QuitRequested);
			game.Run ("click GameQuitScreen BtnYes");
			Assert.True (Application.QuitRequested);
		}
	}

	[Fact]
	public void EscapeClosesQuitDialogThenPopupThenReviewThenShare () {
		using (TestGame game = new TestGame ()) {
			game.Run ("frames 10");
			ScreenHandler sh = ScreenHandler.instance;
			sh.shareGameScreen.gameObject.SetActive (true);
			sh.reviewGameScreen.SetActive (true);
			sh.popupScreen.SetPopup (7, "Sure?", true, true, "Yes", "No");
			sh.quitGameScreen.gameObject.SetActive (true);
			// The overlays are listed in the order Escape closes them. After i + 1 presses,
			// overlay j is still open only when j > i.
			string[] order = { "GameQuitScreen", "PopupScreen", "RateGameHotfoot", "ShareScreen" };
			for (int i = 0; i < order.Length; i++) {
				string panels = Panels (game.Run ("key Escape", "look"));
				for (int j = 0; j < order.Length; j++)
					Assert.Equal (j > i, panels.Contains (order [j]));
			}
			// Once every overlay is closed, Escape at home opens the quit dialog again.
			Assert.Contains ("GameQuitScreen", Panels (game.Run ("key Escape", "look")));
			Assert.False (Application.QuitRequested);
		}
	}

	[Fact]
	public void AudioMenuMusicAtHomeGameplayMusicAndSirenInARunMutedWhenPausedOrOff () {
		using (TestGame game = new TestGame ()) {
			string home = Sounds (game.Run ("frames 10", "look"));
			Assert.Contains ("mainMenuMusic", home);
			Assert.DoesNotContain ("gameplayMusic", home);

			// During a run the gameplay music and the police siren play in place of the menu
			// music.
			string run = Sounds (game.Run ("click MenuScreenScript BtnPlayGame", "wait 1", "look"));
			Assert.Contains ("gameplayMusic", run);
			Assert.Contains ("police", run);
			Assert.DoesNotContain ("mainMenuMusic", run);

			// Escape pauses the run, which silences every sound, and Resume brings the gameplay
			// music back.
			Assert.Equal ("sounds:\n", Sounds (game.Run ("key Escape", "look")));
			Assert.Equal (GameScreens.Pause, Game.currentScreen);
			Assert.Contains ("gameplayMusic", Sounds (game.Run ("click PauseScreen BtnResume", "frames 2", "look")));

			// Sound off (the racer's settings tab button) mutes the run too.
			game.Run ("click Main Camera BtnSoundOn");
			Assert.Equal ("sounds:\n", Sounds (game.Run ("frames 2", "look")));
		}
	}
}
