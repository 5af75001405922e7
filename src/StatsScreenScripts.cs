/*
 * Fills the six stat labels from Game's running totals each time the panel is enabled, so the
 * figures are fresh on every opening, and the back button returns to the main menu.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Lane-run stats: the all-time, day and session bests and averages (averages as
/// PathsMoveX.billBoardLogic works them out).
/// </summary>
public class StatsScreenScripts : MonoBehaviour {
	public Text allTimeBestText;
	public Text dayBestText;
	public Text sessionBestText;
	public Text allTimeAvgText;
	public Text dayAvgText;
	public Text sessionAvgText;

	private void OnEnable () {
		// Each average uses integer division, so it truncates: a day total of 250 over 3 games
		// shows 83. A count of zero or below shows 0 instead of dividing by zero.
		int DayAvgScore = Game.dayTotalGamesPlayed <= 0 ? 0 : Game.dayTotalScore / Game.dayTotalGamesPlayed;
		int SessionAvgScore = Game.sessionTotalGamesPlayed <= 0 ? 0 : Game.sessionTotalScore / Game.sessionTotalGamesPlayed;
		int AllTimeAvgScore = Game.gamesPlayed <= 0 ? 0 : Game.allTimeTotalScore / Game.gamesPlayed;
		allTimeBestText.text = Game.highScore.ToString ();
		dayBestText.text = Game.dayBestScore.ToString ();
		sessionBestText.text = Game.sessionBestScore.ToString ();
		allTimeAvgText.text = AllTimeAvgScore.ToString ();
		dayAvgText.text = DayAvgScore.ToString ();
		sessionAvgText.text = SessionAvgScore.ToString ();
	}

	/// <summary>
	/// The main menu is enabled before this panel deactivates, then the click sound plays.
	/// </summary>
	public void OnBackButtonPressed () {
		ScreenHandler.instance.EnableMainMenuScreen ();
		gameObject.SetActive (false);
		AudioManager.instance.button.Play ();
	}
}
