/*
 * Switches screens for the scene: a static instance holds a reference to each panel, and the
 * Enable methods turn a panel on, some of them first recording Game.lastScreen so the opened
 * screen can decide where back leads. Awake loads saved settings and hides the loading screen once
 * ScoresDemo reports that its login call happened, and Start picks menu or gameplay music. Update
 * sends the Escape key to the topmost open overlay first, then to pausing or resuming gameplay,
 * then back to the main menu, and on the main menu itself it opens the quit dialog.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class ScreenHandler : MonoBehaviour {
	public static ScreenHandler instance;
	public MenuScreenScript mainMenuScreen;
	public CharacterSelectScreen characterScreen;
	public LevelSelectionScript levelSelectionScreen;
	public GameObject loadingScreen;
	public GameObject gameplayScreen;
	public PauseScreen pauseScreen;
	public GameoverScreen gameOverScreen;
	public LeaderboardScreen leaderboardScreen;
	public SettingsScreen settingsScreen;
	public StoreScreenScript storeScreen;
	public GameQuitScreen quitGameScreen;
	public GameObject reviewGameScreen;
	public AchievementScreen achievementScreen;
	public ShareScreen shareGameScreen;
	public StatsScreenScripts statsScreen;
	public GameObject achievementForWindowsAndEditor;
	public Text userMessageLabel;
	private void Awake () {
		instance = this;
		// Settings load in Awake, which runs before any Start in the scene, so other scripts read
		// them during their own Start.
		Game.LoadGameSettings ();
		if (ScoresDemo.loginFunctionCalled)
			loadingScreen.SetActive (false);

	}
	public PopupScreen popupScreen;
	void Start(){
		// Without an AudioManager in the scene no music is started.
		if (AudioManager.instance != null && Game.isHomeScreenVisible) {
			AudioManager.instance.UnmuteMuteGamePlay ();
			if(ScoresDemo.loginFunctionCalled) AudioManager.instance.PlayMainMenuSTK ();
		} else if (AudioManager.instance != null) {
			AudioManager.instance.PlayGameplaySTK ();
		}
	}
	void Update(){
		if(Input.GetKeyDown(KeyCode.Escape)){
			// The order of these branches is the closing priority: quit dialog, popup, review,
			// share, then game or menu state; only the first match acts on each press.
			if (quitGameScreen.gameObject.activeSelf) {
				quitGameScreen.gameObject.SetActive (false);
			}
			else if(popupScreen.gameObject.activeSelf){
				popupScreen.noButton ();
			}
			else if(reviewGameScreen.gameObject.activeSelf){
				reviewGameScreen.gameObject.SetActive(false);
			}
			else if(shareGameScreen.gameObject.activeSelf){
				shareGameScreen.gameObject.SetActive(false);
			}
			else if (!Game.isHomeScreenVisible && Game.currentScreen != GameScreens.Pause) {		//if game is running normally
				RenderingEngine.rdrEngine.pauseGamebutton ();
			}
			else if (!Game.isHomeScreenVisible && Game.currentScreen == GameScreens.Pause) {
				RenderingEngine.rdrEngine.ResumeGameButton ();
			}
			else if (Game.isHomeScreenVisible && Game.currentTab != 1) {		// button active at any screen expect main menu screen- to which we bring back to that screen
				// When currentTab is 4 and the leaderboard edit screen is open, Escape closes only
				// the edit screen and stays on that tab.
				if (Game.currentTab == 4 && leaderboardScreen.editScreen.gameObject.activeSelf) {
					leaderboardScreen.editScreen.gameObject.SetActive (false);
				} else {
					Game.currentTab = 1;
					EnableMainMenuScreen ();
				}
			}
			else if (Game.isHomeScreenVisible && Game.currentTab == 1) {
				quitGameScreen.gameObject.SetActive (true);
			}
		}
	}

	internal void EnableMainMenuScreen () {
		// lastScreen is written before currentScreen changes, so it holds the screen being left.
		Game.lastScreen = Game.currentScreen;
		mainMenuScreen.gameObject.SetActive (true);
		Game.currentScreen = GameScreens.Menu;
	}

	internal void EnableGameplayHUDSceen () {
		gameplayScreen.SetActive (true);
	}

	internal void EnablePauseSceen () {
		pauseScreen.gameObject.SetActive (true);
	}

	internal void EnableGameoverSceen () {
		gameOverScreen.gameObject.SetActive (true);
	}

	internal void EnableLevelSelectionScreen () {
		Game.lastScreen = Game.currentScreen;
		levelSelectionScreen.gameObject.SetActive (true);
	}

	internal void EnableCharacterScreen () {
		Game.lastScreen = Game.currentScreen;
		characterScreen.gameObject.SetActive (true);
	}

	internal void EnableLoadingScreen () {
		if (loadingScreen != null)
			loadingScreen.SetActive (true);
	}

	internal void EnableSettingScreen () {
		settingsScreen.gameObject.SetActive (true);
	}

	internal void EnableLeaderboardScreen () {
		// Opens the leaderboard through ScoresDemo; the leaderboardScreen object itself is shown
		// directly only by enableLeaderUIForGoogleLogOut.
		ScoresDemo.singleton.ShowLeaderboardsButton_Clicked ();
	}
	internal void EnableStoreScreen () {
		Game.lastScreen = Game.currentScreen;
		storeScreen.gameObject.SetActive (true);
	}

	internal void EnableAchievementScreen () {
		achievementScreen.gameObject.SetActive (true);
	}

	public void enableAchievementUI(){
		ScoresDemo.singleton.ShowAchievementsButton_Clicked ();
	}
	public void enableLeaderUIForGoogleLogOut(){
		leaderboardScreen.gameObject.SetActive (true);
	}
	public void enableAchievementUIForGoogleLogOut(){
		achievementForWindowsAndEditor.SetActive (true);
	}
	internal void EnableStatsScreen () {
		statsScreen.gameObject.SetActive (true);
	}

	internal void EnableGameQuitSceen () {
		quitGameScreen.gameObject.SetActive (true);
	}

	private void OnDestroy () {
		instance = null;
	}
}
