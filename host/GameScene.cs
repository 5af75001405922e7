/*
 * Builds the "Gameplay" scene and the prefabs from code, with every object, screen and inspector
 * field the scripts read. Register has to run first: it sets the shared sprite that the sprite
 * builders and Art use, hands Build over as the scene's builder and runs Prefabs through
 * EngineLoop.Build. Build creates objects in the order their Awake and Start must run. It stores
 * each screen in ScreenHandler or RenderingEngine fields and parents everything through the small
 * builders at the bottom. Every button sends its own object name as a message to a chosen target,
 * so an object's name is also the handler it calls.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The scene "Gameplay" and the prefabs, built in code as the Unity editor would have saved them:
/// every object and inspector field the scripts read, both games in one scene.
/// </summary>
public static class GameScene {
	/// <summary>
	/// Shared 4x4 sprite set by Register. SpriteObj, Pickup and the player's animation object draw
	/// it, and Art reuses its texture, so Build or Prefabs before Register would leave sprites null
	/// and make Art throw on blank.texture.
	/// </summary>
	static Sprite blank;

	/// <summary>Registers the scene and the prefabs with the stand-in (after EngineLoop.Reset too).</summary>
	public static void Register () {
		// An unset or empty variable keeps VelrinorBoard's default base address; a set one
		// replaces it.
		string url = Environment.GetEnvironmentVariable ("VELRINOR_BOARD_URL");
		if (!string.IsNullOrEmpty (url))
			VelrinorBoard.baseUrl = url.TrimEnd ('/');
		// The rectangle covers the whole 4x4 texture and the pivot is its centre.
		blank = Sprite.Create (new Texture2D (4, 4), new Rect (0, 0, 4, 4), new Vector2 (0.5f, 0.5f));
		blank.name = "blank";
		SceneManager.RegisterScene ("Gameplay", Build);
		EngineLoop.Build (Prefabs);
	}

	// ---------- prefabs (assets: they never awaken) ----------

	static void Prefabs () {
		// sprite1 is the only sprite child that starts active, so it is the one that gets the
		// sway.
		GameObject obstacle = Obstacle ("Obstacle", false);
		// Only the plain "Obstacle" prefab gets this; "Gap" and "MovingObstacle" keep still art.
		obstacle.GetComponent<ObstacleScript> ().sprite1.AddComponent<movingObject> ();	// the block's art sways across its lane
		Prefab ("Obstacle", obstacle);
		Prefab ("Gap", Obstacle ("Gap", false));
		Prefab ("MovingObstacle", Obstacle ("MovingObstacle", true));
		// AddComponent returns the FruitsBonus, so .gameObject goes back to the object to register
		// it.
		Prefab ("StarPrefab", Pickup ("StarPrefab").AddComponent<FruitsBonus> ().gameObject);
		Prefab ("Dash", Power ("Dash", 3));
		Prefab ("Shield", Power ("Shield", 2));
	}

	static void Prefab (string name, GameObject go) {
		Resources.Register (name, go);
	}

	static GameObject Power (string name, int type) {
		// The type number is written into PowerType.powerType exactly as given: 3 for "Dash", 2
		// for "Shield".
		PowerType p = Pickup (name).AddComponent<PowerType> ();
		p.powerType = type;
		return p.gameObject;
	}

	static GameObject Obstacle (string name, bool moving) {
		// Root object with ObstacleScript and three sprite children, of which only sprite1 starts
		// active; moving only sets isMovingObstacle.
		ObstacleScript o = new GameObject (name).AddComponent<ObstacleScript> ();
		o.isMovingObstacle = moving;
		o.sprite1 = SpriteObj ("sprite1", o.transform, true).gameObject;
		o.sprite2 = SpriteObj ("sprite2", o.transform, false).gameObject;
		o.sprite3 = SpriteObj ("sprite3", o.transform, false).gameObject;
		return o.gameObject;
	}

	static GameObject Pickup (string name) {
		// A root object, active, with the shared sprite and no other component.
		GameObject go = new GameObject (name);
		go.AddComponent<SpriteRenderer> ().sprite = blank;
		return go;
	}

	// ---------- the scene ----------

	static void Build () {
		// Awake and Start run in this order. The player resets its state before GameManager.Start
		// may restart the run; GameManager starts the gameplay music before ScreenHandler.Start
		// picks the menu music; ScreenHandler.Awake loads the settings before AudioManager.Awake.
		PlayerMoveX player = new GameObject ("Player").AddComponent<PlayerMoveX> ();
		// Created between Player and ScreenHandler so that its Awake and Start fall between
		// theirs.
		new GameObject ("GameManager").AddComponent<GameManager> ();
		ScreenHandler sh = new GameObject ("ScreenHandler").AddComponent<ScreenHandler> ();

		// One camera: cameraMoveX follows the lane runner; RenderingEngine draws the racer from it
		// (on the home screen its Start puts the camera back to the racer's view, after cameraMoveX's).
		GameObject cam = new GameObject ("Main Camera");
		// Tagged so that a lookup of the main camera by tag finds this object.
		cam.tag = "MainCamera";
		Camera camera = cam.AddComponent<Camera> ();
		camera.orthographic = true;
		// An orthographic size is half the visible height, so 160 gives 320 units top to bottom.
		camera.orthographicSize = 160;
		cameraMoveX follow = cam.AddComponent<cameraMoveX> ();
		// The z of -10 keeps the camera behind the z = 0 plane where the player and the lanes sit.
		follow.initialPositionCameara = new Vector3 (2, 0, -10);
		RenderingEngine re = cam.AddComponent<RenderingEngine> ();
		cam.AddComponent<cameraScaleFinal> ();		// the racer's 480x320 view at launch

		// HostRunner.Look lists only the direct children of "Canvas" as open panels, so racer
		// labels under "RacerCanvas" never count as panels.
		Transform canvas = UIRoot ("Canvas");
		Transform racerCanvas = UIRoot ("RacerCanvas");
		// Fifteen empty labels, RacerText0 to RacerText14. Because they sit in textCanvas, Look
		// reports them apart as racer texts.
		re.textCanvas = new Text[15];
		for (int i = 0; i < re.textCanvas.Length; i++)
			re.textCanvas [i] = Label ("RacerText" + i, racerCanvas, string.Empty);
		// Twenty-one materials, pass0 to pass20, all with the same sprite shader and told apart
		// only by name.
		re.texture = new Material[21];
		for (int i = 0; i < re.texture.Length; i++)
			re.texture [i] = Mat ("pass" + i);

		// Screens, named after their classes; the menu and the loading screen are up at launch.
		MenuScreenScript menu = Panel<MenuScreenScript> (canvas, true);
		Label ("Title", menu.transform, "Main Menu");
		// Each call makes a child named after the method; clicking it sends that method name to
		// the menu object.
		Btn (menu, "BtnPlayGame", "Play");
		Btn (menu, "BtnLeaderboardScreen", "Leaderboard");
		Btn (menu, "BtnStoreScreen", "Store");
		Btn (menu, "BtnSettingScreen", "Settings");
		Btn (menu, "BtnStatsScreen", "Stats");
		Btn (menu, "BtnAchievementScreen", "Achievements");
		Btn (menu, "BtnCharacterSelectScreen", "Characters");
		Btn (menu, "BtnStageSelectScreen", "Levels");
		Btn (menu, "BtnSocialShare", "Share");
		// The object is named "achievementScreen" because that is the method the menu receives,
		// while it shows "Play Games".
		Btn (menu, "achievementScreen", "Play Games");
		Btn (menu, "BtnResetSettings", "Reset");
		sh.mainMenuScreen = menu;

		// A plain active object with no script and no RectTransform, unlike the panels.
		sh.loadingScreen = Obj ("LoadingScreen", canvas, true);
		Label ("LoadingText", sh.loadingScreen.transform, "Loading...");

		HudScreen hud = Panel<HudScreen> (canvas, false);
		sh.gameplayScreen = hud.gameObject;
		// The score and stars labels start at "0"; the resume countdown label starts empty and
		// hidden.
		hud.scoreLabel = Label ("ScoreLabel", hud.transform, "0");
		hud.gameStarsLabel = Label ("StarsLabel", hud.transform, "0");
		hud.resumeTimeLabel = Label ("ResumeTimeLabel", hud.transform, string.Empty);
		hud.resumeTimeLabel.gameObject.SetActive (false);
		// Three colours, indexed by HudScreen in its own code.
		hud.counterColors = new Color[] { Color.green, Color.yellow, Color.red };
		// The TextMesh lives on its own child, apart from the UI Text labels, and also starts at
		// "0".
		hud.scoreTextMesh = Obj ("ScoreTextMesh", hud.transform, true).AddComponent<TextMesh> ();
		hud.scoreTextMesh.text = "0";
		// The "New Best!" label is kept only as a GameObject and starts hidden.
		hud.bestScoreEffect = Label ("BestScoreEffect", hud.transform, "New Best!").gameObject;
		hud.bestScoreEffect.SetActive (false);
		Btn (hud, "BtnPause", "Pause");

		sh.pauseScreen = Panel<PauseScreen> (canvas, false);
		Label ("Title", sh.pauseScreen.transform, "Paused");
		Btn (sh.pauseScreen, "BtnResume", "Resume");

		sh.gameOverScreen = Panel<GameoverScreen> (canvas, false);
		Label ("Title", sh.gameOverScreen.transform, "Game Over");
		// The message label hangs on the game-over panel, but ScreenHandler holds it.
		sh.userMessageLabel = Label ("UserMessageLabel", sh.gameOverScreen.transform, string.Empty);
		// Game over leads on through the leaderboard panel (its Restart and Menu buttons).
		Btn (sh, "EnableLeaderboardScreen", "Leaderboard", sh.gameOverScreen.transform);

		// The game-over panel is passed in so the leaderboard's scoreScreen points back to it.
		sh.leaderboardScreen = Leaderboard (canvas, sh.gameOverScreen);
		// The same leaderboard panel doubles as the racer's rank tab.
		re.rankTab = sh.leaderboardScreen.gameObject;

		SettingsScreen settings = Panel<SettingsScreen> (canvas, false);
		Label ("Title", settings.transform, "Settings");
		// Each knob is an active Image whose RectTransform is what the settings script receives.
		settings.musicBtn = Knob ("MusicKnob", settings.transform);
		settings.AccBtn = Knob ("AccKnob", settings.transform);
		settings.invertControlBtn = Knob ("InvertKnob", settings.transform);
		settings.qualityBtn = Knob ("QualityKnob", settings.transform);
		settings.googlePlusButtonPosition = Obj ("GooglePlusPosition", settings.transform, true).AddComponent<Image> ();
		// The frame tweens from 320 units below into place over 0.5 s, after a 0.1 s delay, on a
		// 0-to-1 ease-in-out curve.
		settings.frame = Obj ("Frame", settings.transform, true).AddComponent<UITweenPosition> ();
		settings.frame.gameObject.AddComponent<Image> ();
		settings.frame.fromPosition = new Vector3 (0, -320, 0);
		settings.frame.duration = 0.5f;
		settings.frame.startDelay = 0.1f;
		settings.frame.curve = AnimationCurve.EaseInOut (0, 0, 1, 1);
		// Both events are created so neither is null. Only the reverse one has a listener: when
		// the tween finishes backwards, the settings panel's back handler runs.
		settings.frame.onFinished = new UnityEvent ();
		settings.frame.onReverseFinish = new UnityEvent ();
		settings.frame.onReverseFinish.AddListener (settings.OnBackButtonPressed);
		Btn (settings, "ToggleMusicButton", "Music");
		Btn (settings, "ToggleAccelerometerButton", "Tilt");
		Btn (settings, "ToggleInvertSettingButton", "Invert");
		Btn (settings, "ToggleQualitySettingButton", "Quality");
		Btn (settings, "BtnFacebook", "Facebook");
		Btn (settings, "BtnTwitter", "Twitter");
		Btn (settings, "BtnMoreGames", "More Games");
		Btn (settings, "BtnRateGame", "Rate");
		Btn (settings, "BtnShareGame", "Share");
		Btn (settings, "BtnDisableSettingsScreen", "Back");
		sh.settingsScreen = settings;

		StoreScreenScript store = Panel<StoreScreenScript> (canvas, false);
		Label ("Title", store.transform, "Store");
		store.starsBoughtText = Label ("StarsBought", store.transform, string.Empty);
		// The buttons are named by position: index 3 becomes "BtnBuy4", labelled "Remove Ads", and
		// the last is "BtnBuy6".
		string[] products = { "3 Stars", "8 Stars", "15 Stars", "Remove Ads", "Car 10", "Car 11" };
		for (int i = 0; i < products.Length; i++)
			Btn (store, "BtnBuy" + (i + 1), products [i]);
		Btn (store, "BtnRestore", "Restore");
		// Store, characters, achievements, stats, levels and the leaderboard each get a child with
		// this same name, each sending to its own panel.
		Btn (store, "OnBackButtonPressed", "Back");
		sh.storeScreen = store;

		sh.characterScreen = Panel<CharacterSelectScreen> (canvas, false);
		Label ("Title", sh.characterScreen.transform, "Characters");
		Btn (sh.characterScreen, "OnBackButtonPressed", "Back");
		sh.quitGameScreen = Panel<GameQuitScreen> (canvas, false);
		Label ("Title", sh.quitGameScreen.transform, "Quit the game?");
		Btn (sh.quitGameScreen, "BtnYes", "Yes");
		Btn (sh.quitGameScreen, "BtnNo", "No");
		// ScreenHandler keeps this panel as a GameObject, not as the RateGameHotfoot component.
		RateGameHotfoot review = Panel<RateGameHotfoot> (canvas, false);
		Label ("Title", review.transform, "Rate the game?");
		Btn (review, "BtnRate", "Rate");
		sh.reviewGameScreen = review.gameObject;
		sh.shareGameScreen = Panel<ShareScreen> (canvas, false);
		Label ("Title", sh.shareGameScreen.transform, "Share the game?");
		Btn (sh.shareGameScreen, "BtnShare", "Share");

		sh.achievementScreen = Panel<AchievementScreen> (canvas, false);
		sh.achievementScreen.listText = Label ("List", sh.achievementScreen.transform, string.Empty);
		Btn (sh.achievementScreen, "OnBackButtonPressed", "Back");
		// A plain object named by its own string, not by its class, so it differs from the
		// achievement panel above. It has no RectTransform, starts hidden, and builds its own list
		// when enabled.
		AchievementScreen localAch = Obj ("AchievementForWindowsAndEditor", canvas, false).AddComponent<AchievementScreen> ();
		localAch.listText = Label ("List", localAch.transform, string.Empty);
		Btn (localAch, "OnBackButtonPressed", "Back");
		sh.achievementForWindowsAndEditor = localAch.gameObject;

		StatsScreenScripts stats = Panel<StatsScreenScripts> (canvas, false);
		stats.allTimeBestText = Label ("AllTimeBest", stats.transform, string.Empty);
		stats.dayBestText = Label ("DayBest", stats.transform, string.Empty);
		stats.sessionBestText = Label ("SessionBest", stats.transform, string.Empty);
		stats.allTimeAvgText = Label ("AllTimeAvg", stats.transform, string.Empty);
		stats.dayAvgText = Label ("DayAvg", stats.transform, string.Empty);
		stats.sessionAvgText = Label ("SessionAvg", stats.transform, string.Empty);
		Btn (stats, "OnBackButtonPressed", "Back");
		sh.statsScreen = stats;

		PopupScreen popup = Panel<PopupScreen> (canvas, false);
		popup.messageLabel = Label ("Message", popup.transform, string.Empty);
		// Btn returns the label object itself, which carries both the Text and the Button. That is
		// why GetComponent<Text> below finds the button's own caption, which starts empty.
		popup.yesBtn = Btn (popup, "yesButton", string.Empty);
		popup.noBtn = Btn (popup, "noButton", string.Empty);
		popup.yesLabel = popup.yesBtn.GetComponent<Text> ();
		popup.noLabel = popup.noBtn.GetComponent<Text> ();
		sh.popupScreen = popup;

		LevelSelectionScript levels = Panel<LevelSelectionScript> (canvas, false);
		// The holder gets a RectTransform added on a plain object; the missions are laid out
		// inside it.
		levels.areaBoardHolder = Obj ("AreaBoardHolder", levels.transform, true).AddComponent<RectTransform> ();
		// Three missions 850 units apart: i = 0, 1, 2 give x = 0, 850 and 1700.
		for (int i = 0; i < 3; i++) {
			Text mission = Label ("Mission" + i, levels.areaBoardHolder, "Mission " + (i + 1));
			mission.rectTransform.anchoredPosition = new Vector2 (850 * i, 0);
			// The mission's star row: empty stars with the filled ones off until EnableStars.
			LevelUIStarController stars = Obj ("MissionStars" + i, mission.transform, true).AddComponent<LevelUIStarController> ();
			// Each star row has three filled-star images, all inactive at first.
			stars.filledStars = new GameObject[3];
			for (int j = 0; j < 3; j++)
				stars.filledStars [j] = Obj ("FilledStar" + j, stars.transform, false).AddComponent<Image> ().gameObject;
		}
		// Works because the label object returned by Btn carries the Button.
		levels.rightBtn = Btn (levels, "RightBtn", ">").GetComponent<Button> ();
		levels.leftBtn = Btn (levels, "LeftBtn", "<").GetComponent<Button> ();
		// Only the left arrow starts hidden; the right one starts visible.
		levels.leftBtn.gameObject.SetActive (false);
		levels.lockedLevelColor = Color.gray;
		levels.currentLevelColor = Color.yellow;
		levels.unlockedLevelColor = Color.white;
		Btn (levels, "BtnPlayGame", "Play");
		Btn (levels, "OnBackButtonPressed", "Back");
		sh.levelSelectionScreen = levels;

		// The racer's home tabs (HomeNativeScreen opens them) with their buttons, and the tab bar.
		re.carTab = Obj ("CarTab", canvas, false);
		// The label hangs under carTab, but the receiver stays re's object, so clicks reach the
		// camera that carries RenderingEngine.
		re.homeScreenCarTabLeftArrowButton = Btn (re, "BtnCarLeft", "<", re.carTab.transform);
		re.homeScreenCarTabRightArrowButton = Btn (re, "BtnCarRight", ">", re.carTab.transform);
		re.homeScreenCarTabBuyButton = Btn (re, "BtnBuyCar", "Buy", re.carTab.transform);
		// The car buy button starts hidden.
		re.homeScreenCarTabBuyButton.SetActive (false);
		// The map, store and setting tabs follow the same pattern: inactive tabs under Canvas
		// whose buttons all send to RenderingEngine's object.
		re.mapTab = Obj ("MapTab", canvas, false);
		re.homeScreenMapTabLeftArrowButton = Btn (re, "BtnMapLeft", "<", re.mapTab.transform);
		re.homeScreenMapTabRightArrowButton = Btn (re, "BtnMapRight", ">", re.mapTab.transform);
		re.storeTab = Obj ("StoreTab", canvas, false);
		re.homeScreenStoreBuyStar3Button = Btn (re, "BtnBuyStar3", "3 Stars", re.storeTab.transform);
		re.homeScreenStoreBuyStar8Button = Btn (re, "BtnBuyStar8", "8 Stars", re.storeTab.transform);
		re.homeScreenStoreBuyStar15Button = Btn (re, "BtnBuyStar15", "15 Stars", re.storeTab.transform);
		re.homeScreenStoreRemoveAdsButton = Btn (re, "BtnRemoveAds", "Remove Ads", re.storeTab.transform);
		re.homeScreenStoreRestoreButton = Btn (re, "BtnRestore", "Restore", re.storeTab.transform);
		re.settingTab = Obj ("SettingTab", canvas, false);
		re.homeScreenSettingSoundButtonOn = Btn (re, "BtnSoundOn", "Sound On", re.settingTab.transform);
		re.homeScreenSettingSoundButtonOff = Btn (re, "BtnSoundOff", "Sound Off", re.settingTab.transform);
		re.homeScreenSettingTutorialButtonOn = Btn (re, "BtnTutorialOn", "Tutorial On", re.settingTab.transform);
		re.homeScreenSettingTutorialButtonOFF = Btn (re, "BtnTutorialOff", "Tutorial Off", re.settingTab.transform);
		re.homeScreenSettingRateNowButton = Btn (re, "BtnRate", "Rate", re.settingTab.transform);
		re.homeScreenSettingMoreGamesButton = Btn (re, "BtnMoreGames", "More Games", re.settingTab.transform);
		re.homeScreenSettingFacebookLikeButton = Btn (re, "BtnFacebook", "Like", re.settingTab.transform);
		// The tab bar is the only racer tab active at launch.
		re.tabBar = Obj ("TabBar", canvas, true);
		// Names run BtnTab1 to BtnTab5, so "Rank" is BtnTab4.
		string[] tabs = { "Car", "Map", "Store", "Rank", "Settings" };
		for (int i = 0; i < tabs.Length; i++)
			Btn (re, "BtnTab" + (i + 1), tabs [i], re.tabBar.transform);

		// Audio runs after ScreenHandler was created, keeping AudioManager after it in the wake
		// order described above.
		Audio ();
		new GameObject ("ScoreVelrinorManager").AddComponent<ScoreVelrinorManager> ();
		new GameObject ("VelrinorBoard").AddComponent<VelrinorBoard> ();
		new GameObject ("ScoresDemo").AddComponent<ScoresDemo> ();

		// The lane runner: lanes 5 apart along x, the player on lane 1, the background bar.
		PathsManager pm = new GameObject ("PathsManager").AddComponent<PathsManager> ();
		pm.paths = new PathsMoveX[8];
		for (int i = 0; i < pm.paths.Length; i++)
			pm.paths [i] = Lane (i, pm.transform);
		// Six sprites on the shared texture, told apart only by name.
		pm.allTimeBest = Art ("allTimeBest");
		pm.sessionBest = Art ("sessionBest");
		pm.todayBest = Art ("todayBest");
		pm.sessionAvg = Art ("sessionAvg");
		pm.dayAvg = Art ("dayAvg");
		pm.allTimeAvg = Art ("allTimeAvg");

		// x = 5 is lane 1's position, since Lane puts lane i at i * 5.
		player.transform.position = new Vector3 (5, 0.75f, 0);
		player.normalAnimObject = Obj ("PenguinAnimation", player.transform, true);
		player.normalAnimObject.AddComponent<SpriteRenderer> ().sprite = blank;
		// Two clips: "jump" of length 0.5 and "idle" of length 1.
		Animation anim = player.normalAnimObject.AddComponent<Animation> ();
		anim.AddClip (new AnimationClip ("jump", 0.5f), "jump");
		anim.AddClip (new AnimationClip ("idle", 1f), "idle");
		player.normalAnimObject.AddComponent<PenguinAnimation> ();
		// The hit sprite, the death and hit particles, and the dash and shield sprites start
		// hidden; the two trails start active.
		player.hitAnimObject = SpriteObj ("HitAnim", player.transform, false).gameObject;
		player.normaltrail = Obj ("NormalTrail", player.transform, true).AddComponent<ParticleSystem> ();
		player.taptrail = Obj ("TapTrail", player.transform, true).AddComponent<ParticleSystem> ();
		player.shockDeath = Obj ("ShockDeath", player.transform, false).AddComponent<ParticleSystem> ();
		player.hitParticle = Obj ("HitParticle", player.transform, false).AddComponent<ParticleSystem> ();
		player.dashRend = SpriteObj ("DashRend", player.transform, false).gameObject;
		player.shieldRend = SpriteObj ("ShieldRend", player.transform, false).gameObject;
		// The player's camera reference is the cameraMoveX on "Main Camera".
		player.cameraour = follow;

		backgroundColorChange bg = new GameObject ("Background").AddComponent<backgroundColorChange> ();
		bg.barMtl = Mat ("bar");
		// Four background colours for backgroundColorChange, in this order.
		bg.bgColors = new Color[] { new Color (0.2f, 0.6f, 0.9f), new Color (0.9f, 0.5f, 0.2f), new Color (0.4f, 0.8f, 0.4f), new Color (0.7f, 0.3f, 0.8f) };
		new GameObject ("FruitsManager").AddComponent<FruitsManager> ();
		new GameObject ("PowerManager").AddComponent<PowerManager> ();

		// The lane run's backdrop: a quad before the camera scrolls its texture with the player,
		// two bubbles sway and cameraMoveX brings them ahead; the racer's red sky.
		backgroundParalexEffect backdrop = Obj ("BackgroundQuad", cam.transform, true).AddComponent<backgroundParalexEffect> ();
		// As a child of the camera, 10 units ahead in local z, the quad stays in view wherever the
		// camera goes.
		backdrop.transform.localPosition = new Vector3 (0, 0, 10);
		backdrop.rend = backdrop.gameObject.AddComponent<MeshRenderer> ();
		backdrop.rend.sharedMaterial = Mat ("backdrop");
		// A null parent leaves the bubble at the scene root, so it does not move with the camera.
		follow.bubble = SpriteObj ("Bubble", null, true).gameObject;
		follow.bubble.transform.position = new Vector3 (10, 3, 5);
		follow.bubble.AddComponent<shmMovement> ();
		follow.bigBubble = SpriteObj ("BigBubble", null, true).gameObject;
		follow.bigBubble.transform.position = new Vector3 (20, -2, 8);
		// Only the big bubble changes shmMovement's distance, to 2; the small one keeps the
		// default.
		follow.bigBubble.AddComponent<shmMovement> ().distance = 2;
		// The "Sky" object draws with its own material named "sky".
		new GameObject ("Sky").AddComponent<velrinorMeshRendering> ().mat = Mat ("sky");

		// The ad holders: the interstitial one is kept across scene loads.
		new GameObject ("facebookBannerads").AddComponent<facebookBannerads> ();
		new GameObject ("facebookIntertesads").AddComponent<facebookIntertesads> ();
	}

	/// <summary>
	/// Builds the leaderboard panel under the canvas, hidden. Its five stat labels and two sets of
	/// five rows start empty; the global rows and indicator are visible and the social ones hidden.
	/// An edit sub-panel sits under it rather than under Canvas, so Look never lists it as a panel.
	/// </summary>
	static LeaderboardScreen Leaderboard (Transform canvas, GameoverScreen gameOver) {
		LeaderboardScreen lb = Panel<LeaderboardScreen> (canvas, false);
		Label ("Title", lb.transform, "Leaderboard");
		lb.rankText = Label ("RankText", lb.transform, string.Empty);
		lb.levelTimeText = Label ("LevelTimeText", lb.transform, string.Empty);
		lb.cashEarnedText = Label ("CashEarnedText", lb.transform, string.Empty);
		lb.dropsMadeText = Label ("DropsMadeText", lb.transform, string.Empty);
		lb.totalStarsText = Label ("TotalStarsText", lb.transform, string.Empty);
		lb.globalEntries = Rows ("Global", Obj ("GlobalEntries", lb.transform, true).transform);
		lb.socialEntries = Rows ("Social", Obj ("SocialEntries", lb.transform, false).transform);
		lb.globalBtnIndicator = Obj ("GlobalBtnIndicator", lb.transform, true);
		lb.socialBtnIndicator = Obj ("SocialBtnIndicator", lb.transform, false);
		lb.scoreScreen = gameOver;
		// Inactive, with two input fields and Save and Cancel buttons sent to the edit panel.
		LBEditScreen edit = Panel<LBEditScreen> (lb.transform, false);
		edit.nameInput = Obj ("NameInput", edit.transform, true).AddComponent<InputField> ();
		edit.emailInput = Obj ("EmailInput", edit.transform, true).AddComponent<InputField> ();
		Btn (edit, "BtnSave", "Save");
		Btn (edit, "BtnCancel", "Cancel");
		lb.editScreen = edit;
		Btn (lb, "ButtonRestart", "Restart");
		Btn (lb, "ButtonMainMenu", "Menu");
		Btn (lb, "OnBackButtonPressed", "Back");
		Btn (lb, "BtnEditNameLeaderboard", "Edit Name");
		Btn (lb, "ToggleChasePursuitLeaderboard", "Chase/Pursuit");
		Btn (lb, "UpArrow", "Up");
		Btn (lb, "DownArrow", "Down");
		Btn (lb, "ButtonSocialClicked", "Friends");
		Btn (lb, "BtnGlobalClicked", "Global");
		return lb;
	}

	/// <summary>
	/// Five rows, each with rank, name, score and rank-change labels, named after the kind and
	/// index, for example "SocialName3". A row is active, but it stays hidden while its parent is
	/// inactive.
	/// </summary>
	static LBEntryStub[] Rows (string kind, Transform parent) {
		LBEntryStub[] rows = new LBEntryStub[5];
		for (int i = 0; i < rows.Length; i++) {
			LBEntryStub row = Obj (kind + "Row" + i, parent, true).AddComponent<LBEntryStub> ();
			row.playerRank = Label (kind + "Rank" + i, row.transform, string.Empty);
			row.playerName = Label (kind + "Name" + i, row.transform, string.Empty);
			row.playerScore = Label (kind + "Score" + i, row.transform, string.Empty);
			row.rankChange = Label (kind + "RankChange" + i, row.transform, string.Empty);
			rows [i] = row;
		}
		return rows;
	}

	/// <summary>
	/// AudioManager with one child source per sound, named after its field; only the two music
	/// tracks and the police siren loop.
	/// </summary>
	static void Audio () {
		AudioManager am = new GameObject ("AudioManager").AddComponent<AudioManager> ();
		am.gameplayMusic = Source ("gameplayMusic", am, 60, true);
		am.mainMenuMusic = Source ("mainMenuMusic", am, 60, true);
		am.button = Source ("button", am, 0.2f, false);
		am.skid = Source ("skid", am, 1, false);
		am.accelaration = Source ("accelaration", am, 1, false);
		am.drift = Source ("drift", am, 1, false);
		// Four coin sources, coin0 to coin3, each with a clip length of 0.5.
		am.coin = new AudioSource[4];
		for (int i = 0; i < am.coin.Length; i++)
			am.coin [i] = Source ("coin" + i, am, 0.5f, false);
		am.game_over = Source ("game_over", am, 1, false);
		am.skid_long = Source ("skid_long", am, 2, false);
		am.crash_front2 = Source ("crash_front2", am, 1, false);
		am.crash_front = Source ("crash_front", am, 1, false);
		am.car_side_crash = Source ("car_side_crash", am, 1, false);
		am.brakes = Source ("brakes", am, 1, false);
		am.horn = Source ("horn", am, 1, false);
		am.fuel_low = Source ("fuel_low", am, 1, false);
		am.police = Source ("police", am, 4, true);
		// Look skips sources whose volume is 0, so the siren is never listed as playing until it
		// is turned up.
		am.police.volume = 0;		// the race turns the siren up as the cop closes in
	}

	/// <summary>
	/// The clip takes the source's name and the given length; with playOnAwake off, nothing plays
	/// when it is created.
	/// </summary>
	static AudioSource Source (string name, AudioManager am, float length, bool loop) {
		AudioSource s = Obj (name, am.transform, true).AddComponent<AudioSource> ();
		s.clip = new AudioClip (name, length);
		s.loop = loop;
		s.playOnAwake = false;
		return s;
	}

	/// <summary>
	/// Lane i sits at x = i * 5 and runs forwards on even indices (0, 2, 4, 6) and the other way on
	/// odd ones. It has an active path mesh and a hidden billboard 2 units above.
	/// </summary>
	static PathsMoveX Lane (int i, Transform parent) {
		PathsMoveX lane = Obj ("Path" + i, parent, true).AddComponent<PathsMoveX> ();
		lane.transform.position = new Vector3 (i * 5, 0, 0);
		lane.index = i;
		lane.forwardDirection = i % 2 == 0;
		lane.pthrenderer = Obj ("PathRenderer", lane.transform, true);
		MeshRenderer mr = lane.pthrenderer.AddComponent<MeshRenderer> ();
		mr.sharedMaterial = Mat ("path");
		lane.pthrenderer.AddComponent<MeshFilter> ();
		lane.rend = mr;
		lane.billBoard = SpriteObj ("BillBoard", lane.transform, false);
		lane.billBoard.transform.localPosition = new Vector3 (0, 2, 0);
		return lane;
	}

	// ---------- small builders ----------

	static GameObject Obj (string name, Transform parent, bool active) {
		// SetParent with false keeps the new object's local values; a null parent leaves it at the
		// root.
		GameObject go = new GameObject (name);
		go.transform.SetParent (parent, false);
		go.SetActive (active);
		return go;
	}

	/// <summary>
	/// An active root object with a RectTransform and a Canvas.
	/// </summary>
	static Transform UIRoot (string name) {
		GameObject go = new GameObject (name);
		go.AddComponent<RectTransform> ();
		go.AddComponent<Canvas> ();
		return go.transform;
	}

	/// <summary>
	/// The object takes the type's name, so Panel&lt;HudScreen&gt; makes "HudScreen"; panels are
	/// found later by these names.
	/// </summary>
	static T Panel<T> (Transform parent, bool active) where T : Component {
		GameObject go = Obj (typeof (T).Name, parent, active);
		go.AddComponent<RectTransform> ();
		return go.AddComponent<T> ();
	}

	/// <summary>
	/// The label object is always active, even when its parent is not.
	/// </summary>
	static Text Label (string name, Transform parent, string text) {
		Text t = Obj (name, parent, true).AddComponent<Text> ();
		t.text = text;
		return t;
	}

	// A button labelled `label` whose click sends `method` to `target` (as its inspector listener).
	static GameObject Btn (Component target, string method, string label, Transform parent = null) {
		Text t = Label (method, parent != null ? parent : target.transform, label);
		Button b = t.gameObject.AddComponent<Button> ();
		b.targetGraphic = t;
		GameObject receiver = target.gameObject;
		b.onClick.AddListener (() => receiver.SendMessage (method));
		return t.gameObject;
	}

	static RectTransform Knob (string name, Transform parent) {
		// Returns the Image's RectTransform, which is the knob's own transform.
		return Obj (name, parent, true).AddComponent<Image> ().rectTransform;
	}

	static SpriteRenderer SpriteObj (string name, Transform parent, bool active) {
		// A sprite child drawing the shared sprite; active says whether it starts shown.
		SpriteRenderer r = Obj (name, parent, active).AddComponent<SpriteRenderer> ();
		r.sprite = blank;
		return r;
	}

	static Sprite Art (string name) {
		// A new sprite over the shared texture with the same full 4x4 rectangle and centre pivot,
		// differing only in name.
		Sprite s = Sprite.Create (blank.texture, new Rect (0, 0, 4, 4), new Vector2 (0.5f, 0.5f));
		s.name = name;
		return s;
	}

	static Material Mat (string name) {
		// Every material uses the same "Sprites/Default" shader, so they differ only by name.
		Material m = new Material (Shader.Find ("Sprites/Default"));
		m.name = name;
		return m;
	}
}
