using System;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using GooglePlayGames;

/// <summary>
/// Play Games wrapper held by the scene: signs in on Start, then hides the loading screen and
/// starts the menu music; reports scores and shows the native boards when signed in, and falls
/// back to the game's own leaderboard and achievement panels when not.
/// </summary>
public class ScoresDemo : MonoBehaviour {
	public static ScoresDemo singleton;
	public static bool loginFunctionCalled;
	// One entry per local achievement: RealNinja, LightingFastBuddha, Buddha, GlobalRankOne.
	public static bool[] achievementsCompleted = new bool[4];
	public static bool[] achievementsCompletedGooglePlay = new bool[4];
	public static string[] googleAchievementIds = { "YOUR_ACHIEVEMENT_ID_1", "YOUR_ACHIEVEMENT_ID_2", "YOUR_ACHIEVEMENT_ID_3", "YOUR_ACHIEVEMENT_ID_4" };
	// Boards 1 and 2 (chase and pursuit), one above VelrinorBoard's 0 and 1.
	public static string[] googleLeaderboardIds = { "YOUR_LEADERBOARD_ID_1", "YOUR_LEADERBOARD_ID_2" };
	public static Vector3 positionGPlus;
	public GameObject googlePlusButton;

	private void Awake () {
		singleton = this;
	}

	void Start () {
		if (loginFunctionCalled)
			return;
		PlayGamesPlatform.Instance.Authenticate (OnLoginTried, true);
	}

	void OnLoginTried (bool success) {
		loginFunctionCalled = true;
		if (ScreenHandler.instance != null)
			ScreenHandler.instance.loadingScreen.SetActive (false);
		if (AudioManager.instance != null && Game.isHomeScreenVisible)
			AudioManager.instance.PlayMainMenuSTK ();
	}

	static bool SignedIn () {
		return PlayGamesPlatform.Instance != null && PlayGamesPlatform.Instance.IsAuthenticated ();
	}

	public void ReportScoreButton_Clicked (int board, int score, LeaderboardScreen screen) {
		if (!SignedIn ())
			return;
		PlayGamesPlatform.Instance.ReportScore (score, googleLeaderboardIds [board - 1], (bool success) => {
			Debug.Log ("Play Games score report " + (success ? "sent" : "failed"));
		});
	}

	public void requestScoreButton_Clicked (int board, LeaderboardScreen screen) {
		if (!SignedIn () || screen == null)
			return;
		Social.LoadScores (googleLeaderboardIds [board - 1], (IScore[] scores) => {
			for (int i = 0; i < screen.socialEntries.Length; i++) {
				bool has = i < scores.Length;
				screen.socialEntries [i].playerRank.text = has ? scores [i].rank.ToString () : string.Empty;
				screen.socialEntries [i].playerName.text = has ? scores [i].userID : string.Empty;
				screen.socialEntries [i].playerScore.text = has ? scores [i].formattedValue : string.Empty;
			}
		});
	}

	public void ShowLeaderboardsButton_Clicked () {
		if (SignedIn ()) {
			PlayGamesPlatform.Instance.ShowLeaderboardUI ();
		} else {
			// On the home screen the leaderboard panel is the rank tab, kept open by tab 4.
			if (Game.isHomeScreenVisible)
				Game.currentTab = 4;
			ScreenHandler.instance.enableLeaderUIForGoogleLogOut ();
		}
	}

	public void ShowAchievementsButton_Clicked () {
		if (SignedIn ())
			PlayGamesPlatform.Instance.ShowAchievementsUI ();
		else
			ScreenHandler.instance.enableAchievementUIForGoogleLogOut ();
	}

	public void GooglePlusVisibility (bool visible) {
		if (googlePlusButton != null)
			googlePlusButton.SetActive (visible);
	}

	public void GooglePlusUpdate (bool show) {
		if (googlePlusButton == null)
			return;
		if (show && positionGPlus != Vector3.zero)
			googlePlusButton.transform.position = positionGPlus;
		googlePlusButton.SetActive (show);
	}

	private void OnDestroy () {
		if (singleton == this)
			singleton = null;
	}
}
