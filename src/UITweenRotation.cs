/*
 * Swings the object's local Y Euler angle around the value it had at Start, offset from minPos to
 * minPos + |maxPos - minPos| degrees. It plays continuously, or toggles on and off every delay
 * seconds after a random whole 1 to 3 seconds. When idle, it holds the original angle.
 */
using UnityEngine;

public class UITweenRotation : MonoBehaviour
{
	public enum EffectType
	{
		Continous,
		DelayedContinous
	}

	public bool	yAxis;
	public bool	xAxis = true;

	public float	speed	= 5;
	public float	delay;

	public float	maxPos	= 4;
	public float	minPos = -4;

	private bool	isPlaying		= false;

	private float 	pingPongTime;
	private float 	startTime;
	private float originalLocalEulerAngle;
	private float 	deltaScale;

	public	EffectType	effectType;

	private Vector2	startPosition;

	void Update()
	{
		// Start playing again if delay is DelayedContinous
		if (effectType == EffectType.DelayedContinous && Time.time > startTime)
		{
			// Each expiry flips between swinging and resting, so in delayed mode the on and off
			// phases both last delay seconds.
			isPlaying = !isPlaying;
			startTime = Time.time + delay;
		}

		if (isPlaying)
		{
			// Recomputed on every playing frame, so changes to maxPos or minPos made at runtime
			// take effect immediately.
			deltaScale = Mathf.Abs (maxPos - minPos);
			pingPongTime 				+= Time.deltaTime * speed;
			// With speed 5 and the default range of 8 degrees, PingPong has a period of 16 units
			// of time, so a full swing from -4 to 4 and back takes 3.2 seconds.
			float pingPongScale = minPos + Mathf.PingPong (pingPongTime, deltaScale);

			transform.localEulerAngles  = new Vector3(transform.localEulerAngles.x,
			                                          originalLocalEulerAngle + pingPongScale,
			                                          transform.localEulerAngles.z); 
		}
		else
		{
			transform.localEulerAngles  = new Vector3(transform.localEulerAngles.x,
			                                          originalLocalEulerAngle,
			                                          transform.localEulerAngles.z);
			pingPongTime						= 0;
		}
	}

	void Start()
	{
		// Caching the starting Y angle keeps every offset relative to the authored rotation rather
		// than to zero.
		originalLocalEulerAngle	= transform.localEulerAngles.y;
		deltaScale 				= Mathf.Abs (maxPos - minPos);

		// Continous
		if (effectType == EffectType.Continous)
			isPlaying		= true;

		// Delayed Start
		else
		{
			isPlaying		= false;
			startTime		= Time.time + Random.Range(1, 4);
		}
		startPosition			= transform.localPosition;
	}
}
