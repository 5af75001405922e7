/*
 * Pulses the object's uniform local scale between minScale and minScale + |maxScale - minScale|.
 * It either plays continuously from Start or alternates on and off phases of delay seconds, the
 * first switch coming after a random whole 1 to 3 seconds.
 */
using UnityEngine;


public class UIScaleEffect : MonoBehaviour
{
	public enum EffectType
	{
		Continous,
		DelayedContinous
	}


    public	float pingPongScale;
    public	float speed			= 0.5F;
	public	float delay;
	public	float maxScale		= 1.2F;
	public	float minScale		= 0.9F;

	private bool isPlaying		= false;

	private float pingPongTime;
	private float startTime;
	private float deltaScale	= 0;

	public	EffectType	effectType;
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
			pingPongScale	=	minScale + Mathf.PingPong (pingPongTime, deltaScale);

			transform.localScale = Vector3.one * pingPongScale;
		}
		else
		{
			// Off phases rest at scale 1, not at minScale, so with the defaults each new phase
			// jumps from 1 straight to about 0.9.
			transform.localScale	= Vector3.one;
			pingPongTime						= 0;
		}
	}

	void Start()
	{
		deltaScale = Mathf.Abs (maxScale - minScale);

		// Continous
		if (effectType == EffectType.Continous)
			isPlaying		= true;

		// Delayed Start
		else
		{
			isPlaying		= false;
			startTime		= Time.time + Random.Range(1, 4);
		}
	}
}
