using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

/// <summary>
/// Slides a RectTransform's anchoredPosition from fromPosition to toPosition over duration seconds,
/// shaped by curve, firing onFinished or onReverseFinish at the end.
/// </summary>
public class UITweenPosition : MonoBehaviour {
	#region l Variables l
	// UITween Settings
	protected RectTransform myTransform;
	protected Vector3 startVector;
	protected Vector3 deltaVector;
	protected float stepCount;

	public float startDelay = 1f;
	public float duration = 1f;

	public Vector3 fromPosition;
	public Vector3 toPosition;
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

		// If we don't have any starting position
		if (fromPosition == Vector3.zero) {
			fromPosition = myTransform.anchoredPosition;
		}
		// If we do have a starting position
		else
		{
			myTransform.anchoredPosition = fromPosition;
		}
	}

	// Use this for initialization
	void Start ()
	{
		if (playOnStart)
			PlayForwardDelayed();
	}
	
	void FixedUpdate ()
	{
		// Record real-time if we're on a start timer delay
		if (startRecordTime && ! isForward)
		{
			// Real time is used for the delay, so it still elapses when timeScale is zero.
			float timeSinceStartup = (Time.realtimeSinceStartup - startTime);
			
			if(timeSinceStartup > startDelay)
				isForward = true;
		}

		// Don't tween anything
		if (! isForward)
			return;

		float deltaTime = Time.fixedDeltaTime;
		// Advances in fixed steps; with duration 0.5 and fixedDeltaTime 0.02 each step adds 0.04,
		// finishing after 25 steps. A zero duration makes this infinite, and the clamp then ends
		// it on the first step.
		stepCount += deltaTime * (1 / duration);
		stepCount = Mathf.Clamp01(stepCount);

		Vector3 v = myTransform.anchoredPosition;
		// The curve output scales the whole delta, so values outside 0..1 overshoot past either
		// endpoint.
		v = startVector + (deltaVector * curve.Evaluate(stepCount));
		myTransform.anchoredPosition = v;

		if(stepCount >= 1f)
		{
			isForward = false;
			startRecordTime = false;

			// Only one of the two events fires per run, chosen by which direction was played.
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

	public void PlayForward() {
		// Cache RectTransform
		myTransform = transform.GetComponent<RectTransform>();

		// If we don't have any starting position
		if (fromPosition == Vector3.zero) {
			fromPosition = myTransform.anchoredPosition;
		}
		// If we do have a starting position
		else
		{
			myTransform.anchoredPosition = fromPosition;
		}

		startVector = fromPosition;
		isForward = true;
		isReversed = false;
		stepCount = 0;
		deltaVector = toPosition - startVector;
	}

	/// <summary>
	/// Starts immediately from toPosition without moving the transform first, so the first step
	/// jumps there.
	/// </summary>
	public void PlayReverse()
	{
		isForward = true;
		startVector = toPosition;
		deltaVector = fromPosition - startVector;
		stepCount = 0;
		isReversed = true;
	}

	public void PlayForwardDelayed()
	{
		// Cache RectTransform
		myTransform = transform.GetComponent<RectTransform>();

		// If we don't have any starting position
		if (fromPosition == Vector3.zero) {
			fromPosition = myTransform.anchoredPosition;
		}
		// If we do have a starting position
		else
		{
			myTransform.anchoredPosition = fromPosition;
		}

		startVector = fromPosition;
		isForward = false;
		startRecordTime = true;
		isReversed = false;
		startTime = Time.realtimeSinceStartup;
		stepCount = 0;
		deltaVector = toPosition - startVector;
	}

	public void PlayReverseDelayed()
	{
		// isReversed is set false and then true; only the last assignment holds.
		isForward = false;
		startRecordTime = true;
		isReversed = false;
		startTime = Time.realtimeSinceStartup;
		startVector = toPosition;
		deltaVector = fromPosition - startVector;
		stepCount = 0;
		isReversed = true;
	}

	internal void SetTransform()
	{
		myTransform.anchoredPosition = fromPosition;
		enabled = true;
	}
	#endregion	
}
