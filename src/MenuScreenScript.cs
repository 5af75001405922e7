/*
 * Runs the main menu. On Start it signs into Google Play Games unless a saved GoogleSignin flag is
 * 0, sets up Chartboost, Vungle and the other services, and caches a rewarded video. Its static
 * helpers report completed achievements and scores to Google Play only while signed in, and the
 * startup sign-in callback stores GoogleSignin as 1 on success and 0 on failure, so one failure
 * stops later automatic attempts. Most navigation buttons enable another screen through
 * ScreenHandler and then call OnBackButtonPressed, which hides this menu and plays the button
 * sound.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SocialPlatforms;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using UnityEngine.SceneManagement;

public class MenuScreenScript : MonoBehaviour {
	public Text moneyText;
	public Text starsText;
	public static bool isTablet;
	public UITweenPosition frameTitle;
	public UITweenPosition frameLeft;
	public UITweenPosition frameRight;
	public Image googlePlusButtonPosition;
	// Use this for initialization
	void Start () {

		AuthorizeOnStartForAndroid();

		ChartboostSDK.Chartboost.Create();
		ChartboostSDK.Chartboost.setShouldPauseClickForConfirmation(false);
		ChartboostSDK.Chartboost.setAutoCacheAds(true);
		// The handler always returns true, so every interstitial Chartboost asks about is allowed
		// to display.
		ChartboostSDK.Chartboost.shouldDisplayInterstitial += chartboostConfirmationBeforeAdDisplay;
		try {
			// Any exception from Vungle.init is swallowed, so the remaining services are still
			// created.
			Vungle.init("YOUR_ANDROID_APP_ID", "YOUR_IOS_APP_ID", "YOUR_WINDOWS_APP_ID");
		} catch {}
		Advertisements.Create();
		Purchaser.Create();
		SocialDemo.Create();
		AnalyticsDemo.Create();
		ChartboostSDK.Chartboost.cacheRewardedVideo (ChartboostSDK.CBLocation.HomeScreen);
	}
	public static bool chartboostConfirmationBeforeAdDisplay(ChartboostSDK.CBLocation cbLoc) {
		return true;
	}
	public void BtnSettingScreen () {
		ScreenHandler.instance.EnableSettingScreen ();
		OnBackButtonPressed ();
	}

	//IMP GOOGLE PLAY CODE - START
	public static void AuthorizeOnStartForAndroid()
	{
		// The default of 1 means a fresh install attempts sign-in; once a failure stores 0, this
		// returns at once until something stores 1 again.
		if (PlayerPrefs.GetInt("GoogleSignin",1) == 0) return;
		System.Action<bool> onAuthenticated = (bool success) => {
			if(success)
			{
				synchAch();
				PlayerPrefs.SetInt("GoogleSignin", 1);
			}
			else
			{
				PlayerPrefs.SetInt("GoogleSignin", 0);
			}
		};

		PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder()
				.Build();
		
		PlayGamesPlatform.InitializeInstance(config);
		// recommended for debugging:
		PlayGamesPlatform.DebugLogEnabled = true;
		// Activate the Google Play Games platform
		PlayGamesPlatform.Instance.Authenticate(onAuthenticated, false);
	}
	public static float DeviceDiagonalSizeInInches()
	{
		// Pixels divided by dots per inch gives inches: 1080 by 1920 at 440 dpi is about 2.45 by
		// 4.36 inches, a diagonal near 5.0.
		float screenWidth = Screen.width / Screen.dpi;
		float screenHeight = Screen.height / Screen.dpi;
		float diagonalInches = Mathf.Sqrt(Mathf.Pow(screenWidth, 2) + Mathf.Pow(screenHeight, 2));
		
		return diagonalInches;
	}
	
	public static void synchAch()
	{
		// Reports each locally completed achievement; ReportAch then skips any already marked as
		// done on Google Play.
		for (int i = 0; i < ScoresDemo.achievementsCompleted.Length; i++)
		{
			if(ScoresDemo.achievementsCompleted[i]==true)
				ReportAch(i);	
		}
	}
	
	public static void ReportAch(int acheivement_Id)
	{
		// The same index is used for achievementsCompletedGooglePlay and googleAchievementIds as
		// for achievementsCompleted, so both arrays need at least as many entries.
		if (ScoresDemo.achievementsCompletedGooglePlay[acheivement_Id] == true || ScoresDemo.googleAchievementIds == null)
			return;
		
		if (PlayGamesPlatform.Instance != null && PlayGamesPlatform.Instance.IsAuthenticated())
		{
			// Reports 100 percent progress; the Google Play flag is set only in a successful
			// callback, so a report that fails is sent again on the next sync.
			PlayGamesPlatform.Instance.ReportProgress(ScoresDemo.googleAchievementIds[acheivement_Id], 100, (bool success) =>  {
				if(success == true)
				{
					ScoresDemo.achievementsCompletedGooglePlay[acheivement_Id] = true;
					Game.setAchievementGooglepLayStatus(true, acheivement_Id);
				}
			});
		}
	}
	public static void ProcessAuthentication(bool success)
	{
		if (success)
		{
			Social.LoadAchievements(ProcessLoadedAchievements);
			PlayerPrefs.SetInt("GoogleSignin", 1);
		}
		else
		{
			PlayerPrefs.SetInt("GoogleSignin", 0);
		}
	}
		
	public static void ProcessLoadedAchievements(IAchievement[] achievements)
	{
		// When no achievements are loaded, nothing is synced.
		if (achievements.Length == 0){
		}
		else
		{
			synchAch();
		}
	}

	public static void reportScore(int score)
	{
		if (PlayGamesPlatform.Instance != null && PlayGamesPlatform.Instance.IsAuthenticated())
		{
			System.Action<bool> listener = (bool success) =>  {
				if(success == true)
				{
					
				}
			};
			PlayGamesPlatform.Instance.ReportScore(score, "YOUR_LEADERBOARD_ID", listener);

		}
	}
	public void achievementScreen()
	{
		
		// Unlike the startup path, a failed sign-in here leaves GoogleSignin unchanged; a
		// successful one opens a popup offering Leaderboard or Achievement.
		System.Action<bool> onAuthenticated = (bool success) => {
			if(success)
			{
				synchAch();
				ScreenHandler.instance.popupScreen.SetPopup(541, "Please Choose. ", true, true, "Leaderboard", "Achievement");
				PlayerPrefs.SetInt("GoogleSignin", 1);
			}
		};
		
		PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder()
				.Build();
		
		PlayGamesPlatform.InitializeInstance(config);
		PlayGamesPlatform.DebugLogEnabled = false;
		// Activate the Google Play Games platform
		PlayGamesPlatform.Instance.Authenticate(onAuthenticated, false);
	}
	private void ProcessAuthentication1(bool success)
	{
		if (success)
		{
			Social.LoadAchievements(ProcessLoadedAchievements);
			Social.ShowAchievementsUI();
			PlayerPrefs.SetInt("GoogleSignin", 1);
		}
		else
		{
			PlayerPrefs.SetInt("GoogleSignin", 0);
		}
	}
	public void BtnGarageScreen () {
	}

	public void BtnStageSelectScreen () {
		ScreenHandler.instance.EnableLevelSelectionScreen ();
		OnBackButtonPressed ();
		if(ScoresDemo.singleton!=null) ScoresDemo.singleton.GooglePlusVisibility(false);
	}
	public void BtnCharacterSelectScreen () {
		ScreenHandler.instance.EnableCharacterScreen ();
		OnBackButtonPressed ();
	}

	public void BtnLeaderboardScreen () {
		ScreenHandler.instance.EnableLeaderboardScreen ();

		// Submits 0 for the board the leaderboard screen currently shows, 0 or 1, then requests
		// board 1 or 2 from ScoresDemo, using the same mapping as LeaderboardScreen.
		VelrinorBoard.instance.SubmitScore (ScreenHandler.instance.leaderboardScreen.GetComponent<LeaderboardScreen> (), 0f, ScreenHandler.instance.leaderboardScreen.GetComponent<LeaderboardScreen> ().chaseLeaderboardShown ? 0 : 1);
		if(ScoresDemo.singleton!=null) ScoresDemo.singleton.requestScoreButton_Clicked(ScreenHandler.instance.leaderboardScreen.GetComponent<LeaderboardScreen>().chaseLeaderboardShown == true ? 1 : 2, ScreenHandler.instance.leaderboardScreen.GetComponent<LeaderboardScreen>());

		OnBackButtonPressed ();
	}

	public void BtnStoreScreen () {
		ScreenHandler.instance.EnableStoreScreen ();
		OnBackButtonPressed ();
		if(ScoresDemo.singleton!=null) ScoresDemo.singleton.GooglePlusVisibility(false);
	}

	public void BtnPlayGame () {
		if (AudioManager.instance != null) {
			AudioManager.instance.button.Play ();
			AudioManager.instance.StopMainMenuSTK ();
			AudioManager.instance.PlayGameplaySTK ();
		}
		GameManager.instance.StartGame ();
		if(ScoresDemo.singleton!=null) ScoresDemo.singleton.GooglePlusVisibility(false);
	}
	public void BtnAchievementScreen () {
		ScreenHandler.instance.EnableAchievementScreen ();
		OnBackButtonPressed ();
	}
	public void BtnStatsScreen () {
		ScreenHandler.instance.EnableStatsScreen ();
		OnBackButtonPressed ();
	}

	/// <summary>
	/// The navigation buttons call this after enabling their target; it relies on
	/// AudioManager.instance existing, whereas BtnPlayGame checks it for null first.
	/// </summary>
	public void OnBackButtonPressed (bool fromGarage = false) {
		gameObject.SetActive (false);
		AudioManager.instance.button.Play ();
	}

	public void BtnResetSettings()
	{
		ChartboostSDK.Chartboost.setShouldPauseClickForConfirmation(false);
		ChartboostSDK.Chartboost.setAutoCacheAds(true);
		ChartboostSDK.Chartboost.Create();
		ChartboostSDK.Chartboost.cacheRewardedVideo (ChartboostSDK.CBLocation.HomeScreen);
		ChartboostSDK.Chartboost.showRewardedVideo (ChartboostSDK.CBLocation.HomeScreen);
		// Settings are reset before the reload, so the rebuilt scene reads the reset values when
		// ScreenHandler.Awake calls Game.LoadGameSettings.
		Game.ResetSettings ();

		Destroy (AudioManager.instance.gameObject);//Stop Main menu STK

		SceneManager.LoadScene (SceneManager.GetActiveScene ().name);
	}

	public void BtnGooglePlus () {
		Debug.Log ("G+");
	}

	public void BtnSocialShare () {
		
		SocialDemo.shareAndSendPic();
	}
	private void OnEnable () {
		// Each frame tween is optional and replays its forward animation every time the menu is
		// enabled.
		if (frameTitle) {
			frameTitle.PlayForwardDelayed ();
		}
		if (frameLeft) {
			frameLeft.PlayForwardDelayed ();
		}
		if (frameRight) {
			frameRight.PlayForwardDelayed ();
		}
		if (ScoresDemo.singleton != null) {
			if(Game.isHomeScreenVisible) ScoresDemo.singleton.GooglePlusUpdate(true);	
			else ScoresDemo.singleton.GooglePlusUpdate(false);
		}
	}

	private void OnDisable () {
	}
}
