using System;
using UnityEngine;

/// <summary>
/// Settings, state and stats shared by both games (the racer in CarRun and the lane runner).
/// What is persisted lives in PlayerPrefs; LoadGameSettings runs on every scene load, so it only
/// reads persisted values and leaves the session-only ones (state, screens, session stats) alone.
/// SaveGameSettings persists everything that is not session-only (bestScore included).
/// </summary>
public static class Game {
	// Screens and state (session only)
	public static bool isHomeScreenVisible = true;
	public static int currentTab = 1;
	public static GameState gameState = GameState.Ready;
	public static GameState lastState = GameState.Ready;
	public static GameScreens currentScreen = GameScreens.Menu;
	public static GameScreens lastScreen = GameScreens.Menu;
	public static float timeScaleInGame = 1f;

	// Stars needed to open each car (cars 10 and 11 are bought, not unlocked) and each map
	public static int[] carStarsRequired = { 0, 3, 6, 10, 15, 20, 26, 33, 40, 50, 0, 0 };
	public static int[] mapStarsRequired = { 0, 12, 30 };

	// Persisted
	public static int currentCar = 0;			// racer's car, 0..11
	public static int currentMap = 0;			// racer's map, 0..2
	public static bool tutorialOn = true;
	public static bool car1 = false;
	public static bool car2 = false;
	public static int musicMuted = 1;			// 1 sound on, -1 off
	public static int adsRemoved = 0;
	public static int starsBought = 0;
	public static int ratedGame = 0;
	public static int gamesPlayed = 0;
	public static float bestScore = 0;			// racer's best, miles
	public static int highScore = 0;			// lane runner's best, lanes crossed
	public static int dayBestScore = 0;
	public static int dayTotalScore = 0;
	public static int dayTotalGamesPlayed = 0;
	public static int allTimeTotalScore = 0;
	public static int achievementRealNinja = 0;
	public static int achievementLightingFastBuddha = 0;
	public static int achievementBuddha = 0;
	public static int achGlobalRankOneAchieved = 0;

	// Last run (session only)
	public static float currentScore = 0;
	public static int currentStars = 0;
	public static int sessionBestScore = 0;
	public static int sessionTotalScore = 0;
	public static int sessionTotalGamesPlayed = 0;

	public static void SetState (GameState state) {
		gameState = state;
		// GameManager.Start reads lastState after a reload to see a Restart.
		lastState = state;
	}

	public static int total_flag () {
		return CarRun.Common.TOTAL_STARS ();
	}

	public static void setTutorialOff () {
		tutorialOn = false;
		PlayerPrefs.SetInt ("gTut", 0);
		PlayerPrefs.Save ();
	}

	static string Today () {
		return DateTime.Now.ToString ("yyyyMMdd");
	}

	public static void LoadGameSettings () {
		currentCar = PlayerPrefs.GetInt ("gCar", 0);
		currentMap = PlayerPrefs.GetInt ("gMap", 0);
		tutorialOn = PlayerPrefs.GetInt ("gTut", 1) == 1;
		car1 = PlayerPrefs.GetInt ("gCar1", 0) == 1;
		car2 = PlayerPrefs.GetInt ("gCar2", 0) == 1;
		musicMuted = PlayerPrefs.GetInt ("gMusic", 1) == -1 ? -1 : 1;
		adsRemoved = PlayerPrefs.GetInt ("gAds", 0);
		starsBought = PlayerPrefs.GetInt ("gStarsB", 0);
		ratedGame = PlayerPrefs.GetInt ("gRated", 0);
		gamesPlayed = PlayerPrefs.GetInt ("gGames", 0);
		bestScore = PlayerPrefs.GetFloat ("gBest", 0);
		highScore = PlayerPrefs.GetInt ("gHigh", 0);
		allTimeTotalScore = PlayerPrefs.GetInt ("gAllTotal", 0);
		bool sameDay = PlayerPrefs.GetString ("gDay", "") == Today ();
		dayBestScore = sameDay ? PlayerPrefs.GetInt ("gDayBest", 0) : 0;
		dayTotalScore = sameDay ? PlayerPrefs.GetInt ("gDayTotal", 0) : 0;
		dayTotalGamesPlayed = sameDay ? PlayerPrefs.GetInt ("gDayGames", 0) : 0;
		for (int i = 0; i < ScoresDemo.achievementsCompleted.Length; i++) {
			ScoresDemo.achievementsCompleted [i] = PlayerPrefs.GetInt ("gAch" + i, 0) == 1;
			ScoresDemo.achievementsCompletedGooglePlay [i] = PlayerPrefs.GetInt ("gAchGP" + i, 0) == 1;
		}
		achievementRealNinja = ScoresDemo.achievementsCompleted [0] ? 1 : 0;
		achievementLightingFastBuddha = ScoresDemo.achievementsCompleted [1] ? 1 : 0;
		achievementBuddha = ScoresDemo.achievementsCompleted [2] ? 1 : 0;
		achGlobalRankOneAchieved = ScoresDemo.achievementsCompleted [3] ? 1 : 0;
	}

	public static void SaveGameSettings () {
		PlayerPrefs.SetInt ("gCar", currentCar);
		PlayerPrefs.SetInt ("gMap", currentMap);
		PlayerPrefs.SetInt ("gTut", tutorialOn ? 1 : 0);
		PlayerPrefs.SetInt ("gCar1", car1 ? 1 : 0);
		PlayerPrefs.SetInt ("gCar2", car2 ? 1 : 0);
		PlayerPrefs.SetInt ("gMusic", musicMuted);
		PlayerPrefs.SetInt ("gAds", adsRemoved);
		PlayerPrefs.SetInt ("gStarsB", starsBought);
		PlayerPrefs.SetInt ("gRated", ratedGame);
		PlayerPrefs.SetInt ("gGames", gamesPlayed);
		PlayerPrefs.SetFloat ("gBest", bestScore);
		PlayerPrefs.SetInt ("gHigh", highScore);
		PlayerPrefs.SetInt ("gAllTotal", allTimeTotalScore);
		PlayerPrefs.Save ();
	}

	public static void SaveMusicStatus () {
		PlayerPrefs.SetInt ("gMusic", musicMuted);
		PlayerPrefs.Save ();
	}

	public static void SaveGamesPlayed () {
		PlayerPrefs.SetInt ("gGames", gamesPlayed);
		PlayerPrefs.Save ();
	}

	public static void SaveRemoveAds () {
		PlayerPrefs.SetInt ("gAds", adsRemoved);
		PlayerPrefs.Save ();
	}

	public static void ResetSettings () {
		PlayerPrefs.DeleteAll ();
		PlayerPrefs.Save ();
		LoadGameSettings ();
	}

	/// <summary>Records a finished lane run (score = lanes crossed) into the bests and totals.</summary>
	public static void RecordLaneRun (int score) {
		currentScore = score;
		if (PlayerPrefs.GetString ("gDay", "") != Today ()) {
			dayBestScore = 0;
			dayTotalScore = 0;
			dayTotalGamesPlayed = 0;
		}
		if (score > highScore)
			highScore = score;
		if (score > dayBestScore)
			dayBestScore = score;
		if (score > sessionBestScore)
			sessionBestScore = score;
		dayTotalScore += score;
		dayTotalGamesPlayed++;
		sessionTotalScore += score;
		sessionTotalGamesPlayed++;
		allTimeTotalScore += score;
		PlayerPrefs.SetString ("gDay", Today ());
		PlayerPrefs.SetInt ("gDayBest", dayBestScore);
		PlayerPrefs.SetInt ("gDayTotal", dayTotalScore);
		PlayerPrefs.SetInt ("gDayGames", dayTotalGamesPlayed);
		SaveGameSettings ();
		checkAndUnlockAcheivements (true);
	}

	/// <summary>
	/// Copies the achievement flags into ScoresDemo.achievementsCompleted and saves them; with
	/// report true, also reports them to Play Games (only when signed in).
	/// </summary>
	public static void checkAndUnlockAcheivements (bool report) {
		int[] flags = { achievementRealNinja, achievementLightingFastBuddha, achievementBuddha, achGlobalRankOneAchieved };
		for (int i = 0; i < flags.Length && i < ScoresDemo.achievementsCompleted.Length; i++) {
			if (flags [i] != 0)
				ScoresDemo.achievementsCompleted [i] = true;
			PlayerPrefs.SetInt ("gAch" + i, ScoresDemo.achievementsCompleted [i] ? 1 : 0);
		}
		PlayerPrefs.Save ();
		if (report)
			MenuScreenScript.synchAch ();
	}

	public static void setAchievementGooglepLayStatus (bool status, int id) {
		ScoresDemo.achievementsCompletedGooglePlay [id] = status;
		PlayerPrefs.SetInt ("gAchGP" + id, status ? 1 : 0);
		PlayerPrefs.Save ();
	}
}
