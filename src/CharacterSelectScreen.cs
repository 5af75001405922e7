using UnityEngine;

/// <summary>
/// Character select panel, opened from the main menu.
/// </summary>
public class CharacterSelectScreen : MonoBehaviour {
	public void OnBackButtonPressed () {
		ScreenHandler.instance.EnableMainMenuScreen ();
		gameObject.SetActive (false);
		AudioManager.instance.button.Play ();
	}
}
