/*
 * SetPopup fills the labels, sets which buttons show and opens the panel; either button closes it,
 * and only the id that SetPopup stored decides whether another screen opens.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Two-button popup. Popup 541 (after Play Games sign-in) offers the leaderboard (Yes) or the
/// achievements (No).
/// </summary>
public class PopupScreen : MonoBehaviour {
	public Text messageLabel;
	public Text yesLabel;
	public Text noLabel;
	public GameObject yesBtn;
	public GameObject noBtn;
	/// <summary>
	/// Kept until the next SetPopup, so each button handler acts on the popup shown last.
	/// </summary>
	public int popupId;

	public void SetPopup (int id, string msg, bool showYes, bool showNo, string yes, string no) {
		popupId = id;
		messageLabel.text = msg;
		yesLabel.text = yes;
		noLabel.text = no;
		if (yesBtn != null)
			yesBtn.SetActive (showYes);
		if (noBtn != null)
			noBtn.SetActive (showNo);
		gameObject.SetActive (true);
	}

	public void yesButton () {
		gameObject.SetActive (false);
		if (popupId == 541)
			ScreenHandler.instance.EnableLeaderboardScreen ();
	}

	public void noButton () {
		gameObject.SetActive (false);
		if (popupId == 541)
			ScreenHandler.instance.enableAchievementUI ();
	}
}
