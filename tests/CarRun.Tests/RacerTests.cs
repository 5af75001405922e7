/*
 * Plays the racer scene through TestGame and also tests its rules directly on Util,
 * GameController, RenderingEngine and the Game and Common statics. StartRace switches the tutorial
 * off, seeds Common.rand so the traffic is the same each run, and taps the start spot at 400,90.
 * The other tests then hold the gas at 100,60, tap the horn at 100,200, tilt to steer, and read
 * "look" text. Restart stands for a new launch, so the tests can check what was saved.
 */
using System;
using CarRun;
using UnityEngine.Purchasing;
using Xunit;

/// <summary>
/// The racer: the home screen's tabs, choosing a car and a map, the settings tab, the
/// race and its end, head start, tutorial and pause; then the rules they rest on.
/// </summary>
public class RacerTests {
	/// <summary>
	/// Prefix for clicks on buttons under the Main Camera object, such as the tabs, the arrows and
	/// the sound buttons.
	/// </summary>
	const string Camera = "click Main Camera ";

	// The panels part of a look (names of the open panels, one a line).
	static string Panels (string look) {
		// Unlike the menu tests' version, this takes everything before "texts:", and "texts:" must
		// be present or Substring throws.
		return look.Substring (0, look.IndexOf ("texts:"));
	}

	// From the home screen with the tutorial switched off, a race on a fixed traffic draw.
	static void StartRace (TestGame game, int seed = 1) {
		// BtnTutorialOn switches the tutorial off; the tutorial test shows it is on by default.
		game.Run ("frames 30", Camera + "BtnTutorialOn");
		// A fixed seed gives the same traffic each time, so the positions and timings the tests
		// check repeat.
		Common.rand = new Random (seed);
		game.Run ("tap 400 90");
		Assert.False (Game.isHomeScreenVisible);
	}

	[Fact]
	public void HomeScreenShowsStatsAndSwitchesTabs () {
		using (TestGame game = new TestGame ()) {
			string look = game.Run ("frames 30", "look");
			Assert.Contains ("  CarTab\n", Panels (look));
			Assert.Contains ("  TabBar\n", Panels (look));
			// The tab bar lists five tabs, and a fresh save shows zero miles, zero best and zero
			// stars.
			Assert.Contains ("  BtnTab1: Car\n  BtnTab2: Map\n  BtnTab3: Store\n  BtnTab4: Rank\n  BtnTab5: Settings\n", look);
			Assert.Contains ("RacerText12: Miles: 0.00", look);
			Assert.Contains ("RacerText13: Best: 0.00", look);
			Assert.Contains ("RacerText14: 0", look);

			look = game.Run (Camera + "BtnTab2", "frames 2", "look");
			Assert.Contains ("  MapTab\n", Panels (look));
			Assert.DoesNotContain ("CarTab", Panels (look));
			look = game.Run (Camera + "BtnTab4", "frames 2", "look");
			Assert.Contains ("  LeaderboardScreen\n", Panels (look));
			// Escape on the Rank tab returns to tab 1 and its car panel.
			look = game.Run ("key Escape", "look");
			Assert.Equal (1, Game.currentTab);
			Assert.Contains ("  CarTab\n", Panels (look));
			Assert.DoesNotContain ("LeaderboardScreen", Panels (look));

			// The menu's Leaderboard button and the panel's back button go through the tabs.
			look = game.Run ("click MenuScreenScript BtnLeaderboardScreen", "frames 2", "look");
			Assert.Equal (4, Game.currentTab);
			Assert.Contains ("  LeaderboardScreen\n", Panels (look));
			Assert.DoesNotContain ("MenuScreenScript", Panels (look));
			// When the Rank panel was opened from the menu, Escape returns to the menu panel,
			// while its back button returns to the car tab.
			look = game.Run ("key Escape", "look");
			Assert.Contains ("  MenuScreenScript\n", Panels (look));
			Assert.DoesNotContain ("LeaderboardScreen", Panels (look));
			look = game.Run ("click MenuScreenScript BtnLeaderboardScreen", "frames 2", "click LeaderboardScreen OnBackButtonPressed", "frames 2", "look");
			Assert.Equal (1, Game.currentTab);
			Assert.Contains ("  CarTab\n", Panels (look));
			Assert.DoesNotContain ("LeaderboardScreen", Panels (look));
			Assert.Contains ("exceptions: 0", look);
		}
	}

	[Fact]
	public void ArrowsChooseCarAndMapAndLockedOnesCannotStart () {
		using (TestGame game = new TestGame ()) {
			// Left on car 0 stays at 0, so one Right reaches car 1, which needs 3 stars.
			string look = game.Run ("frames 30", Camera + "BtnCarLeft", Camera + "BtnCarRight", "frames 2", "look");
			Assert.Equal (1, Game.currentCar);
			Assert.Contains ("RacerText11: 3      to unlock", look);
			// A locked car does not start the race, and the home screen stays up.
			game.Run ("tap 400 90", "frames 2");
			Assert.True (Game.isHomeScreenVisible);
			game.Run (Camera + "BtnCarLeft", Camera + "BtnCarLeft");
			Assert.Equal (0, Game.currentCar);

			// Three Right clicks from map 0 stop at map 2, which needs 30 stars.
			look = game.Run (Camera + "BtnTab2", Camera + "BtnMapRight", Camera + "BtnMapRight", Camera + "BtnMapRight", "frames 2", "look");
			Assert.Equal (2, Game.currentMap);
			Assert.Contains ("RacerText11: 30      to unlock", look);
			game.Run ("tap 400 90", "frames 2");
			Assert.True (Game.isHomeScreenVisible);
			game.Run (Camera + "BtnMapLeft", Camera + "BtnMapLeft");
			Assert.Equal (0, Game.currentMap);

			// Car 10 opens when bought (purchases pay only here, by this test's switch).
			game.Run (Camera + "BtnTab1");
			// Ten steps reach car 10, and the choice is saved, so it is still chosen after the
			// restart.
			for (int i = 0; i < 10; i++)
				game.Run (Camera + "BtnCarRight");
			game.Restart ();
			look = game.Run ("frames 30", "look");
			Assert.Equal (10, Game.currentCar);
			Assert.Contains ("BtnBuyCar: Buy", look);
			// Without an approved purchase, Buy grants nothing and the race still will not start.
			game.Run (Camera + "BtnBuyCar", "tap 400 90");
			Assert.True (Game.isHomeScreenVisible);
			UnityPurchasing.TestApprovePurchases = true;
			game.Run (Camera + "BtnBuyCar");
			// No race starts under the quit dialog or another menu screen.
			game.Run ("key Escape", "tap 400 90");
			// The tap is ignored while the quit dialog is open.
			Assert.True (TestGame.Active ("GameQuitScreen") && Game.isHomeScreenVisible);
			game.Run ("click GameQuitScreen BtnNo", "click MenuScreenScript BtnStoreScreen", "tap 400 90");
			Assert.True (Game.isHomeScreenVisible);
			game.Run ("click StoreScreenScript OnBackButtonPressed", "tap 400 90");
			// Car 10 is unlocked by the car1 flag.
			Assert.True (Game.car1);
			Assert.False (Game.isHomeScreenVisible);
		}
	}

	[Fact]
	public void SettingsTabSavesSoundAndTutorial () {
		using (TestGame game = new TestGame ()) {
			string look = game.Run ("frames 30", Camera + "BtnTab5", "frames 2", "look");
			Assert.Contains ("BtnSoundOn: Sound On", look);
			Assert.Contains ("BtnTutorialOn: Tutorial On", look);
			Assert.Contains ("  mainMenuMusic\n", look);

			// Each button turns into its opposite, so the On buttons give way to Off buttons and
			// the menu music is muted.
			look = game.Run (Camera + "BtnSoundOn", Camera + "BtnTutorialOn", "frames 2", "look");
			Assert.Equal (-1, Game.musicMuted);
			Assert.True (AudioManager.instance.mainMenuMusic.mute);
			Assert.DoesNotContain ("mainMenuMusic", look);
			Assert.Contains ("BtnSoundOff: Sound Off", look);
			Assert.DoesNotContain ("BtnSoundOn", look);
			Assert.False (Game.tutorialOn);
			Assert.Contains ("BtnTutorialOff: Tutorial Off", look);

			// Both choices are saved. Clicking the Off buttons sets musicMuted back to 1 and turns
			// the tutorial on again.
			game.Restart ();
			look = game.Run ("frames 30", Camera + "BtnTab5", "frames 2", "look");
			Assert.Equal (-1, Game.musicMuted);
			Assert.False (Game.tutorialOn);
			Assert.Contains ("BtnSoundOff: Sound Off", look);
			Assert.Contains ("BtnTutorialOff: Tutorial Off", look);
			game.Run (Camera + "BtnSoundOff", Camera + "BtnTutorialOff");
			Assert.Equal (1, Game.musicMuted);
			Assert.False (AudioManager.instance.mainMenuMusic.mute);
			Assert.True (Game.tutorialOn);
		}
	}

	[Fact]
	public void RaceAcceleratesSteersHonksAndTheCopChasesPastTheRoadblock () {
		using (TestGame game = new TestGame ()) {
			StartRace (game);
			GameController race = GameController.gameInstance;
			// cars[0] is the cop. It holds its place until the roadblock breaks.
			float copZ = race.cars [0].z;
			// Eight frames of gas already push the speed past maxSpeed, before the roadblock
			// breaks.
			game.Run ("down 100 60", "frames 8");
			Assert.True (race.speed > race.maxSpeed);
			Assert.False (race.blocksBroken);
			Assert.Equal (copZ, race.cars [0].z);

			string look = game.Run ("wait 1", "look");
			Assert.True (race.blocksBroken);
			Assert.True (race.cars [0].z > copZ && race.copDistance > 0);
			Assert.Contains ("RacerText1: 0", look);
			Assert.DoesNotContain ("TabBar", Panels (look));
			// The miles value is the text after "RacerText0: " up to the end of its line, and it
			// must grow each second.
			float miles = float.Parse (look.Split ("RacerText0: ") [1].Split ('\n') [0]);
			look = game.Run ("wait 1", "look");
			Assert.True (float.Parse (look.Split ("RacerText0: ") [1].Split ('\n') [0]) > miles);

			game.Run ("tilt -1", "frames 5", "tilt 0");
			Assert.True (race.playerX < 0);
			Assert.DoesNotContain ("  horn\n", look);
			// Releasing the gas and tapping at 100,200 sounds the horn.
			look = game.Run ("up", "frames 1", "tap 100 200", "look");
			Assert.Contains ("  horn\n", look);
			// The mesh path draws the road of every segment in view too.
			RenderingEngine.rdrEngine.openglON = false;
			look = game.Run ("frames 2", "look");
			Assert.Contains ("exceptions: 0", look);
		}
	}

	[Fact]
	public void RaceEndRecordsBestAndStarsAcrossRestart () {
		using (TestGame game = new TestGame ()) {
			StartRace (game);
			game.Run ("down 100 60", "wait 16");
			GameController race = GameController.gameInstance;
			string look = game.Run ("look");
			Assert.Contains ("RacerText9: Game Over", look);
			Assert.Contains ("  LeaderboardScreen\n", Panels (look));
			Assert.Equal (GameState.GameOver, Game.gameState);
			// Sixteen seconds of gas cover more than 1.1 miles before the race ends, and the whole
			// distance becomes the best.
			Assert.True (race.currentMiles > 1.1f);
			Assert.Equal (race.currentMiles, Game.bestScore);
			// The race on map 0 wins one star for that map.
			Assert.Equal (1, Common.starsCollected [0]);
			// Traffic that drove past the track's end is placed in the segment it reached.
			Assert.All (race.cars, c => Assert.InRange (c.percent, 0f, 1f));

			look = game.Run ("up", "click LeaderboardScreen ButtonMainMenu", "frames 3", "look");
			Assert.True (Game.isHomeScreenVisible);
			Assert.Contains ("  CarTab\n", Panels (look));

			float best = Game.bestScore;
			game.Restart ();
			look = game.Run ("frames 30", "look");
			Assert.Equal (best, Game.bestScore);
			Assert.Contains ("RacerText13: Best: " + best.ToString ("0.00"), look);
			// The best and the star total are loaded from storage after the restart.
			Assert.Contains ("RacerText14: 1", look);

			// The next race puts the "New Best" banner where the saved best lies.
			game.Run ("tap 400 90");
			// The saved best in miles times the segments per mile gives the index of the segment
			// that holds the banner.
			int at = (int)(best * Common.SEGMENTSPERMILE);
			BannerSprites banner = GameController.gameInstance.segments [at].banner1;
			Assert.Equal (1, banner.type);
		}
	}

	[Fact]
	public void HeadStartCarBeginsAhead () {
		using (TestGame game = new TestGame ()) {
			UnityPurchasing.TestApprovePurchases = true;
			// The bought stars are what let car 4, four steps to the right, start at all.
			game.Run ("frames 30", Camera + "BtnTab3", Camera + "BtnBuyStar15", Camera + "BtnTab1");
			for (int i = 0; i < 4; i++)
				game.Run (Camera + "BtnCarRight");
			StartRace (game);
			string look = game.Run ("frames 5", "look");
			// Car 4 begins 2.00 miles ahead.
			Assert.Contains ("RacerText10: Head Start 2.00 miles", look);
			game.Run ("wait 1");
			// Without a head start a car covers about 0.12 miles in the first second.
			Assert.True (GameController.gameInstance.currentMiles > 0.3f);
		}
	}

	[Fact]
	public void TutorialStopsAtPromptsAndSwitchesItselfOff () {
		using (TestGame game = new TestGame ()) {
			// Without StartRace the tutorial stays on. A fixed seed keeps the prompts at the same
			// places.
			Common.rand = new Random (1);
			string look = game.Run ("frames 30", "tap 400 90", "wait 4", "look");
			GameController race = GameController.gameInstance;
			Assert.Contains ("RacerText5: Press Gas pedal", look);
			float at = race.position;
			// At the gas prompt the horn does nothing, and the car does not move until the gas is
			// pressed.
			game.Run ("tap 100 200", "wait 1");
			Assert.Equal (at, race.position);

			look = game.Run ("tap 100 60", "wait 3", "look");
			Assert.True (race.position > at);
			Assert.Contains ("RacerText5: Press Horn", look);
			at = race.position;
			// At the horn prompt the gas is ignored in the same way.
			game.Run ("tap 100 60", "wait 1");
			Assert.Equal (at, race.position);

			look = game.Run ("tap 100 200", "wait 3", "look");
			Assert.Contains ("RacerText5: Collect Fuel Coins", look);
			look = game.Run ("tap 100 60", "wait 1", "look");
			Assert.Contains ("RacerText5: Win stars", look);
			game.Run ("tap 100 60", "wait 2");
			// Working through the last prompt switches the tutorial off, and that is saved.
			Assert.False (Game.tutorialOn);

			game.Restart ();
			game.Run ("frames 2");
			Assert.False (Game.tutorialOn);
		}
	}

	[Fact]
	public void EscapePausesAndResumesTheRace () {
		using (TestGame game = new TestGame ()) {
			StartRace (game);
			string look = game.Run ("wait 1", "key Escape", "look");
			GameController race = GameController.gameInstance;
			Assert.Contains ("  PauseScreen\n", Panels (look));
			Assert.Equal (GameScreens.Pause, Game.currentScreen);
			float at = race.position;
			// While paused, gas and tilt have no effect: the position stays put and the car does
			// not steer.
			game.Run ("down 100 60", "tilt 1", "wait 1");
			Assert.Equal (at, race.position);
			Assert.Equal (0, race.playerX);

			look = game.Run ("up", "tilt 0", "key Escape", "wait 1", "look");
			Assert.DoesNotContain ("PauseScreen", Panels (look));
			Assert.Equal (GameScreens.Play, Game.currentScreen);
			Assert.True (race.position > at);
		}
	}

	// Rules

	[Fact]
	public void UtilWrapsAndProjectsWithScreenYDown () {
		Util util = new Util ();
		// increase wraps into 0..max: 350 + 100 = 450 gives 50, 50 - 100 = -50 gives 350, and 400
		// + 800 = 1200 gives 0.
		Assert.Equal (50f, util.increase (350, 100, 400));
		Assert.Equal (350f, util.increase (50, -100, 400));
		Assert.Equal (0f, util.increase (400, 800, 400));

		// Camera 1000 above the road: a road point 1000 ahead lies at the bottom of a 480x320 view,
		// one 2000 ahead higher up; p1 and p2 are projected apart.
		SegmentType s = new SegmentType ();
		s.p1.world.x = 100;
		s.p1.world.z = 1000;
		s.p2.world.z = 2000;
		util.projectP1 (ref s, 0, 1000, 0, 1, 480, 320, 2000);
		util.projectP2 (ref s, 0, 1000, 0, 1, 480, 320, 2000);
		// The values fit scale = 1 / 1000. Then x = 240 + 0.001 × 100 × 240 = 264, y = 160 + 0.001
		// × 1000 × 160 = 320, and w = 0.001 × 2000 × 240 = 480. For p2 the scale is 0.0005, which
		// gives y 240 and x 240.
		Assert.Equal (0.001f, s.p1.screen.scale, 6);
		Assert.Equal (264f, s.p1.screen.x);
		Assert.Equal (320f, s.p1.screen.y);
		Assert.Equal (480f, s.p1.screen.w);
		Assert.Equal (240f, s.p2.screen.y);
		Assert.Equal (240f, s.p2.screen.x);
	}

	[Theory]
	[InlineData (0f, 1f, 0.9f, 1f, 1f, true)]
	[InlineData (0f, 1f, 1.1f, 1f, 1f, false)]
	[InlineData (0f, 1f, -1.1f, 1f, 1f, false)]
	[InlineData (0f, 1f, 0.7f, 1f, 0.6f, false)]
	[InlineData (0f, 2f, 0.7f, 1f, 0.6f, true)]
	public void OverlapCollidesWithinTheShrunkWidths (float x1, float w1, float x2, float w2, float percent, bool hit) {
		// The cases fit half widths scaled by percent. With widths 1 and 1 at 0.6 they reach 0.3 +
		// 0.3 = 0.6 < 0.7, a miss. Widening w1 to 2 gives 0.6 + 0.3 = 0.9 > 0.7, a hit.
		Assert.Equal (hit, new Util ().overlap (x1, w1, x2, w2, percent));
	}

	[Fact]
	public void CoinsFillFuelUpToTheCapAndFuelOutEndsTheRace () {
		using (TestGame game = new TestGame ()) {
			StartRace (game);
			game.Run ("down 100 60", "wait 2");
			GameController race = GameController.gameInstance;
			int segment = race.findSegment (race.position + race.playerZ).index;
			Assert.True (race.coinsCollected > 0);
			// The fuel left must be above the amount this expression gives from the segment
			// reached, so the coins collected count toward it.
			Assert.True (race.coinsLeft > Common.carProperties [0, 2] - segment / Common.carProperties [0, 1]);

			// A hundred extra coins would overfill the tank, but the fuel stops at the car's cap.
			race.coinsCollected += 100;
			game.Run ("frames 1");
			Assert.Equal ((int)Common.carProperties [0, 3], race.coinsLeft);
			// A collected coin's scale follows its count: (1 - 5 / 10) * 2 at 5.
			GameController.RenderInst.drawImageCoin (6, 0, 0, 64, 64, 100, 100, 10, 10, 0, 5);
			// The coin sets the GL modelview through a private static field of the UnityEngine.GL
			// class, and its [0, 0] entry is the scale.
			Assert.Equal (1f, ((UnityEngine.Matrix4x4)typeof (UnityEngine.GL).GetField ("s_Modelview", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).GetValue (null)) [0, 0], 4);

			// A large negative coin count empties the fuel. The speed falls to at most half of
			// maxSpeed, and the race ends with Fuel Empty.
			race.coinsCollected = -1000;
			game.Run ("frames 2");
			Assert.True (race.speed <= race.maxSpeed / 2);
			string look = game.Run ("wait 5", "look");
			Assert.Contains ("RacerText9: Fuel Empty", look);
			Assert.Equal (GameState.GameOver, Game.gameState);
		}
	}

	// Cars 0..9 open at the stars the table needs (collected and bought count), 10 and 11 when
	// bought, maps at their stars.
	[Theory]
	[InlineData (1, 0, 2, 0, false, false, false)]
	[InlineData (1, 0, 1, 2, false, false, true)]
	[InlineData (10, 0, 0, 0, false, true, false)]
	[InlineData (10, 0, 0, 0, true, false, true)]
	[InlineData (11, 0, 0, 0, true, false, false)]
	[InlineData (11, 0, 0, 0, false, true, true)]
	[InlineData (0, 1, 11, 0, false, false, false)]
	[InlineData (0, 1, 12, 0, false, false, true)]
	public void LockedCarsAndMapsCannotStart (int car, int map, int bought, int collected, bool car1, bool car2, bool starts) {
		using (TestGame game = new TestGame ()) {
			game.Run ("frames 30");
			Game.currentCar = car;
			Game.currentMap = map;
			Game.starsBought = bought;
			Common.starsCollected [2] = collected;
			Game.car1 = car1;
			Game.car2 = car2;
			game.Run ("tap 400 90");
			// Car 1 needs 3 stars: 2 bought and 0 collected fail, while 1 bought and 2 collected
			// succeed. Map 1 needs 12 bought stars.
			Assert.Equal (starts, !Game.isHomeScreenVisible);
		}
	}

	[Fact]
	public void RecordsKeepTheMaximumAcrossRestart () {
		using (TestGame game = new TestGame ()) {
			game.Run ("frames 30");
			Game.currentMap = 1;
			Game.currentStars = 4;
			Game.currentScore = 2.5f;
			// The race end is called twice. The second, lower result leaves the saved stars of map
			// 1 and the best unchanged.
			RenderingEngine.rdrEngine.showGameOver ();
			Game.currentStars = 2;
			Game.currentScore = 1f;
			RenderingEngine.rdrEngine.showGameOver ();
			Assert.Equal (4, Common.starsCollected [1]);
			Assert.Equal (2.5f, Game.bestScore);

			game.Restart ();
			string look = game.Run ("frames 30", "look");
			// Only map 1's entry has stars, and the home screen totals them.
			Assert.Equal (new[] { 0, 4, 0 }, Common.starsCollected);
			Assert.Equal (2.5f, Game.bestScore);
			Assert.Equal (0, Game.gamesPlayed);		// the lane run's count
			Assert.Contains ("RacerText13: Best: 2.50", look);
			Assert.Contains ("RacerText14: 4", look);
		}
	}
}
