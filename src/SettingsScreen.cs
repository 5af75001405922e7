/*
 * Runs the settings panel, where each toggle keeps a state of 1 or -1 and places its knob at x =
 * 20 times that state, so flipping the sign slides the knob between 20 and -20. Only the music
 * toggle is stored, through Game.musicMuted and Game.SaveMusicStatus; the accelerometer, invert
 * and quality states live only in this component and start at 1. On enable it plays the frame
 * tween and computes a position for ScoresDemo's Google Plus button. The social buttons open
 * external pages or the rate dialog.
 */
using UnityEngine;
using UnityEngine.UI;

public class SettingsScreen : MonoBehaviour {
	public static SettingsScreen instance;

	public RectTransform musicBtn;
	public RectTransform AccBtn;
	public RectTransform invertControlBtn;
	public RectTransform qualityBtn;
	public Image googlePlusButtonPosition;
	public UITweenPosition frame;

	int musicBtnState = 1;
	int accBtnState = 1;
	int invertBtnState = 1;
	int qualityBtnState = 1;

	private void Awake () {
		instance = this;
	}

	void Start () {
		// Game.musicMuted is used directly as the knob sign, so it must be 1 or -1; a 0 would park
		// the knob at x 0, where every later toggle leaves it.
		musicBtnState = Game.musicMuted;
		musicBtn.anchoredPosition = new Vector2 (20 * musicBtnState, 0);
		AccBtn.anchoredPosition = new Vector2 (20 * accBtnState, 0);
		invertControlBtn.anchoredPosition = new Vector2 (20 * invertBtnState, 0);
		qualityBtn.anchoredPosition = new Vector2 (20 * qualityBtnState, 0);
	}

	private void OnEnable () {
		if (frame) {
			frame.PlayForwardDelayed ();

		}

		if (ScoresDemo.singleton != null) {
			ScoresDemo.positionGPlus = googlePlusButtonPosition.rectTransform.position;
			// Moves the point 32 scaled units left and mirrors y about the root's y position: with
			// root y 540, scale 1 and button y 900, y becomes 540 * 2 - 900 - 32 = 148.
			ScoresDemo.positionGPlus.x = googlePlusButtonPosition.rectTransform.position.x - 32 * googlePlusButtonPosition.rectTransform.root.transform.localScale.x;
			ScoresDemo.positionGPlus.y = googlePlusButtonPosition.rectTransform.root.transform.position.y * 2 - googlePlusButtonPosition.rectTransform.position.y - 32 * googlePlusButtonPosition.rectTransform.root.transform.localScale.y;
			ScoresDemo.singleton.GooglePlusUpdate (true);
		}
	
	}

	public void OnBackButtonPressed () {
		ScreenHandler.instance.EnableMainMenuScreen ();
		gameObject.SetActive (false);
		AudioManager.instance.button.Play ();
	}

	public void BtnDisableSettingsScreen () {
		// Only plays the frame tween backwards; the panel itself stays active.
		frame.PlayReverse();
	}

	public void BtnShareGame () {
		SocialDemo.shareGameText ();
	}

	public void ToggleAccelerometerButton () {
		accBtnState *= -1;
		AccBtn.anchoredPosition = new Vector2 (20 * accBtnState, 0);
		AudioManager.instance.button.Play ();
	}

	public void ToggleMusicButton () {
		// Flips the state, applies it to the audio and saves it through Game.SaveMusicStatus, the
		// only toggle whose value is stored.
		musicBtnState *= -1;
		musicBtn.anchoredPosition = new Vector2 (20 * musicBtnState, 0);
		Game.musicMuted = musicBtnState;
		AudioManager.instance.MuteUnmuteAudio ();
		AudioManager.instance.button.Play ();
		Game.SaveMusicStatus ();
	}

	public void ToggleInvertSettingButton () {
		invertBtnState *= -1;
		invertControlBtn.anchoredPosition = new Vector2 (20 * invertBtnState, 0);
		AudioManager.instance.button.Play ();
	}

	public void ToggleQualitySettingButton () {
		qualityBtnState *= -1;
		qualityBtn.anchoredPosition = new Vector2 (20 * qualityBtnState, 0);
		AudioManager.instance.button.Play ();
	}

	public void BtnFacebook () {
		AudioManager.instance.button.Play ();
		Application.OpenURL("https://www.facebook.com/examplestudiopage");
	}

	public void BtnTwitter () {
		AudioManager.instance.button.Play ();
		Application.OpenURL("https://twitter.com/examplestudio");
	}

	public void BtnRateGame () {
		RateGameHotfoot.RateNowStatic ();
	}
	public void BtnMoreGames(){
		AudioManager.instance.button.Play ();

		string url = string.Empty;
		url="https://play.google.com/store/search?q=pub:EXAMPLESTUDIO";
		Application.OpenURL(url);
	}
	private void OnDestroy () {
		instance = null;
	}

	public void OnDisable () {
	}
}
