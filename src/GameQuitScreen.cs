using UnityEngine;

/// <summary>
/// Quit dialog: Yes quits, No closes it.
/// </summary>
public class GameQuitScreen : MonoBehaviour {
	public void BtnYes () {
		Application.Quit ();
	}

	public void BtnNo () {
		gameObject.SetActive (false);
	}
}
