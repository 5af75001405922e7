using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Edits the leaderboard name and e-mail.
/// </summary>
public class LBEditScreen : MonoBehaviour {
	public InputField nameInput;
	public InputField emailInput;

	public void BtnSave () {
		VelrinorBoard.instance.updateNameEmailId (nameInput.text, emailInput.text);
		gameObject.SetActive (false);
	}

	public void BtnCancel () {
		gameObject.SetActive (false);
	}
}
