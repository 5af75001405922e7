/*
 * Tweens localScale from fromScale to toScale over duration seconds of fixed time, shaped by
 * curve. The Play methods set the start point, the delta and a zeroed progress, and FixedUpdate
 * advances the tween. The delayed variants first wait startDelay seconds of real time, which is
 * unaffected by timeScale. On completion, onFinished or onReverseFinish fires depending on
 * direction. Start uses the undelayed PlayForward, so startDelay does not apply there.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class UITweenScale : MonoBehaviour {
	#region l Variables l
	// UITween Scale Settings
	protected RectTransform myTransform;
	protected Vector3 startVector;
	protected Vector3 deltaVector;
	protected float stepCount;

	public float startDelay = 1f;
	public float duration = 1f;

	public Vector3 fromScale;
	public Vector3 toScale;
	public AnimationCurve curve;
	public bool playOnStart = true;

	protected bool isForward;
	protected bool isReversed;
	private bool startRecordTime;

	public UnityEvent onFinished;
	public UnityEvent onReverseFinish;

	private float startTime;
	#endregion


	#region l Functions l
	void Awake()
	{
		// Cache RectTransform
		myTransform = transform.GetComponent<RectTransform>();

		// Applying fromScale immediately shows the start state on the first frame; if fromScale is
		// left at zero, the element starts collapsed.
		myTransform.localScale = fromScale;
	}

	// Use this for initialization
	void Start ()
	{
		if (playOnStart)
			PlayForward();
	}
	
	void FixedUpdate ()
	{
		// Record real-time if we're on a start timer delay
		if (startRecordTime && ! isForward)
		{
			float timeSinceStartup = (Time.realtimeSinceStartup - startTime);
			
			// Elapsed real time is checked only while the tween waits; once isForward is set, this
			// branch stops running.
			if(timeSinceStartup > startDelay)
				isForward = true;
		}

		// Don't tween anything
		if (! isForward)
			return;

		float deltaTime = Time.fixedDeltaTime;
		// Progress grows by 1/duration per second. With duration 0.5 and a 0.02 fixed step, each
		// step adds 0.04 and the tween ends after 25 steps. A duration of 0 gives an infinite
		// increment that Clamp01 turns into 1, so the tween finishes in one step.
		stepCount += deltaTime * (1 / duration);
		stepCount = Mathf.Clamp01(stepCount);

		Vector3 v = myTransform.localScale;
		// The curve's output scales the delta, so curve values outside 0 to 1 overshoot or
		// undershoot the target scale.
		v = startVector + (deltaVector * curve.Evaluate(stepCount));
		myTransform.localScale = v;

		// On completion the tween stops without resetting, so the final scale stays in place.
		if(stepCount >= 1f)
		{
			isForward = false;
			startRecordTime = false;

			// isReversed chooses which event fires, so exactly one of the two fires per finished
			// tween.
			if(isReversed && onReverseFinish != null)
			{
				onReverseFinish.Invoke();
			}

			if(onFinished != null && !isReversed)
			{
				onFinished.Invoke();
			}
		}
	}

	internal void PlayForward() {
		// Cache RectTransform
		myTransform = transform.GetComponent<RectTransform>();
		
		myTransform.localScale = fromScale;
		
		startVector = fromScale;
		isForward = true;
		isReversed = false;
		stepCount = 0;
		deltaVector = toScale - startVector;
	}
	
	internal void PlayReverse()
	{
		// The reverse starts at once and snaps from the current scale to toScale on the next fixed
		// step.
		isForward = true;
		startVector = toScale;
		deltaVector = fromScale - startVector;
		stepCount = 0;
		isReversed = true;
	}
	
	public void PlayForwardDelayed()
	{
		// Cache RectTransform
		myTransform = transform.GetComponent<RectTransform>();

		myTransform.localScale = fromScale;

		startVector = fromScale;
		isForward = false;
		startRecordTime = true;
		isReversed = false;
		startTime = Time.realtimeSinceStartup;
		stepCount = 0;
		deltaVector = toScale - startVector;
	}

	public void PlayReverseDelayed()
	{
		// Waits startDelay real seconds before running from toScale back to fromScale.
		isForward = false;
		startRecordTime = true;
		isReversed = false;
		startTime = Time.realtimeSinceStartup;
		startVector = toScale;
		deltaVector = fromScale - startVector;
		stepCount = 0;
		isReversed = true;
	}
	#endregion	
}
