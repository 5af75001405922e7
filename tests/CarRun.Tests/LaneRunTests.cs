/*
 * Drives the lane-crossing game through TestGame's script commands ("frames", "tap", "down"/"up",
 * "click", "key", "wait", "look") and then checks the static state the game exposes. Each test
 * builds its own TestGame in a using block. Play reseeds UnityEngine.Random and presses the menu's
 * play button, and RunUntil steps frames while polling a condition. Set-up writes that shapes a
 * run (dash, shield, spawn counters, lane flags) come after Play, because the run's objects are
 * only reached through their instances once it has started. Results are read from statics such as
 * PlayerMoveX.GameStatus, Game's score records and the recorded call lists of the ad, analytics
 * and platform classes.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using GooglePlayGames;
using ChartboostSDK;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The lane-crossing runner, from the menu's Play to the game over and the next run.
public class LaneRunTests {
	// Runs frames one at a time (tapping every `tapEvery` frames when above 0) until done() holds.
	static bool RunUntil (TestGame game, Func<bool> done, int maxFrames, int tapEvery = 0) {
		// done() is checked before each frame, so a condition that already holds costs no frame.
		// The final done() after the loop still reports a condition that became true on the last
		// allowed frame.
		for (int i = 0; i < maxFrames; i++) {
			if (done ())
				return true;
			// Because i starts at 0, the first frame is always a tap. With tapEvery 14 the taps
			// fall on frames 0, 14, 28 and so on, and every other frame is a plain "frames 1".
			if (tapEvery > 0 && i % tapEvery == 0)
				game.Run ("tap 240 160");
			else
				game.Run ("frames 1");
		}
		return done ();
	}

	// Seeds what the run draws from here on (where pickups land, what the lanes spawn); the lanes'
	// speeds and places were drawn at launch.
	static void Play (TestGame game, int seed) {
		// The seed is set before the click, so every random draw made once the run starts comes
		// from this seed, and a given seed replays the same pickups and spawns.
		UnityEngine.Random.InitState (seed);
		// The 30 frames let the menu come up before its play button is clicked.
		game.Run ("frames 30", "click MenuScreenScript BtnPlayGame");
	}

	// Set-up: the lanes on screen at the start spawn nothing (as a lane that carries only a
	// moving obstacle), so the player can run ahead safely until the recycled lanes.
	static void EmptyLanes () {
		// Every lane in the manager's pool is marked, including lanes that are not yet on screen.
		foreach (PathsMoveX lane in PathsManager.instance.paths)
			lane.onlyMovingObstacle = true;
	}

	static bool Over () {
		// The tests treat GameStatus 0 as a finished run and 1 as a running one.
		return PlayerMoveX.GameStatus == 0;
	}

	static string Text (string name) {
		return EngineLoop.FindAny (name).GetComponent<Text> ().text;
	}

	// ---------- the features, one test each ----------

	[Fact]
	public void PlayStartsTheRunWithTheHudUp () {
		using (TestGame game = new TestGame ()) {
			game.Run ("frames 30");
			Assert.True (Game.isHomeScreenVisible);
			// Screen names in the "look" dump are matched with two leading spaces and a newline,
			// so one name cannot match inside a longer one.
			string look = game.Run ("click MenuScreenScript BtnPlayGame", "frames 2", "look");
			Assert.Contains ("  HudScreen\n", look);
			Assert.DoesNotContain ("  MenuScreenScript\n", look);
			Assert.DoesNotContain ("TabBar", look);
			Assert.Equal (1, PlayerMoveX.GameStatus);
			Assert.Equal (GameState.Running, Game.gameState);
			Assert.False (Game.isHomeScreenVisible);
			// The run starts from its first lane, the camera following the player.
			Assert.Equal (0, PathsManager.instance.paths [0].index);
			// The camera sits 2 units ahead of the player on x.
			Assert.Equal (PlayerMoveX.instance.transform.position.x + 2, Camera.main.transform.position.x);
			// The "exceptions: 0" line in the dump means no exception was logged during any frame
			// run so far.
			Assert.Contains ("exceptions: 0", look);
		}
	}

	[Fact]
	public void TapDashesThePlayerWithTheJumpAnimation () {
		using (TestGame game = new TestGame ()) {
			Play (game, 1);
			game.Run ("frames 15");		// the start's own dash is over
			PlayerMoveX player = PlayerMoveX.instance;
			Animation anim = TestGame.Find<Animation> ("PenguinAnimation");
			Assert.True (anim.IsPlaying ("idle"));
			float x = player.transform.position.x;
			// This measures a baseline: how far the player walks in 6 frames with no input.
			game.Run ("frames 6");
			float walked = player.transform.position.x - x;
			// Pressing down sets both flags for one frame. After the next frame the down flag
			// clears, while the continuous flag holds until "up".
			game.Run ("down 240 160", "frames 1");
			Assert.True (InputController.UserButtonPressedDown);
			Assert.True (InputController.UserButtonPressedContinous);
			x = player.transform.position.x;
			game.Run ("frames 1");
			Assert.False (InputController.UserButtonPressedDown);
			Assert.True (InputController.UserButtonPressedContinous);
			Assert.True (anim.IsPlaying ("jump"));
			game.Run ("up", "frames 1");
			Assert.False (InputController.UserButtonPressedContinous);
			game.Run ("frames 4");
			// x was taken after the down frame, and then 1 + 1 + 4 = 6 frames run, the same count
			// as the walking baseline. The dash has to cover more than four times that distance.
			Assert.True (player.transform.position.x - x > 4 * walked, (player.transform.position.x - x) + " vs " + walked);
			game.Run ("frames 10");
			// After 10 more frames the player is back in the idle animation and the run is still
			// going.
			Assert.True (anim.IsPlaying ("idle"));
			Assert.Equal (1, PlayerMoveX.GameStatus);
		}
	}

	[Fact]
	public void LanesSlideSpawnPiecesAndAreRecycledAhead () {
		using (TestGame game = new TestGame ()) {
			Play (game, 3);
			PlayerMoveX player = PlayerMoveX.instance;
			// Set-up: a dash that lasts the whole test, so the player runs through what it meets.
			player.dashOn = true;
			player.dashStopCounter = 100000;
			PathsMoveX first = PathsManager.instance.paths [0];
			HashSet<string> seen = new HashSet<string> ();
			ObstacleScript moving = null;
			float z = 0;
			// Records the name of every obstacle on every lane. It also keeps the first moving
			// obstacle found and its starting z, and checks that its lane's index is a multiple of
			// 5, that its type is 2, and that its lane carries only that obstacle.
			RunUntil (game, () => {
				foreach (PathsMoveX lane in PathsManager.instance.paths)
					foreach (ObstacleScript o in lane.GetComponentsInChildren<ObstacleScript> ()) {
						seen.Add (o.name);
						if (o.isMovingObstacle && moving == null) {
							moving = o;
							z = o.transform.position.z;
							Assert.Equal (0, lane.index % 5);
							Assert.Equal (2, o.type);
							Assert.True (lane.onlyMovingObstacle);
						}
					}
				// Stops once a moving obstacle has been seen and exactly three distinct obstacle
				// names are recorded. The loop gives up after 1500 frames, tapping every 14.
				return moving != null && seen.Count == 3;
			}, 1500, 14);
			Assert.Contains ("Obstacle(Clone)", seen);
			Assert.Contains ("Gap(Clone)", seen);
			Assert.Contains ("MovingObstacle(Clone)", seen);
			game.Run ("frames 2");
			// Two frames later the moving obstacle's z has changed, so it moves along its lane.
			Assert.NotEqual (z, moving.transform.position.z);
			// Lanes slide along z under their pinned path; the first lane went ahead of all the
			// others, its count grown by the pool's size.
			Assert.NotEqual (0, first.transform.position.z);
			// The lane's path renderer stays at z 0 while the lane itself has moved on z.
			Assert.Equal (0, first.pthrenderer.transform.position.z);
			Assert.True (first.index >= 8);
			// Recycling adds the pool size to the index, so the first lane goes from 0 to 8, then
			// to 16. Its index stays a multiple of 8 and is at least 8 once it has been moved
			// ahead.
			Assert.Equal (0, first.index % 8);
			Assert.True (first.transform.position.x > 40);
			PathsMoveX[] paths = PathsManager.instance.paths;
			// The pool array stays ordered by x, so each lane lies further ahead than the one
			// before it.
			for (int i = 1; i < paths.Length; i++)
				Assert.True (paths [i].transform.position.x > paths [i - 1].transform.position.x);
			Assert.Equal (0, EngineLoop.ExceptionCount);
		}
	}

	[Fact]
	public void CrossingLanesScoresOnTheHudWithBestAndFade () {
		using (TestGame game = new TestGame ()) {
			Play (game, 4);
			Game.highScore = 3;		// set-up: the best so far
			backgroundColorChange bg = TestGame.Find<backgroundColorChange> ("Background");
			ScoreVelrinorManager score = ScoreVelrinorManager.instance;
			// A score of 3 only equals the best, so neither the best-score effect nor the
			// background color change has started yet.
			Assert.True (RunUntil (game, () => score.score >= 3, 60, 14));
			Assert.False (TestGame.Active ("BestScoreEffect"));
			Assert.Equal (0, bg.counterColorChange);
			// At 5 the score is above the best of 3, and both the HUD label and the text mesh show
			// it.
			Assert.True (RunUntil (game, () => score.score >= 5, 60, 14));
			Assert.Equal (5, score.score);
			string look = game.Run ("look");
			Assert.Contains ("ScoreLabel: 5\n", look);
			Assert.Contains ("ScoreTextMesh: 5\n", look);
			Assert.Contains ("BestScoreEffect: New Best!", look);
			Assert.True (bg.counterColorChange > 0);
		}
	}

	[Fact]
	public void StarsOnTheWayCountOnTheHud () {
		using (TestGame game = new TestGame ()) {
			Play (game, 5);
			EmptyLanes ();
			FruitsManager stars = FruitsManager.instance;
			for (int i = 0; i < 6; i++) {
				// Zeroing the counter before each frame makes one star spawn per frame, so 6
				// frames give 6 stars.
				stars.createCounter = 0;		// set-up: the next star is due now
				game.Run ("frames 1");
			}
			Assert.Equal (6, stars.transform.childCount);
			int inWay = 0;
			foreach (FruitsBonus star in stars.GetComponentsInChildren<FruitsBonus> ())
				if (star.transform.position.z == 0)
					inWay++;
			Assert.True (inWay > 0);
			// This waits until at least one star has gone, and then requires the collected count
			// to equal the number of stars that were in the way.
			Assert.True (RunUntil (game, () => stars.transform.childCount < 6, 200, 14));
			Assert.Equal (inWay, ScoreVelrinorManager.instance.stars);
			Assert.Equal (inWay.ToString (), Text ("StarsLabel"));
			Assert.Equal (1, PlayerMoveX.GameStatus);
		}
	}

	[Fact]
	public void DashAndShieldPickupsArmThePlayerAndTheDashEnds () {
		using (TestGame game = new TestGame ()) {
			Play (game, 11);
			EmptyLanes ();
			PlayerMoveX player = PlayerMoveX.instance;
			PowerManager powers = PowerManager.instance;
			for (int i = 0; i < 8; i++) {
				// Eight frames with the counter zeroed give 8 pickups, which is why the wait below
				// looks for the child count dropping under 8.
				powers.createCounter = 0;		// set-up: the next pickup is due now
				game.Run ("frames 1");
			}
			int dashes = 0, shields = 0;
			foreach (PowerType p in powers.GetComponentsInChildren<PowerType> ()) {
				// A pickup named "Dash(Clone)" must have powerType 3, and every other pickup must
				// have 2, which the count below treats as a shield.
				Assert.Equal (p.name == "Dash(Clone)" ? 3 : 2, p.powerType);
				if (p.transform.position.z == 0) {
					if (p.powerType == 3)
						dashes++;
					else
						shields++;
				}
			}
			Assert.True (dashes > 0 && shields > 0, dashes + " dashes, " + shields + " shields");
			int before = 0;
			// before keeps the score from the last frame on which all 8 pickups were still
			// present, so the score check below counts only what the pickups added.
			Assert.True (RunUntil (game, () => {
				if (powers.transform.childCount < 8)
					return true;
				before = ScoreVelrinorManager.instance.score;
				return false;
			}, 200, 14));
			game.Run ("frames 1");
			// shieldOn counts shields, so it should equal the number of shields that were on the
			// path.
			Assert.Equal (shields, player.shieldOn);
			Assert.True (TestGame.Active ("ShieldRend"));
			Assert.True (player.dashOn);
			Assert.True (TestGame.Active ("DashRend"));
			// Each dash picked up adds at least 5 to the score.
			Assert.True (ScoreVelrinorManager.instance.score >= before + 5 * dashes);
			// Picking up a dash moves the stop point more than 5 units past the player's current
			// x.
			Assert.True (player.dashStopCounter > player.transform.position.x + 5);
			Assert.True (RunUntil (game, () => !player.dashOn, 600, 14));
			// The dash switches off only once the player's x has passed the stop point.
			Assert.True (player.transform.position.x > player.dashStopCounter);
			Assert.False (TestGame.Active ("DashRend"));
		}
	}

	[Fact]
	public void AHitEndsTheRunWithTheGameOverPanelAndTheScoreSent () {
		// Binding to port 0 makes the OS pick a free loopback port. The listener is stopped at
		// once so the score server can bind that same port.
		TcpListener port = new TcpListener (IPAddress.Loopback, 0);
		port.Start ();
		int free = ((IPEndPoint)port.LocalEndpoint).Port;
		port.Stop ();
		ScoreServer.ScoreBoardServer server = new ScoreServer.ScoreBoardServer ();
		server.Start (free);
		try {
			using (TestGame game = new TestGame (server.Url)) {
				PlayGamesPlatform.TestSignedIn = true;		// the test's own sign-in, so the report is sent
				UnityEngine.Random.InitState (7);
				// This waits up to 500 frames, with a 5 ms sleep after each, for the board's first
				// report to reach the server before the run starts.
				for (int i = 0; i < 500 && !VelrinorBoard.sentHighScoreToServer; i++) {
					game.Run ("frames 1");
					Thread.Sleep (5);
				}
				Play (game, 7);
				// With no taps the player only walks, so the run ends at the first hit, within
				// 1800 frames.
				Assert.True (RunUntil (game, Over, 1800));
				int score = ScoreVelrinorManager.instance.score;
				Assert.True (score > 1);		// above the 1 the board's first contact sends
				string look = game.Run ("frames 1", "look");
				Assert.Contains ("  GameoverScreen\n", look);
				Assert.DoesNotContain ("  HudScreen\n", look);
				Assert.Equal (GameState.GameOver, Game.gameState);
				Assert.Equal (score, Game.currentScore);
				// The platform's ReportScore call must carry the final score.
				Assert.Contains ("ReportScore " + score + " YOUR_LEADERBOARD_ID_1: true", PlayGamesPlatform.Calls);
				Assert.Contains ("LeaderboardAnalytic Leaderboard-Score " + score, AnalyticsDemo.Events);
				Assert.Contains ("MissionOverAnalytic Mission_Failed", AnalyticsDemo.Events);
				// The global board's top row shows the score with two decimals once the server has
				// answered, so this polls for that.
				for (int i = 0; i < 500 && Text ("GlobalScore0") != score + ".00"; i++) {
					game.Run ("frames 1");
					Thread.Sleep (5);
				}
				Assert.Equal (score + ".00", Text ("GlobalScore0"));
				Assert.Contains ("exceptions: 0", game.Run ("look"));
			}
		} finally {
			// The server is stopped in finally, so a failed assertion does not leave it running.
			server.Stop ();
		}
	}

	[Fact]
	public void TheRunIsRecordedAndALaterRunShowsTheBestBillboard () {
		using (TestGame game = new TestGame ()) {
			Play (game, 8);
			EmptyLanes ();
			Assert.True (RunUntil (game, Over, 1800, 14));
			int score = ScoreVelrinorManager.instance.score;
			Assert.True (score > 5);
			Assert.Equal (score, Game.currentScore);
			Assert.Equal (score, Game.highScore);
			Assert.Equal (score, Game.dayBestScore);
			Assert.Equal (score, Game.sessionBestScore);
			game.Restart ();
			Assert.Equal (0, Game.sessionBestScore);
			// After Restart the session best is 0, but the all-time high score from the first run
			// carries over.
			Play (game, 9);
			Assert.Equal (score, Game.highScore);
			// Set-up: a dash that lasts the whole run, so the player gets to that lane.
			PlayerMoveX.instance.dashOn = true;
			PlayerMoveX.instance.dashStopCounter = 100000;
			PathsMoveX best = null;
			RunUntil (game, () => {
				foreach (PathsMoveX lane in PathsManager.instance.paths)
					if (lane.index + 1 == score)
						best = lane;
				// Stopping on game over as well ends the wait if the player is hit before reaching
				// that lane, so Assert.NotNull fails instead of the wait running out.
				return best != null || Over ();
			}, 1800, 14);
			Assert.NotNull (best);
			Assert.True (best.billBoard.gameObject.activeSelf);
			Assert.Equal ("allTimeBest", best.billBoard.sprite.name);
		}
	}

	[Fact]
	public void AnAdHalfASecondAfterGameOverAndTheTenthGamePrompt () {
		using (TestGame game = new TestGame ()) {
			Play (game, 7);
			Game.gamesPlayed = 29;		// set-up: this is the 30th game
			Assert.True (RunUntil (game, Over, 1800));
			// At the moment of game over no ad call has been made and the share panel is still
			// hidden.
			Assert.Empty (InterstitialAdDemo.Calls);
			Assert.False (TestGame.Active ("ShareScreen"));
			// Half a second later the ad is cached, the home-screen interstitial is cached, and
			// because this is the 30th game the share panel shows instead of the rating prompt.
			game.Run ("wait 0.5");
			Assert.Equal (new string[] { "cacheAd" }, InterstitialAdDemo.Calls);
			Assert.Contains ("cacheInterstitial Home Screen", Chartboost.Calls);
			Assert.True (TestGame.Active ("ShareScreen"));
			Assert.False (TestGame.Active ("RateGameHotfoot"));
		}
	}

	[Fact]
	public void EscapeAndTheHudButtonPauseAndResumeWithACountdown () {
		using (TestGame game = new TestGame ()) {
			Play (game, 10);
			game.Run ("wait 0.7");
			PlayerMoveX player = PlayerMoveX.instance;
			HudScreen hud = HudScreen.instance;
			// Escape during play opens the pause screen and sets Time.timeScale to 0.
			string look = game.Run ("key Escape", "look");
			Assert.Contains ("  PauseScreen\n", look);
			Assert.Contains ("sounds:\nurl", look);
			Assert.Equal (0f, Time.timeScale);
			Assert.Equal (GameScreens.Pause, Game.currentScreen);
			Assert.Equal (GameState.Paused, Game.gameState);
			float x = player.transform.position.x;
			game.Run ("wait 1");
			// With time stopped, one second of waiting leaves the player where it was.
			Assert.Equal (x, player.transform.position.x);
			// The second Escape closes the pause screen and starts a countdown from 3. The label's
			// color is counterColors[number - 1], so 3 uses index 2, 2 uses index 1 and 1 uses
			// index 0.
			look = game.Run ("key Escape", "look");
			Assert.DoesNotContain ("  PauseScreen\n", look);
			Assert.Contains ("ResumeTimeLabel: 3\n", look);
			Assert.Equal (hud.counterColors [2], hud.resumeTimeLabel.color);
			Assert.Equal (0f, Time.timeScale);
			game.Run ("wait 0.7");
			Assert.Equal ("2", hud.resumeTimeLabel.text);
			Assert.Equal (hud.counterColors [1], hud.resumeTimeLabel.color);
			game.Run ("wait 0.7");
			Assert.Equal ("1", hud.resumeTimeLabel.text);
			Assert.Equal (hud.counterColors [0], hud.resumeTimeLabel.color);
			Assert.Equal (x, player.transform.position.x);
			// After three 0.7 s steps (2.1 s in all) the countdown label hides, time runs again
			// and the player moves forward.
			game.Run ("wait 0.7");
			Assert.False (hud.resumeTimeLabel.gameObject.activeSelf);
			Assert.Equal (1f, Time.timeScale);
			Assert.Equal (GameState.Running, Game.gameState);
			Assert.True (player.transform.position.x > x);
			// The HUD's pause button and the pause screen's resume do the same.
			game.Run ("click HudScreen BtnPause");
			Assert.True (TestGame.Active ("PauseScreen"));
			Assert.Equal (0f, Time.timeScale);
			// Resuming from the pause screen runs the same three-step countdown, so 2.1 s later
			// time is running and the current screen is Play again.
			game.Run ("click PauseScreen BtnResume", "wait 2.1");
			Assert.False (TestGame.Active ("PauseScreen"));
			Assert.Equal (1f, Time.timeScale);
			Assert.Equal (GameScreens.Play, Game.currentScreen);
			// A pause within the countdown holds: the countdown stops and nothing moves.
			game.Run ("key Escape", "key Escape", "wait 0.3", "key Escape");
			int score = ScoreVelrinorManager.instance.score;
			x = player.transform.position.x;
			// Waiting 4 s, longer than a full countdown, shows the countdown stopped: the score
			// and the player's x do not change.
			look = game.Run ("wait 4", "look");
			Assert.Contains ("  PauseScreen\n", look);
			Assert.False (hud.resumeTimeLabel.gameObject.activeSelf);
			Assert.Equal (0f, Time.timeScale);
			Assert.Equal (score, ScoreVelrinorManager.instance.score);
			Assert.Equal (x, player.transform.position.x);
			// Losing focus within the countdown holds too; the resume button counts down again.
			game.Run ("key Escape", "wait 0.3");
			// Losing focus 0.3 s into a countdown pauses the game again, just as Escape does.
			EngineLoop.SendToAll ("OnApplicationFocus", false);
			Assert.Contains ("  PauseScreen\n", game.Run ("wait 4", "look"));
			Assert.Equal (0f, Time.timeScale);
			game.Run ("click PauseScreen BtnResume", "wait 2.1");
			Assert.Equal (1f, Time.timeScale);
		}
	}

	[Fact]
	public void RestartAfterGameOverStartsANewRun () {
		using (TestGame game = new TestGame ()) {
			Play (game, 7);
			Assert.True (RunUntil (game, Over, 1800));
			PlayerMoveX old = PlayerMoveX.instance;
			// The restart button builds a new player object and puts the HUD up without going
			// through the menu.
			string look = game.Run ("click LeaderboardScreen ButtonRestart", "frames 2", "look");
			Assert.NotSame (old, PlayerMoveX.instance);
			Assert.Equal (1, PlayerMoveX.GameStatus);
			Assert.Equal (GameState.Running, Game.gameState);
			Assert.False (Game.isHomeScreenVisible);
			Assert.Contains ("  HudScreen\n", look);
			Assert.DoesNotContain ("  GameoverScreen\n", look);
			Assert.DoesNotContain ("  MenuScreenScript\n", look);
			// One Game_Start event per run, so two in all.
			Assert.Equal (2, AnalyticsDemo.Events.FindAll (e => e == "MissionsAnalytic Game_Start").Count);
		}
	}

	// ---------- the rules the features rest on ----------

	[Fact]
	public void AShieldTakesOneHitThenTheNextHitEndsTheRun () {
		using (TestGame game = new TestGame ()) {
			Play (game, 11);
			PlayerMoveX player = PlayerMoveX.instance;
			// Set-up: the player holds one shield, as after picking one up.
			player.shieldOn = 1;
			player.shieldRend.SetActive (true);
			// The wait ends either when the shield is used up or when the run ends. The next
			// assertion requires that it was the shield.
			Assert.True (RunUntil (game, () => player.shieldOn == 0 || Over (), 1800));
			Assert.Equal (1, PlayerMoveX.GameStatus);
			// When the hit used the shield, destroyShield is false again and the shield's renderer
			// is hidden.
			Assert.False (player.destroyShield);
			Assert.False (TestGame.Active ("ShieldRend"));
			Assert.True (RunUntil (game, Over, 1800));
		}
	}

	[Fact]
	public void ADashEndsPastItsStopAndHitsCountAgain () {
		using (TestGame game = new TestGame ()) {
			Play (game, 12);
			PlayerMoveX player = PlayerMoveX.instance;
			// Set-up: a dash running to x 40, as after picking one up.
			player.dashOn = true;
			player.dashStopCounter = 40;
			player.dashRend.SetActive (true);
			// The wait stops either when the dash ends or when the run ends. The next assertions
			// require that the dash ended past x 40 with the run still going.
			Assert.True (RunUntil (game, () => !player.dashOn || Over (), 900, 14));
			Assert.Equal (1, PlayerMoveX.GameStatus);
			Assert.True (player.transform.position.x > 40);
			Assert.False (TestGame.Active ("DashRend"));
			// With the dash off, a hit ends the run again.
			Assert.True (RunUntil (game, Over, 1800));
		}
	}

	[Fact]
	public void RecordsKeepDaySessionAndAllTimeTotals () {
		using (TestGame game = new TestGame ()) {
			// Set-up: data saved on an earlier day.
			PlayerPrefs.SetString ("gDay", "20000101");
			PlayerPrefs.SetInt ("gDayBest", 50);
			PlayerPrefs.SetInt ("gDayTotal", 90);
			PlayerPrefs.SetInt ("gDayGames", 3);
			PlayerPrefs.SetInt ("gHigh", 40);
			PlayerPrefs.SetInt ("gAllTotal", 200);
			PlayerPrefs.SetInt ("gGames", 10);
			PlayerPrefs.Save ();
			game.Restart ();
			Play (game, 13);
			// Because the stored day is not today, the day's best starts again at 0.
			Assert.Equal (0, Game.dayBestScore);		// a new day
			Assert.True (RunUntil (game, Over, 1800));
			int first = ScoreVelrinorManager.instance.score;
			game.Run ("click LeaderboardScreen ButtonRestart", "frames 2");
			Assert.True (RunUntil (game, Over, 1800));
			int second = ScoreVelrinorManager.instance.score;
			// The all-time high stays 40 because neither run went above it.
			Assert.Equal (40, Game.highScore);
			Assert.Equal (Math.Max (first, second), Game.dayBestScore);
			Assert.Equal (Math.Max (first, second), Game.sessionBestScore);
			// The day totals start again from these two runs and ignore the stored 90 and 3, while
			// the all-time total adds to the stored 200.
			Assert.Equal (first + second, Game.dayTotalScore);
			Assert.Equal (2, Game.dayTotalGamesPlayed);
			Assert.Equal (first + second, Game.sessionTotalScore);
			Assert.Equal (2, Game.sessionTotalGamesPlayed);
			Assert.Equal (200 + first + second, Game.allTimeTotalScore);
			// 10 stored games plus the 2 runs played here gives 12.
			Assert.Equal (12, Game.gamesPlayed);
			// A new launch the same day keeps the day and all-time values, not the session's.
			game.Restart ();
			Assert.Equal (40, Game.highScore);
			Assert.Equal (Math.Max (first, second), Game.dayBestScore);
			Assert.Equal (first + second, Game.dayTotalScore);
			Assert.Equal (2, Game.dayTotalGamesPlayed);
			Assert.Equal (200 + first + second, Game.allTimeTotalScore);
			Assert.Equal (0, Game.sessionBestScore);
			Assert.Equal (0, Game.sessionTotalScore);
			Assert.Equal (0, Game.sessionTotalGamesPlayed);
			// The day turning during a launch starts the day's values again at the next run.
			PlayerPrefs.SetString ("gDay", "20000101");
			Play (game, 14);
			Assert.True (RunUntil (game, Over, 1800));
			int third = ScoreVelrinorManager.instance.score;
			Assert.Equal (third, Game.dayBestScore);
			Assert.Equal (third, Game.dayTotalScore);
			Assert.Equal (1, Game.dayTotalGamesPlayed);
			// The session total holds only the third run, because the launch above reset the
			// session values.
			Assert.Equal (third, Game.sessionTotalScore);
		}
	}

	/// <summary>
	/// From the cases below: after 12 games an ad shows even with a score of 0, after 13 games it
	/// shows only with a score of 30, and with adsRemoved 1 it never shows. Without an ad, the call
	/// list holds only the cacheAd made during set-up.
	/// </summary>
	[Theory]
	[InlineData (10, 30, 0, false)]		// the first 10 games: none
	[InlineData (12, 0, 0, true)]		// every 6th game
	[InlineData (13, 0, 0, false)]
	[InlineData (13, 30, 0, true)]		// a score of 30
	[InlineData (12, 30, 1, false)]		// ads removed: none
	public void ShowAdsRule (int gamesPlayed, int score, int adsRemoved, bool ad) {
		using (TestGame game = new TestGame ()) {
			game.Run ("frames 30");
			// Set-up: the run that just ended, and an ad cached after an earlier one.
			Game.gamesPlayed = gamesPlayed;
			Game.adsRemoved = adsRemoved;
			ScoreVelrinorManager.instance.score = score;
			// Caching first puts "cacheAd" at the head of the call list, so a shown ad appears as
			// a second entry.
			InterstitialAdDemo.cacheAd ();
			game.Run ("click GameManager showads");
			Assert.Equal (ad ? new string[] { "cacheAd", "showAdClicked: shown" } : new string[] { "cacheAd" }, InterstitialAdDemo.Calls);
		}
	}

	/// <summary>
	/// From the cases below: 5 games and no rating brings up the rating prompt; 10 games brings up
	/// the share panel whether rated or not, unless ads are removed; and 7 games, or 5 games with a
	/// rating, brings up neither.
	/// </summary>
	[Theory]
	[InlineData (5, 0, 0, "RateGameHotfoot")]
	[InlineData (10, 0, 0, "ShareScreen")]
	[InlineData (10, 1, 0, "ShareScreen")]
	[InlineData (5, 1, 0, null)]
	[InlineData (7, 0, 0, null)]
	[InlineData (10, 0, 1, null)]
	public void ReviewAndSharePrompts (int gamesPlayed, int rated, int adsRemoved, string panel) {
		using (TestGame game = new TestGame ()) {
			game.Run ("frames 30");
			// Set-up: the run that just ended.
			Game.gamesPlayed = gamesPlayed;
			Game.ratedGame = rated;
			Game.adsRemoved = adsRemoved;
			game.Run ("click GameManager showads");
			Assert.Equal (panel == "RateGameHotfoot", TestGame.Active ("RateGameHotfoot"));
			Assert.Equal (panel == "ShareScreen", TestGame.Active ("ShareScreen"));
		}
	}
}
