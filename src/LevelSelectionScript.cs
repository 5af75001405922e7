/*
 * Runs a level-selection panel that slides a board holder sideways between three missions,
 * numbered 0 to 2. The arrow buttons change currentMission, hide the arrow that has reached its
 * end, and shift a target x by 850 units, while Update eases the holder toward that target every
 * frame. The component publishes itself through a static instance that Awake sets and OnDestroy
 * clears, and it hides the main menu as soon as it wakes. The play button loads the Gameplay
 * scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LevelSelectionScript : MonoBehaviour {
	public static LevelSelectionScript instance;
	public int currentMission = 0;
	public Button rightBtn;
	public Button leftBtn;
	public Transform areaBoardHolder;
	Vector3 target;

	[Header ("Color Schemes")]
	public Color lockedLevelColor;
	public Color currentLevelColor;
	public Color unlockedLevelColor;

	private void Awake () {
		instance = this;
		ScreenHandler.instance.mainMenuScreen.gameObject.SetActive (false);
		// The starting target equals the current position, so the holder stays still until an
		// arrow is pressed.
		target = areaBoardHolder.localPosition;
	}



	void Update () {
		// At 3400 units per second, one 850-unit step takes a quarter of a second, and MoveTowards
		// never overshoots the target.
		areaBoardHolder.localPosition = Vector3.MoveTowards (areaBoardHolder.localPosition, target, 3400f * Time.deltaTime);
	}

	public void BtnSettingScreen () {
	}

	public void BtnGarageScreen () {
		gameObject.SetActive (false);
		AudioManager.instance.button.Play ();

	}

	public void BtnLeaderboardScreen () {
		Debug.Log ("leader board");
		AudioManager.instance.button.Play ();

	}

	public void BtnPlayGame () {

		ScreenHandler.instance.EnableLoadingScreen ();
		SceneManager.LoadScene ("Gameplay", LoadSceneMode.Single);
		Game.SetState (GameState.Restart);
		AudioManager.instance.button.Play ();
		Resources.UnloadUnusedAssets ();
	}

	public void BtnStoreScreen () {
		ScreenHandler.instance.EnableStoreScreen ();
		gameObject.SetActive (false);
		AudioManager.instance.button.Play ();

	}

	public void OnBackButtonPressed () {
		// The main menu comes back only if it was the screen open before this one.
		if (Game.lastScreen == GameScreens.Menu) {
			ScreenHandler.instance.EnableMainMenuScreen ();
		}
		gameObject.SetActive (false);
		AudioManager.instance.button.Play ();
	}

	public void RightBtn () {
		// Mission 2 is the last one; each step right lowers the target x by 850, so going from
		// mission 0 at x 0 to mission 1 moves the target to -850.
		if (currentMission < 2) {
			currentMission++;
			leftBtn.gameObject.SetActive (true);
			MoveHouse (-850);
			if (currentMission == 2) {
				rightBtn.gameObject.SetActive (false);
			}
			AudioManager.instance.button.Play ();
		}
	}

	public void LeftBtn () {
		if (currentMission > 0) {
			currentMission--;
			rightBtn.gameObject.SetActive (true);
			MoveHouse (850);
			if (currentMission == 0) {
				leftBtn.gameObject.SetActive (false);
			}
			AudioManager.instance.button.Play ();
		}
	}
	void MoveHouse (float mOffSet) {
		target.x += mOffSet;
	}
	private void OnDestroy () {
		instance = null;
	}
}
