/*
 * Shows the local achievement list: on each enable, listText is rebuilt with one line per
 * achievement, its name followed by "unlocked" or "locked". Names are paired by index with
 * ScoresDemo.achievementsCompleted, stopping at the shorter of the two arrays. Back reopens the
 * main menu, hides this screen and plays the button sound.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Local achievement list (used when Play Games is not signed in).
/// </summary>
public class AchievementScreen : MonoBehaviour {
	public static string[] achievementNames = { "Real Ninja", "Lighting Fast Buddha", "Buddha", "Global Rank One" };
	public Text listText;

	private void OnEnable () {
		string list = string.Empty;
		for (int i = 0; i < ScoresDemo.achievementsCompleted.Length && i < achievementNames.Length; i++) {
			list += achievementNames [i] + (ScoresDemo.achievementsCompleted [i] ? ": unlocked" : ": locked") + "\n";
		}
		listText.text = list;
	}

	public void OnBackButtonPressed () {
		ScreenHandler.instance.EnableMainMenuScreen ();
		gameObject.SetActive (false);
		AudioManager.instance.button.Play ();
	}
}
