using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// In-run HUD (on ScreenHandler.gameplayScreen): score and star labels, the resume countdown and
/// the pause button.
/// </summary>
public class HudScreen : MonoBehaviour {
	public static HudScreen instance;
	public Text resumeTimeLabel;
	public Color[] counterColors;
	public Text gameStarsLabel;
	public Text scoreLabel;
	public TextMesh scoreTextMesh;
	public GameObject bestScoreEffect;

	private void Awake () {
		instance = this;
	}

	public void ActivateBestScoreEffect () {
		if (bestScoreEffect != null)
			bestScoreEffect.SetActive (true);
	}

	public void BtnPause () {
		RenderingEngine.rdrEngine.pauseGamebutton ();
	}

	private void OnDestroy () {
		instance = null;
	}
}
