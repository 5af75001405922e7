/*
 * Drives a run from start to game over: it sets the Game state, swaps screens through
 * ScreenHandler, starts player movement and logs analytics events. Pausing freezes Time.timeScale
 * and mutes audio. Resuming runs a three-step on-screen countdown in Update, measured in real
 * time, before restoring the in-game time scale. At game over it records the score, submits it to
 * the leaderboards and, half a second later, decides whether to show an interstitial ad or a
 * rate/share prompt. Losing application focus mid-run pauses the game.
 */
using UnityEngine;
using UnityEngine.UI;
using ChartboostSDK;

public class GameManager : MonoBehaviour
{
	public static GameManager instance;

	public int tutorialState = -1;

	public GameState gameState;
	internal bool isGameOver;
	/// <summary>
	/// startTime, delay, steps, stepCount and canEvaluate hold the resume countdown that Update
	/// drives.
	/// </summary>
	private float startTime = -1f;
	private bool canEvaluate = false;
	private float delay = -1f;
	private int steps = 0;
	private int stepCount = 0;
	internal bool timeUp = false;
	private bool tutorialLevel = false;

	void Awake()
	{
		instance = this;
	}

	void Start()
	{
		if (Game.lastState == GameState.Restart)
		{
			// After a restart, the menu's play-button handler is called directly instead of
			// entering the Ready state.
			ScreenHandler.instance.mainMenuScreen.BtnPlayGame();
		}
		else
		{
			Game.SetState(GameState.Ready);
		}

        try
        {
            // Lets the device screen sleep after 120 seconds without input.
            Screen.sleepTimeout = 120;
        }
        catch { }
		if (AudioManager.instance != null)
		{
			AudioManager.instance.PlayGameplaySTK();

			AudioManager.instance.MuteGamePlayWhenAudioIsStopped();

		}
	}

	internal void GameOver(bool mGameOver)
	{
		Game.SetState(GameState.GameOver);
		isGameOver = mGameOver;
		// true means the player failed and gets the game over screens. false is the level-complete
		// path, which only hides the gameplay screen and logs analytics.
		if (isGameOver)
		{
			EnableGameOverScreens();
			if(AnalyticsDemo.instance!=null){
				AnalyticsDemo.instance.MissionOverAnalytic("Mission_Failed");
			}
		}
		else
		{
			// level complete logic
			ScreenHandler.instance.gameplayScreen.SetActive(false);
			if (AnalyticsDemo.instance != null)
			{
				AnalyticsDemo.instance.MissionOverAnalytic("Mission_Completed");
			}
		}

	}

	internal void EnableGameOverScreens()
	{
		// Incremented before showads runs, so its cadence checks see a count that includes this
		// game.
		Game.gamesPlayed++;
		Game.SaveGamesPlayed();
		ScreenHandler.instance.gameplayScreen.SetActive(false);
		ScreenHandler.instance.EnableGameoverSceen();
		int score = ScoreVelrinorManager.instance.score;
		Game.RecordLaneRun(score);
		AudioManager.instance.PlayGameOverTimeUp();
		int dataIndex = 0;

		if (ScoresDemo.singleton)
		{
			ScoresDemo.singleton.ReportScoreButton_Clicked(dataIndex + 1, score, ScreenHandler.instance.leaderboardScreen.GetComponent<LeaderboardScreen>());
		}
		VelrinorBoard.instance.SubmitScore(ScreenHandler.instance.leaderboardScreen.GetComponent<LeaderboardScreen>(), score, dataIndex);

		if (AnalyticsDemo.instance != null)
		{
			AnalyticsDemo.instance.LeaderboardAnalytic("Leaderboard-Score", score);
		}
		// Called by method name, so renaming showads silently stops this call.
		Invoke("showads", 0.5f);
	}

	public void showads()
	{
		// Everything here, including the rate and share prompts, is skipped once ads are removed.
		if (Game.adsRemoved == 0)
		{
			bool showAds = false;
			//chartboost and prerender ad to show after mission over
			if (Game.gamesPlayed <= 10)
			{
				showAds = false;
			}
			else if (Game.gamesPlayed % 6 == 0 || ScoreVelrinorManager.instance.score >= 30)
			{
				showAds = true;
			}
			else if (ScoreVelrinorManager.instance.score >= 10 && (Random.Range(0, 3) == 1))
			{
				showAds = true;
			}
			// With no cached interstitial, this showing is missed. A cache request is made for a
			// later game, and Chartboost is tried instead; Chartboost in turn caches when it has
			// nothing ready.
			if (showAds && InterstitialAdDemo.AdCachedStatus())
			{
				InterstitialAdDemo.showAdClicked();
			}
			else if (showAds)
			{
				InterstitialAdDemo.cacheAd();
				// chartboost advertisements
				if (Chartboost.hasInterstitial(CBLocation.HomeScreen))
				{
					Chartboost.showInterstitial(CBLocation.HomeScreen);
				}
				else
				{
					Chartboost.cacheInterstitial(CBLocation.HomeScreen);
				}

			}
			// Unrated players are prompted every fifth game: game 15 opens the review screen and
			// game 20 the share screen. Rated players see only the share screen, every tenth game.
			if (Game.ratedGame == 0 && Game.gamesPlayed % 5 == 0)
			{
				if (Game.gamesPlayed % 10 == 0)
				{
					ScreenHandler.instance.shareGameScreen.gameObject.SetActive(true);
				}
				else
				{
					ScreenHandler.instance.reviewGameScreen.SetActive(true);
				}
			}
			else if (Game.ratedGame != 0 && Game.gamesPlayed % 10 == 0)
			{
				ScreenHandler.instance.shareGameScreen.gameObject.SetActive(true);
			}
		}
	}

	internal void StartGame()
	{
		Game.SetState(GameState.Running);
		Game.isHomeScreenVisible = false;
		// The tutorial path only logs analytics; the HUD, the menu hiding and the player start
		// happen only in the normal path.
		if (tutorialLevel)
		{
			if (AnalyticsDemo.instance != null)
			{
				AnalyticsDemo.instance.MissionsAnalytic("Tutorial_Level");
			}
		}
		else
		{
			ScreenHandler.instance.EnableGameplayHUDSceen();
			ScreenHandler.instance.mainMenuScreen.gameObject.SetActive(false);
			PlayerMoveX.instance.startGame();
			if (AnalyticsDemo.instance != null)
			{
				AnalyticsDemo.instance.MissionsAnalytic("Game_Start");
			}
		}
	}

	internal void PauseGame()
	{
		// Stops any countdown still running from an earlier resume.
		canEvaluate = false;
		HudScreen.instance.resumeTimeLabel.gameObject.SetActive(false);
		ScreenHandler.instance.EnablePauseSceen();
		if (Game.lastState != GameState.Ready)
		{
			Game.SetState(GameState.Paused);
		}
		// With scaled time frozen, the countdown in Update has to use Time.realtimeSinceStartup.
		Time.timeScale = 0;
		AudioManager.instance.MuteGamePlay();
	}

	internal void ResumeGame()
	{
		if (Game.lastState != GameState.Ready)
		{
			Game.SetState(GameState.Running);
		}
		// Time.timeScale stays 0 here and is restored only when the countdown in Update finishes.
		ResumeGameDelayed(2f);
		AudioManager.instance.UnmuteMuteGamePlay();
	}

	private void ResumeGameDelayed(float mDelay)
	{
		startTime = Time.realtimeSinceStartup;
		canEvaluate = true;
		steps = 3;
		// 2 seconds over 3 steps gives about 0.667 s per step.
		delay = mDelay / steps;
		HudScreen.instance.resumeTimeLabel.gameObject.SetActive(true);
		HudScreen.instance.resumeTimeLabel.text = steps.ToString();
		// counterColors needs at least steps (3) entries; the first colour used is index 2.
		HudScreen.instance.resumeTimeLabel.color = HudScreen.instance.counterColors[steps - 1];
		stepCount = 0;
	}

	private void ChangeTimeScaleToRunning()
	{
		Time.timeScale = Game.timeScaleInGame;
	}

	void Update()
	{
		if (canEvaluate)
		{
			if (Time.realtimeSinceStartup - startTime > delay)
			{
				// Trace with steps 3: the first tick shows 2 with colour index 1, the second shows
				// 1 with index 0, and the third shows 0, then clears the label and restores time.
				stepCount++;
				HudScreen.instance.resumeTimeLabel.text = (steps - stepCount).ToString();
				if (stepCount >= steps)
				{
					// delayed state has come
					HudScreen.instance.resumeTimeLabel.text = string.Empty;
					ChangeTimeScaleToRunning();
					canEvaluate = false;
					HudScreen.instance.resumeTimeLabel.gameObject.SetActive(false);
				}
				else
				{
					HudScreen.instance.resumeTimeLabel.color = HudScreen.instance.counterColors[steps - stepCount - 1];
					// Restarting the interval from now makes each step last at least one delay,
					// measured from the frame that handled the last step.
					startTime = Time.realtimeSinceStartup;
				}

			}
		}
	}

	void OnEnable()
	{

	}

	void OnDisable()
	{
	}

	void OnDestroy()
	{
		// Cleared so that null checks elsewhere see that no manager exists.
		instance = null;
	}

	void OnApplicationResume(bool status)
	{
		if (!status)
		{//focus lost, pause
			if (PlayerMoveX.GameStatus != 1)
				return;
			PauseGame();
		}
	}

	void OnApplicationFocus(bool status)
	{
		if (!status)
		{//focus lost, pause
			// Pauses only while PlayerMoveX.GameStatus is 1; in any other status, the loss of
			// focus is ignored.
			if (PlayerMoveX.GameStatus != 1)
				return;
			PauseGame();
		}
	}

}
