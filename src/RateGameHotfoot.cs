using UnityEngine;

/// <summary>
/// Opens the store page to rate the game and remembers that the player did.
/// </summary>
public class RateGameHotfoot : MonoBehaviour {
	public static void RateNowStatic () {
		Application.OpenURL ("https://play.google.com/store/search?q=pub:EXAMPLESTUDIO");
		Game.ratedGame = 1;
		Game.SaveGameSettings ();
	}

	public void BtnRate () {
		RateNowStatic ();
		gameObject.SetActive (false);
	}
}
