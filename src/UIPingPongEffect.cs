/*
 * Oscillates the object's local position along the chosen axes. Start records the rest position
 * and the swing width, then each Update either advances the ping-pong offset or snaps the object
 * back to rest. In DelayedContinous mode, playing toggles on and off: first after a random whole 1
 * to 3 seconds, then every delay seconds.
 */
using UnityEngine;


public class UIPingPongEffect : MonoBehaviour
{
	public enum EffectType
	{
		Continous,
		DelayedContinous
	}

    public bool xAxis = true;
    public bool yAxis = false;

    public  float speed = 0.5F;
	public	float delay;

	public	float maxPos			= 5;
	public	float minPos			= 2;

	private bool isPlaying			= false;

	private float pingPongTime;
	private float startTime;
	private float deltaScale		= 0;

	public	EffectType	effectType;

	private Vector2 startPosition;

	void Update()
	{
		// Start playing again if delay is DelayedContinous
		if (effectType == EffectType.DelayedContinous && Time.time > startTime)
		{
			isPlaying = !isPlaying;
			startTime = Time.time + delay;
		}

		if (isPlaying)
		{
			pingPongTime 			+=	Time.deltaTime * speed;
			// The offset runs from minPos to minPos + |maxPos - minPos|. With the defaults 2 and 5
			// it swings between 2 and 5 units from the start position, so the object never passes
			// back through its rest point while minPos is positive.
			float pingPongScale = minPos + Mathf.PingPong (pingPongTime, deltaScale);

			transform.localPosition = new Vector3(xAxis ? startPosition.x + pingPongScale : transform.localPosition.x,
			                                      yAxis ? startPosition.y + pingPongScale : transform.localPosition.y,
			                                      transform.localPosition.z);
		}
		else
		{
			transform.localPosition = new Vector3(xAxis ? startPosition.x : transform.localPosition.x,
			                                      yAxis ? startPosition.y : transform.localPosition.y,
			                                      transform.localPosition.z);
			// Clearing the time makes every new play phase start again at the minPos offset.
			pingPongTime						= 0;
		}
	}

	void Start()
	{
		deltaScale = Mathf.Abs (maxPos - minPos);

		// Continous
		if (effectType == EffectType.Continous)
			isPlaying		= true;

		// Delayed Start
		else
		{
			isPlaying		= false;
			// The int overload of Random.Range excludes its upper bound, so the first toggle comes
			// after 1, 2 or 3 seconds.
			startTime		= Time.time + Random.Range(1, 4);
		}
		startPosition = transform.localPosition;
	}
}
