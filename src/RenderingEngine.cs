using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Rendering;
using CarRun;

/// <summary>
/// Sits on the main camera and draws the racer (CarRun) with immediate-mode GL from OnPostRender:
/// the home screen (HomeNativeScreen) or a race (GameController), each stepped by its own Render.
/// It feeds the race its touches and tilt, starts a race from the home screen's Start, handles the
/// home tabs' buttons, records a finished race, and pauses and resumes both games.
/// </summary>
public class RenderingEngine : MonoBehaviour {
	public static RenderingEngine rdrEngine;
	/// <summary>
	/// Inverse of the texts' canvas scale; code-placed UI multiplies its localScale by it.
	/// </summary>
	public static float parentScaleX = 1;
	public static float parentScaleY = 1;

	/// <summary>
	/// Materials of the GL passes 0..20 (setMaterialPass); pass -1 is plain vertex colour.
	/// </summary>
	public Material[] texture;
	public bool openglON = true;
	/// <summary>
	/// 0 miles, 1 stars, 2 next star, 3 new best, 4 convict, 5-8 tutorial, 9 end message,
	/// 10 head start / tutorial banner, 11 unlock, 12 miles, 13 best, 14 total stars.
	/// </summary>
	public Text[] textCanvas;

	public GameObject carTab;
	public GameObject mapTab;
	public GameObject storeTab;
	public GameObject settingTab;
	public GameObject rankTab;
	/// <summary>The home screen's tab buttons (BtnTab1..5).</summary>
	public GameObject tabBar;

	public GameObject homeScreenCarTabLeftArrowButton;
	public GameObject homeScreenCarTabRightArrowButton;
	public GameObject homeScreenCarTabBuyButton;
	public GameObject homeScreenMapTabLeftArrowButton;
	public GameObject homeScreenMapTabRightArrowButton;
	public GameObject homeScreenStoreBuyStar3Button;
	public GameObject homeScreenStoreBuyStar8Button;
	public GameObject homeScreenStoreBuyStar15Button;
	public GameObject homeScreenStoreRemoveAdsButton;
	public GameObject homeScreenStoreRestoreButton;
	public GameObject homeScreenSettingSoundButtonOn;
	public GameObject homeScreenSettingSoundButtonOff;
	public GameObject homeScreenSettingTutorialButtonOn;
	public GameObject homeScreenSettingTutorialButtonOFF;
	public GameObject homeScreenSettingRateNowButton;
	public GameObject homeScreenSettingMoreGamesButton;
	public GameObject homeScreenSettingFacebookLikeButton;

	// A text left here was not written this frame and is hidden.
	static readonly Vector3 offScreen = new Vector3 (-100000, -100000, 0);
	Material colorMaterial;
	bool raceOn;			// a race started here runs (else: home screen, or a lane run)
	bool wasHome;
	Vector2 lastPointer;

	void Awake () {
		rdrEngine = this;
		openglON = true;
		Application.targetFrameRate = 30;
		parentScaleX = 1f / textCanvas [0].transform.root.localScale.x;
		parentScaleY = 1f / textCanvas [0].transform.root.localScale.y;
		// After LeaderboardScreen.ButtonRestart the lane run starts again (GameManager.Start).
		Game.isHomeScreenVisible = Game.lastState != GameState.Restart;
		Common.LoadStars ();
		// The stats texts are new after a reload; make HomeNativeScreen fill them again.
		HomeNativeScreen.lastCurrentScore = -1;
		HomeNativeScreen.lastBestScore = -1;
		HomeNativeScreen.lastTotalStars = -1;

		colorMaterial = new Material (Shader.Find ("Hidden/Internal-Colored"));
		colorMaterial.hideFlags = HideFlags.HideAndDontSave;
		colorMaterial.SetInt ("_SrcBlend", (int)BlendMode.SrcAlpha);
		colorMaterial.SetInt ("_DstBlend", (int)BlendMode.OneMinusSrcAlpha);
		colorMaterial.SetInt ("_Cull", (int)CullMode.Off);
		colorMaterial.SetInt ("_ZWrite", 0);
		GetComponent<Camera> ().clearFlags = CameraClearFlags.SolidColor;
		ResetCamera ();
	}

	void Start () {
		// Settings are loaded by now (ScreenHandler.Awake).
		if (Game.isHomeScreenVisible)
			CreateController ();
		else
			HideTabs ();		// a lane run starts at once
	}

	void Update () {
		if (raceOn) {
			RaceInput ();
		} else if (Game.isHomeScreenVisible && Input.GetMouseButtonDown (0)) {
			Vector2 p = ViewPoint ();
			if (p.x >= 368 && p.x <= 459 && p.y >= 49 && p.y <= 138)
				StartRace ();
		}
	}

	void OnPostRender () {
		if (wasHome && !Game.isHomeScreenVisible && !raceOn)
			HideTabs ();			// a lane run began
		wasHome = Game.isHomeScreenVisible;

		for (int i = 0; i < textCanvas.Length; i++)
			textCanvas [i].transform.position = offScreen;
		if (raceOn || Game.isHomeScreenVisible) {
			GL.MultMatrix (Matrix4x4.identity);
			if (raceOn)
				GameController.gameInstance.Render ();
			else
				HomeNativeScreen.Render ();
		}
		// Only the texts placed this frame show.
		for (int i = 0; i < textCanvas.Length; i++)
			textCanvas [i].gameObject.SetActive (textCanvas [i].transform.position.x > offScreen.x / 2);
	}

	public static void setColor (float r, float g, float b, float a) {
		GL.Color (new Color (r, g, b, a));
	}

	public void setMaterialPass (int pass) {
		(pass < 0 ? colorMaterial : texture [pass]).SetPass (0);
	}

	// Touch or mouse position in the 480x320 view, y up.
	Vector2 ViewPoint () {
		return new Vector2 (Input.mousePosition.x * 480f / Screen.width, Input.mousePosition.y * 320f / Screen.height);
	}

	void RaceInput () {
		GameController game = GameController.gameInstance;
		Vector2 p = ViewPoint ();
		if (Input.GetMouseButtonUp (0))
			game.OnFingerUp (p.x, p.y);
		if (GameController.gamePaused)
			return;
		if (Input.GetMouseButtonDown (0))
			game.OnFingerDown (p.x, p.y);
		else if (Input.GetMouseButton (0) && p != lastPointer)
			game.OnFingerMove (lastPointer.x, lastPointer.y, p.x, p.y);
		lastPointer = p;
		game.OnYTilt (Input.acceleration.x);
	}

	void ResetCamera () {
		Camera cam = GetComponent<Camera> ();
		cam.orthographic = true;
		cam.orthographicSize = 160;
		cam.transform.position = new Vector3 (240, 160, -10);
		cam.ResetProjectionMatrix ();
	}

	// A new controller for the current flags, car and map (destroy clears the shared statics).
	void CreateController () {
		if (GameController.gameInstance != null)
			GameController.gameInstance.destroy ();
		ResetCamera ();
		GameController.CreateGameControllerInstance (Game.currentMap);
	}

	void HideTabs () {
		carTab.SetActive (false);
		mapTab.SetActive (false);
		storeTab.SetActive (false);
		settingTab.SetActive (false);
		rankTab.SetActive (false);
		tabBar.SetActive (false);
	}

	void StartRace () {
		ScreenHandler sh = ScreenHandler.instance;
		if (!sh.mainMenuScreen.gameObject.activeSelf || sh.quitGameScreen.gameObject.activeSelf || sh.popupScreen.gameObject.activeSelf)
			return;			// another menu screen or a dialog is open
		int car = Game.currentCar;
		if ((car <= 9 && Game.total_flag () < Game.carStarsRequired [car]) || (car == 10 && !Game.car1) || (car == 11 && !Game.car2)
			|| Game.total_flag () < Game.mapStarsRequired [Game.currentMap])
			return;
		Game.isHomeScreenVisible = false;
		HideTabs ();
		ScreenHandler.instance.mainMenuScreen.gameObject.SetActive (false);
		CreateController ();		// Game.tutorialOn makes it the tutorial
		raceOn = true;
		lastPointer = ViewPoint ();
		Game.currentScreen = GameScreens.Play;
		Game.SetState (GameState.Running);
		AudioManager.instance.StopMainMenuSTK ();
		AudioManager.instance.PlayGameplaySTK ();
	}

	/// <summary>
	/// Called by the race once its end has played: records and saves its stars and best, then opens the game-over
	/// screen with the leaderboard over it (its OnEnable submits the miles; its ButtonMainMenu
	/// leads home).
	/// </summary>
	public void showGameOver () {
		Common.starsCollected [Game.currentMap] = Mathf.Max (Common.starsCollected [Game.currentMap], Game.currentStars);
		Common.SaveStars ();
		Game.bestScore = Mathf.Max (Game.bestScore, Game.currentScore);
		Game.SaveGameSettings ();
		Game.SetState (GameState.GameOver);
		ScreenHandler.instance.EnableGameoverSceen ();
		ScreenHandler.instance.leaderboardScreen.gameObject.SetActive (true);
	}

	/// <summary>
	/// Pauses whichever game runs (the race here, else the lane run).
	/// </summary>
	public void pauseGamebutton () {
		if (Game.gameState == GameState.GameOver)
			return;			// nothing runs to pause
		if (raceOn) {
			GameController.gamePaused = true;
			AudioManager.instance.MuteGamePlay ();
		} else {
			GameManager.instance.PauseGame ();
		}
		Game.currentScreen = GameScreens.Pause;
		ScreenHandler.instance.EnablePauseSceen ();
	}

	public void ResumeGameButton () {
		if (raceOn) {
			GameController.gamePaused = false;
			AudioManager.instance.UnmuteMuteGamePlay ();
		} else {
			GameManager.instance.ResumeGame ();
		}
		Game.currentScreen = GameScreens.Play;
		ScreenHandler.instance.pauseScreen.gameObject.SetActive (false);
	}

	// Home screen buttons

	public void BtnTab1 () {
		Game.currentTab = 1;
	}

	public void BtnTab2 () {
		Game.currentTab = 2;
	}

	public void BtnTab3 () {
		Game.currentTab = 3;
	}

	public void BtnTab4 () {
		Game.currentTab = 4;
	}

	public void BtnTab5 () {
		Game.currentTab = 5;
	}

	public void BtnCarLeft () {
		Game.currentCar = Mathf.Max (Game.currentCar - 1, 0);
		Game.SaveGameSettings ();
	}

	public void BtnCarRight () {
		Game.currentCar = Mathf.Min (Game.currentCar + 1, 11);
		Game.SaveGameSettings ();
	}

	// The map's colours are built into the road, so the backdrop is built again.
	public void BtnMapLeft () {
		Game.currentMap = Mathf.Max (Game.currentMap - 1, 0);
		Game.SaveGameSettings ();
		CreateController ();
	}

	public void BtnMapRight () {
		Game.currentMap = Mathf.Min (Game.currentMap + 1, 2);
		Game.SaveGameSettings ();
		CreateController ();
	}

	public void BtnBuyCar () {
		Purchaser.singleton.BuyAction (Game.currentCar == 10 ? Purchaser.item5 : Purchaser.item6);
	}

	public void BtnBuyStar3 () {
		Purchaser.singleton.BuyAction (Purchaser.item1);
	}

	public void BtnBuyStar8 () {
		Purchaser.singleton.BuyAction (Purchaser.item2);
	}

	public void BtnBuyStar15 () {
		Purchaser.singleton.BuyAction (Purchaser.item3);
	}

	public void BtnRemoveAds () {
		Purchaser.singleton.BuyAction (Purchaser.item4);
	}

	public void BtnRestore () {
		Purchaser.singleton.RestorePurchases ();
	}

	// The On button shows while the sound is on; pressing it turns the sound off.
	public void BtnSoundOn () {
		SetSound (-1);
	}

	public void BtnSoundOff () {
		SetSound (1);
	}

	void SetSound (int musicMuted) {
		Game.musicMuted = musicMuted;
		AudioManager.instance.MuteUnmuteAudio ();
		AudioManager.instance.button.Play ();
		Game.SaveMusicStatus ();
		SwapButtons (homeScreenSettingSoundButtonOn, homeScreenSettingSoundButtonOff, musicMuted == 1);
	}

	// The On button shows while the tutorial is on; pressing it turns the tutorial off.
	public void BtnTutorialOn () {
		Game.setTutorialOff ();
		SwapButtons (homeScreenSettingTutorialButtonOn, homeScreenSettingTutorialButtonOFF, false);
	}

	public void BtnTutorialOff () {
		Game.tutorialOn = true;
		Game.SaveGameSettings ();
		SwapButtons (homeScreenSettingTutorialButtonOn, homeScreenSettingTutorialButtonOFF, true);
	}

	// Shows on or off in the place of the other (HomeNativeScreen places only the one it shows).
	void SwapButtons (GameObject on, GameObject off, bool showOn) {
		GameObject shown = showOn ? on : off;
		GameObject hidden = showOn ? off : on;
		shown.transform.position = hidden.transform.position;
		shown.transform.localScale = hidden.transform.localScale;
		hidden.SetActive (false);
		shown.SetActive (true);
	}

	public void BtnRate () {
		RateGameHotfoot.RateNowStatic ();
	}

	public void BtnMoreGames () {
		Application.OpenURL ("https://play.google.com/store/search?q=pub:EXAMPLESTUDIO");
	}

	public void BtnFacebook () {
		Application.OpenURL ("https://www.facebook.com/examplestudiopage");
	}
}
