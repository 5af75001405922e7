using UnityEngine;

/// <summary>
/// Pause panel; Resume goes through RenderingEngine, which resumes whichever game is paused.
/// </summary>
public class PauseScreen : MonoBehaviour {
	public void BtnResume () {
		RenderingEngine.rdrEngine.ResumeGameButton ();
	}
}
