/*
 * Fades a CanvasGroup out: StartFading arms a timer, Update waits out the delay, eases alpha
 * toward zero and then deactivates the object, whose OnDisable restores full alpha and the ready
 * state for the next fade.
 */
using UnityEngine;

[RequireComponent(typeof (CanvasGroup))]
public class UIFaderScript : MonoBehaviour {	
	#region l Variables l
	internal CanvasGroup cg;
	
	internal int faderState = -1; // -1 = ready, 0 = fade will start, 1 = fading
	private bool canMove;
	private float fadeSpeed = 1.5f;
	private float delay = 1;
	private float startTime;
	#endregion
	

	#region l Functions l
	void Awake()
	{
		cg = gameObject.GetComponent<CanvasGroup>();
		canMove = false;
		gameObject.SetActive(false);
		faderState = -1;
	}
	
	void Update ()
	{
		if (faderState == 1) {
			// Each frame removes a fraction fadeSpeed * deltaTime of the remaining alpha (1.5 *
			// 0.02 = 3% at 50 fps), so alpha never reaches zero unaided and the threshold below
			// ends the fade.
			cg.alpha = Mathf.Lerp(cg.alpha, 0f, fadeSpeed * Time.deltaTime);
			if (cg.alpha <= 0.005f) {
				cg.alpha = 0f;
				gameObject.SetActive(false);
			}
		}
		// Start fading
		if (faderState == 0 && Time.time - startTime > delay)
		{
			faderState = 1;
		}
	}
	
	void OnDisable()
	{
		// Resetting here leaves the fader ready to show at full opacity the next time it is
		// activated.
		cg.alpha = 1f;
		canMove = false;
		faderState = -1;
	}
	
	public void StartFading()
	{
		canMove = true;
		startTime = Time.time;
		faderState = 0;
	}	
	#endregion
}
