/*
 * Drives a leaderboard panel that switches between two boards, index 0 when chaseLeaderboardShown
 * is true and 1 otherwise. It asks VelrinorBoard to submit or page scores for the chosen board,
 * and swaps the social and global entry lists by showing or hiding their shared parent objects. On
 * enable it submits Game.currentScore to VelrinorBoard and also reports that score, scaled by 100,
 * through MenuScreenScript.reportScore. The restart and main menu buttons show the loading screen
 * and then reload the active scene, while the edit-name button fills the edit screen from
 * VelrinorBoard's stored player name and email.
 */
using UnityEngine;
using UnityEngine.UI;

public class LeaderboardScreen : MonoBehaviour {
	private int startIndex;
	private int endIndex;
	/// <summary>
	/// Only element 0 is used to reach the shared parent object when switching lists, so both
	/// arrays need at least one entry for the switch buttons to work.
	/// </summary>
	public LBEntryStub[] socialEntries;
	public LBEntryStub[] globalEntries;
	public GameObject socialBtnIndicator;
	public GameObject globalBtnIndicator;
	public Text rankText;
	public Text levelTimeText;
	public Text cashEarnedText;
	public Text dropsMadeText;
	public Text totalStarsText;
	/// <summary>
	/// Selects the board: true maps to index 0 for VelrinorBoard and request 1 for ScoresDemo, and
	/// false maps to index 1 and request 2.
	/// </summary>
	public bool chaseLeaderboardShown = true;
	public bool MAIN_MENU_SCREEN = false;
	public LBEditScreen editScreen;
	public GameoverScreen scoreScreen;

	public UITweenPosition frame;
	public Image googlePlusButtonPosition;

	private void Awake () {}
	private void Start () {
		InitList ();
	}
	internal void UpdateRankText (string mRank) {
		rankText.text = mRank;
	}
	private void InitList () {
	}
	private void RefreshList () {
	}

	/// <summary>
	/// The third argument is true here and false in UpArrow, which gives the paging direction; the
	/// second is the board index picked by chaseLeaderboardShown.
	/// </summary>
	public void DownArrow () {
		if (chaseLeaderboardShown) {
			VelrinorBoard.instance.fetchNextScore (this, 0, true);
		} else {
			VelrinorBoard.instance.fetchNextScore (this, 1, true);
		}

	}

	public void UpArrow () {
		if (chaseLeaderboardShown) {
			VelrinorBoard.instance.fetchNextScore (this, 0, false);
		} else {
			VelrinorBoard.instance.fetchNextScore (this, 1, false);
		}
	}

	public void OnBackButtonPressed () {
		// During game over the main menu stays hidden; tab 1 is the value ScreenHandler's Escape
		// handling treats as being on the main menu.
		if (Game.gameState != GameState.GameOver) {
			ScreenHandler.instance.EnableMainMenuScreen ();
		}
		Game.currentTab = 1;
		gameObject.SetActive (false);
	}

	public void OnMoreButtonPressed () {
	    if(ScoresDemo.singleton != null)  ScoresDemo.singleton.ShowLeaderboardsButton_Clicked();
	}

	public void ButtonSocialClicked () {
		socialEntries [0].transform.parent.gameObject.SetActive (true);
		globalEntries [0].transform.parent.gameObject.SetActive (false);

		HighlightSocialBtnIndicator ();
	}

	public void BtnGlobalClicked () {
		socialEntries [0].transform.parent.gameObject.SetActive (false);
		globalEntries [0].transform.parent.gameObject.SetActive (true);

		HighlightGlobalBtnIndicator ();
	}

	private void HighlightSocialBtnIndicator () {
		socialBtnIndicator.SetActive (true);
		globalBtnIndicator.SetActive (false);
	}

	private void HighlightGlobalBtnIndicator () {
		socialBtnIndicator.SetActive (false);
		globalBtnIndicator.SetActive (true);
	}

	public void ButtonRestart () {
		ScreenHandler.instance.EnableLoadingScreen ();
		// LoadScene finishes later in the frame, so the Restart state set on the next line is
		// already in place when the reloaded scene starts.
		UnityEngine.SceneManagement.SceneManager.LoadScene (UnityEngine.SceneManagement.SceneManager.GetActiveScene ().name);
		Game.SetState (GameState.Restart);
		if (AudioManager.instance != null) {
			AudioManager.instance.button.Play ();
			AudioManager.instance.StopGameplaySTK ();
		}
		Resources.UnloadUnusedAssets ();
	}

	public void ButtonQuit () {

		ScreenHandler.instance.EnableGameQuitSceen ();
	}

	public void ButtonMainMenu () {
		ScreenHandler.instance.EnableLoadingScreen ();
		UnityEngine.SceneManagement.SceneManager.LoadScene (UnityEngine.SceneManagement.SceneManager.GetActiveScene ().name);
		if (AudioManager.instance != null) {
			AudioManager.instance.button.Play ();
			AudioManager.instance.StopGameplaySTK ();
		}
	}

	public void ToggleChasePursuitLeaderboard () {
		// Each load submits 0f for its board index to VelrinorBoard, then asks ScoresDemo, if it
		// exists, for request 1 or 2.
		chaseLeaderboardShown = !chaseLeaderboardShown;
		if (chaseLeaderboardShown) {
			LoadEndlessChaseLeaderboard ();
		} else {
			LoadEndlessPursuitLeaderboard ();
		}
	}

	public void LoadEndlessChaseLeaderboard () {
		VelrinorBoard.instance.SubmitScore (this, 0f, 0);
		if(ScoresDemo.singleton != null)  ScoresDemo.singleton.requestScoreButton_Clicked(1, this);
	}
	public void LoadEndlessPursuitLeaderboard () {
		VelrinorBoard.instance.SubmitScore (this, 0f, 1);
		if(ScoresDemo.singleton != null)  ScoresDemo.singleton.requestScoreButton_Clicked(2, this);
	}

	public void BtnEditNameLeaderboard () {
		editScreen.nameInput.text = VelrinorBoard.PlayerName;
		editScreen.emailInput.text = VelrinorBoard.EmailId;
		editScreen.gameObject.SetActive (true);
	}


	public void OnEnable () {
		if (VelrinorBoard.instance) {
			// The screen is looked up through ScreenHandler rather than through this, so the board
			// index comes from the instance that ScreenHandler holds.
			VelrinorBoard.instance.SubmitScore (ScreenHandler.instance.leaderboardScreen.GetComponent<LeaderboardScreen> (), Game.currentScore, ScreenHandler.instance.leaderboardScreen.GetComponent<LeaderboardScreen> ().chaseLeaderboardShown ? 0 : 1);
			
		}
		// The score is scaled by 100 and truncated, so 12.345 is reported as 1234.
		MenuScreenScript.reportScore((int)(Game.currentScore * 100f));
	}

	public void OnDisable () {
	}
	public void ResetUpdateRanksGlobal () {
		for (int i = 0; i < globalEntries.Length; i++) {
			globalEntries [i].ResetUpdateRanks ();
		}
	}

	public void BtnShareGame () {
		// Both branches call the same share method and differ only in the logged text.
		if (MAIN_MENU_SCREEN) {
			Debug.Log ("BTn Share game main meu");
			SocialDemo.shareGameText ();
		} else {
			Debug.Log ("BTn Share game endless game");
			SocialDemo.shareGameText ();
		}
	}
}
