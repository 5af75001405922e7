/*
 * Checks the game's self-running scene scripts by launching a fresh TestGame for each test,
 * driving it with typed host commands such as frames, wait and click, and reading fields and
 * transforms of objects found by name. Some tests start a run through the menu's play button in
 * the launched scene. Others add their own objects inside EngineLoop.Build. Every TestGame
 * restores the shared statics and resets the frame loop, so tests must run one at a time and
 * dispose their game before the next begins.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The self-driven scripts of MoreInfoMe.cs and their neighbours, where the host's scene places them
// (or, for those made for another scene, in a small scene the test builds).
public class ScriptsTests {
	/// <summary>
	/// Expects the backdrop's texture offset y to equal the player's x, taken one fixed step ahead
	/// at speed plus dash speed, divided by 30, and to freeze once the run ends.
	/// </summary>
	[Fact]
	public void BackdropScrollsWithThePlayerWhileTheRunGoesOn () {
		using (TestGame game = new TestGame ()) {
			game.Run ("frames 30", "click MenuScreenScript BtnPlayGame", "wait 1");
			// GameStatus 1 marks a run in progress; the gap tests below expect 0 once a gap ends
			// it.
			Assert.Equal (1, PlayerMoveX.GameStatus);
			PlayerMoveX p = PlayerMoveX.instance;
			Material own = TestGame.Find<backgroundParalexEffect> ("BackgroundQuad").rend.material;
			Assert.Equal ((p.transform.position.x + (p.speed + p.dashOnSpeed) * Time.fixedDeltaTime) / 30, own.mainTextureOffset.y, 4);
			// After a second of running the offset must be clearly above zero, so a zero offset
			// cannot match by chance.
			Assert.True (own.mainTextureOffset.y > 0.1f);
			// One frame after endGame lets the end take effect before the stopped offset is
			// recorded.
			game.Run ("click Player endGame", "frames 1");
			float stopped = own.mainTextureOffset.y;
			p.transform.position += new Vector3 (3, 0, 0);		// no run: the offset no longer follows
			game.Run ("frames 10");
			// Exact equality: ten frames and a 3-unit jump of the player must leave the offset
			// untouched.
			Assert.Equal (stopped, own.mainTextureOffset.y);
			// The look output carries an exception count, so any script throwing during these
			// frames fails the test.
			Assert.Contains ("exceptions: 0", game.Run ("look"));
		}
	}

	/// <summary>
	/// With transtionSteps at 10, each frame is expected to add 0.1 to the blend weight, starting
	/// from 0.
	/// </summary>
	[Fact]
	public void BackgroundFadesOverTransitionStepsFrames () {
		using (TestGame game = new TestGame ()) {
			game.Run ("frames 30", "click MenuScreenScript BtnPlayGame", "frames 1");
			backgroundColorChange bg = TestGame.Find<backgroundColorChange> ("Background");
			Color from = bg.bgColors [0];
			Assert.True (from == bg.barMtl.color);
			bg.transtionSteps = 10;
			bg.startTransition ();
			// startTransition chooses the target index, so the target colour is read only after
			// the call.
			Color to = bg.bgColors [bg.currentColorChange];
			Assert.NotEqual (from, to);
			game.Run ("frames 5");		// weights 0, 0.1 .. 0.4
			Assert.True (Color.Lerp (from, to, 0.4f) == bg.barMtl.color, bg.barMtl.color.ToString ());
			game.Run ("frames 5");		// the last step (0.9) ends the fade
			Assert.True (Color.Lerp (from, to, 0.9f) == bg.barMtl.color, bg.barMtl.color.ToString ());
			// lastColorChange catching up with currentColorChange marks the fade as finished.
			Assert.Equal (bg.currentColorChange, bg.lastColorChange);
			game.Run ("frames 1");
			// One frame after the 0.9 step, the colour lands exactly on the target instead of
			// staying at the blend.
			Assert.True (to == bg.barMtl.color);
		}
	}

	/// <summary>
	/// The sky's mesh is a single triangle, and a mesh component added later must sort one order
	/// above it.
	/// </summary>
	[Fact]
	public void SkyIsDrawnEveryFrameAndEachNewMeshSortsAbove () {
		using (TestGame game = new TestGame ()) {
			Assert.Contains (", 1 meshes", game.Run ("frames 3", "look"));
			MeshRenderer first = TestGame.Find<MeshRenderer> ("Sky");
			Assert.Equal (3, first.GetComponent<MeshFilter> ().mesh.vertices.Length);
			// A second mesh object, built outside the host's scene, to count and to compare
			// sorting orders.
			EngineLoop.Build (() => new GameObject ("Sky2").AddComponent<velrinorMeshRendering> ());
			Assert.Contains (", 2 meshes", game.Run ("frames 2", "look"));
			Assert.Equal (first.sortingOrder + 1, TestGame.Find<MeshRenderer> ("Sky2").sortingOrder);
		}
	}

	[Fact]
	public void CameraStartsInTheRacersView () {
		using (TestGame game = new TestGame ()) {
			game.Run ("frames 1");
			// Exact matrix equality: the main camera must show a 480 by 320 orthographic box
			// centred on the origin, with depth from -10 to 10.
			Assert.True (Camera.main.projectionMatrix == Matrix4x4.Ortho (-240, 240, -160, 160, -10, 10));
		}
	}

	[Fact]
	public void FendavanCameraFollowsItsTargetAtItsOffset () {
		using (TestGame game = new TestGame ()) {
			PlayerRun run = null;
			PlayerRunGame1 run1 = null;
			cameraFollowFendavan cam = null;
			colliderReverseVelocity collider = null;
			// A scene of its own: a runner of each kind, the follow camera linked to both, and a
			// lone colliderReverseVelocity.
			EngineLoop.Build (() => {
				run = new GameObject ("Runner").AddComponent<PlayerRun> ();
				run.transform.position = new Vector3 (1, 2, 3);
				run.positiveZ = true;
				run1 = new GameObject ("Runner1").AddComponent<PlayerRunGame1> ();
				run1.transform.position = new Vector3 (10, 0, 0);
				cam = new GameObject ("FollowCamera").AddComponent<cameraFollowFendavan> ();
				cam.target = run;
				cam.targetGame1 = run1;
				cam.offset = new Vector3 (0, 1, -4);
				cam.timeLeft = new GameObject ("TimeLeft").AddComponent<Text> ();
				collider = new GameObject ("Collider").AddComponent<colliderReverseVelocity> ();
			});
			// Trace: target (1,2,3) plus offset (0,1,-4) gives y 3, and with positiveZ the z
			// offset turns to +4, so z is 3 + 4 = 7.
			game.Run ("frames 1");
			Assert.Equal (new Vector3 (1, 3, 7), cam.transform.position);	// z offset turned for positiveZ
			Assert.Equal ("-4", cam.timeLeft.text);
			run.positiveZ = false;
			game.Run ("frames 1");
			// Without positiveZ the offset is applied as given: 3 - 4 = -1.
			Assert.Equal (new Vector3 (1, 3, -1), cam.transform.position);
			cam.target = null;
			game.Run ("frames 1");
			// With no target the camera follows targetGame1 instead: (10,0,0) + (0,1,-4).
			Assert.Equal (new Vector3 (10, 1, -4), cam.transform.position);
			// colliderReverseVelocity only holds its flag.
			Assert.True (collider.positiveZ);
			Assert.Equal (Vector3.zero, collider.transform.position);
			Assert.Equal (0, EngineLoop.ExceptionCount);
		}
	}

	[Fact]
	public void ObstacleArtStepsAcrossItsLaneWithPauses () {
		using (TestGame game = new TestGame ()) {
			game.Run ("frames 2");
			// Places the Obstacle prefab on the first lane, keeping its local offsets because
			// worldPositionStays is false.
			GameObject block = Object.Instantiate (Resources.Load ("Obstacle") as GameObject);
			block.transform.SetParent (PathsManager.instance.paths [0].transform, false);
			game.Run ("frames 1");
			movingObject m = block.GetComponent<ObstacleScript> ().sprite1.GetComponent<movingObject> ();
			// maxWaitTime is static and shared by every movingObject; TestGame's restart restores
			// it for the next test.
			movingObject.maxWaitTime = 2;
			m.speed = 100;		// reaches each stop within a frame
			m.movePositive = true;
			// No wait, starting from the lane's centre, so the first frame moves straight to a
			// stop.
			m.waitTime = 0;
			m.transform.localPosition = Vector3.zero;
			List<float> xs = new List<float> ();
			for (int i = 0; i < 13; i++) {
				game.Run ("frames 1");
				xs.Add (m.transform.localPosition.x);
			}
			// Stops at 0.5, 0, -0.5 and 0, then 0.5 again, each held three frames: half a unit
			// either side of centre, with a pause at each.
			Assert.Equal (new float[] { 0.5f, 0.5f, 0.5f, 0, 0, 0, -0.5f, -0.5f, -0.5f, 0, 0, 0, 0.5f }, xs);
		}
	}

	[Fact]
	public void BubbleSwaysAlongXInACosinePattern () {
		using (TestGame game = new TestGame ()) {
			Transform bubble = EngineLoop.FindAny ("Bubble").transform;
			float x = bubble.position.x;
			game.Run ("frames 1");
			// One frame moves x by 25 * cos(Time.time) * deltaTime, matched to four decimal
			// places.
			Assert.Equal (x + 25 * Mathf.Cos (Time.time) * Time.deltaTime, bubble.position.x, 4);
			float start = bubble.position.x;
			game.Run ("wait 1.5");		// cos > 0: forward
			float far = bubble.position.x;
			// Over 1.5 s the bubble must have gained more than 20 units.
			Assert.True (far > start + 20, far + " after " + start);
			game.Run ("wait 3");			// cos < 0: back
			// Three more seconds, mostly with cos below zero, must carry it back more than 40
			// units from the far point.
			Assert.True (bubble.position.x < far - 40, bubble.position.x + " after " + far);
		}
	}

	[Fact]
	public void CameraFollowsThePlayerAndBringsTheBubblesAhead () {
		using (TestGame game = new TestGame ()) {
			game.Run ("frames 30", "click MenuScreenScript BtnPlayGame", "frames 10");
			Transform cam = Camera.main.transform;
			cameraMoveX follow = cam.GetComponent<cameraMoveX> ();
			// Ten frames into the run, the camera sits at the player's position plus
			// initialPositionCameara.
			Assert.Equal (PlayerMoveX.instance.transform.position + follow.initialPositionCameara, cam.position);
			// The small bubble goes 240 behind the camera and the big one 90 behind; a frame later
			// the small one must sit 30 ahead while the big one stays near 90 behind.
			follow.bubble.transform.position = new Vector3 (cam.position.x - 240, 3, 5);
			follow.bigBubble.transform.position = new Vector3 (cam.position.x - 90, -2, 8);
			float before = cam.position.x;
			game.Run ("frames 1");
			Assert.Equal (before + 30, follow.bubble.transform.position.x);
			Assert.InRange (follow.bigBubble.transform.position.x, before - 91, before - 89);	// not 100 behind: swayed only
			Assert.Equal (PlayerMoveX.instance.transform.position + follow.initialPositionCameara, cam.position);
		}
	}

	[Fact]
	public void SetMovementTurnsAndPlacesTheCameraByDirection () {
		using (TestGame game = new TestGame ()) {
			game.Run ("frames 2");
			cameraMoveX follow = Camera.main.GetComponent<cameraMoveX> ();
			// A distinctive value, so the position check proves it came from this field.
			follow.initialPositionCamearaDown = new Vector3 (1, 1, 1);
			game.Run ("click Player setMovement 1");
			// Three decimals allow for float rounding in eulerAngles.
			Assert.Equal (90, follow.transform.eulerAngles.y, 3);
			Assert.Equal (follow.initialPositionCamearaDown, follow.transform.position);
		}
	}

	[Fact]
	public void GapRemovesItselfWhenDetachedOrFarAlongZ () {
		using (TestGame game = new TestGame ()) {
			game.Run ("frames 30", "click MenuScreenScript BtnPlayGame", "frames 1");
			// A lane the player is not parented to, so no gap here should end the run.
			Transform lane = PathsManager.instance.paths [3].transform;
			GapsScripts loose = null, far = null, near = null;
			EngineLoop.Build (() => {
				loose = Gap (null, new Vector3 (50, 0, 0));
				far = Gap (lane, new Vector3 (lane.position.x, 0.75f, 25));
				near = Gap (lane, new Vector3 (lane.position.x, 0.75f, 5));
			});
			game.Run ("frames 1");
			// A destroyed Unity object converts to false, so these asserts show which gaps removed
			// themselves within one frame.
			Assert.False (loose);
			Assert.False (far);
			Assert.True (near);
			Assert.Equal (1, PlayerMoveX.GameStatus);
		}
	}

	// The player on a lane (as RestartGame puts it): a gap there within 1 unit of z ends the run,
	// unless the gap is on another lane, farther, or the player dashes past it.
	[Theory]
	[InlineData (true, 0.5f, false, true)]
	[InlineData (false, 0.5f, false, false)]
	[InlineData (true, 1.5f, false, false)]
	[InlineData (true, 0.5f, true, false)]
	public void GapOnThePlayersLaneEndsTheRun (bool sameLane, float dz, bool dashing, bool ends) {
		using (TestGame game = new TestGame ()) {
			game.Run ("frames 30", "click MenuScreenScript BtnPlayGame", "frames 1");
			PlayerMoveX player = PlayerMoveX.instance;
			// The player is moved onto lane 1, and the gap goes on lane 1 or lane 2.
			player.transform.SetParent (PathsManager.instance.paths [1].transform);
			if (dashing) {
				player.dashOn = true;
				// Dash on, with its stop 25 units beyond the player's current x.
				player.dashStopCounter = player.transform.position.x + 25;
			}
			Transform lane = PathsManager.instance.paths [sameLane ? 1 : 2].transform;
			// The gap sits dz along z from the player: 0.5 is within the 1-unit reach, 1.5 is
			// beyond it.
			Vector3 at = player.transform.position + new Vector3 (0, 0, dz);
			EngineLoop.Build (() => Gap (lane, at));
			game.Run ("frames 1");
			// 0 marks an ended run, and the game-over screen must be active exactly when it ends.
			Assert.Equal (ends ? 0 : 1, PlayerMoveX.GameStatus);
			Assert.Equal (ends, TestGame.Active ("GameoverScreen"));
		}
	}

	/// <summary>
	/// Builds a bare gap at a world position, then parents it to the lane, or to no parent when
	/// lane is null, keeping that world position.
	/// </summary>
	static GapsScripts Gap (Transform lane, Vector3 position) {
		GapsScripts gap = new GameObject ("TestGap").AddComponent<GapsScripts> ();
		gap.transform.position = position;
		gap.transform.SetParent (lane, true);
		return gap;
	}

	[Fact]
	public void MissionStarRowShowsTheFirstNStars () {
		using (TestGame game = new TestGame ()) {
			// DisableStars hides the whole row; EnableStars 2 must show it again with only the
			// first two filled stars on.
			game.Run ("frames 2", "click MissionStars1 DisableStars");
			Assert.False (EngineLoop.FindAny ("MissionStars1").activeSelf);
			game.Run ("click MissionStars1 EnableStars 2");
			GameObject[] stars = TestGame.Find<LevelUIStarController> ("MissionStars1").filledStars;
			Assert.True (stars [0].activeSelf && stars [1].activeSelf);
			Assert.False (stars [2].activeSelf);
			Assert.True (EngineLoop.FindAny ("MissionStars1").activeSelf);
		}
	}

	[Fact]
	public void InterstitialHolderSurvivesASceneReloadAsOneInstance () {
		using (TestGame game = new TestGame ()) {
			game.Run ("frames 2");
			facebookIntertesads kept = facebookIntertesads.instance;
			Assert.True (kept);
			// Back to the main menu from the leaderboard rebuilds the scene; the earlier holder
			// must still be alive and still be the registered instance.
			game.Run ("click LeaderboardScreen ButtonMainMenu", "frames 2");
			Assert.True (kept);
			Assert.Same (kept, facebookIntertesads.instance);
			// Exactly one interstitial holder and one banner holder remain, so the reload added no
			// duplicates.
			Assert.Single (Object.FindObjectsOfType<facebookIntertesads> ());
			Assert.Single (Object.FindObjectsOfType<facebookBannerads> ());
			Assert.True (TestGame.Active ("MenuScreenScript"));		// the scene was built again
		}
	}
}
