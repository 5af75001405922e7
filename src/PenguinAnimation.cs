using UnityEngine;

/// <summary>
/// Plays the player's jump and idle clips on the Animation the scene gives it.
/// </summary>
public class PenguinAnimation : MonoBehaviour {
	public static PenguinAnimation instance;
	public Animation anim;
	public string jumpClip = "jump";
	public string idleClip = "idle";
	public string currentAnimation = string.Empty;

	private void Awake () {
		instance = this;
		if (anim == null)
			anim = GetComponentInChildren<Animation> ();
	}

	public void PlayJumpAnimation () {
		Play (jumpClip);
	}

	public void PlayIdleAnimation () {
		Play (idleClip);
	}

	void Play (string clip) {
		currentAnimation = clip;
		if (anim != null)
			anim.Play (clip);
	}

	private void OnDestroy () {
		instance = null;
	}
}
