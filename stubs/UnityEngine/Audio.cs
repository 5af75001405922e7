// Stand-in for the Unity engine (UnityEngine.AudioSource, AudioClip, AudioListener): no sound; play state follows the simulated unscaled clock. Not the real engine.
using System;

namespace UnityEngine
{
	public sealed class AudioClip : Object
	{
		float m_Length;

		// stand-in ctor: a clip of that name lasting `length` seconds
		public AudioClip(string name, float length)
		{
			this.name = name;
			m_Length = length;
			frequency = 44100;
			channels = 1;
		}

		public float length { get { return m_Length; } }
		public int frequency { get; private set; }
		public int channels { get; private set; }
	}

	public class AudioBehaviour : Behaviour
	{
	}

	public sealed class AudioListener : AudioBehaviour
	{
		public static float volume = 1f;
		public static bool pause;
	}

	// isPlaying is true from Play until Stop, or, for a non-loop source, until clip.length of unscaled time has passed.
	public sealed class AudioSource : AudioBehaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public float pitch = 1f;
		public bool mute;
		public bool loop;
		public bool playOnAwake = true;

		[NonSerialized] bool m_Playing;
		[NonSerialized] bool m_Paused;
		[NonSerialized] double m_StartTime;      // unscaled time the clip (re)started from position 0
		[NonSerialized] double m_OneShotEnd = -1;
		[NonSerialized] AudioClip m_PlayingClip;

		static double Now { get { return Time.s_UnscaledTime; } }

		internal override void OnEngineEnable()
		{
			if (playOnAwake && clip != null) Play();
		}

		internal override void OnEngineDisable()
		{
			m_Playing = false;
			m_Paused = false;
			m_OneShotEnd = -1;
		}

		bool MainPlaying
		{
			get
			{
				if (!m_Playing || m_Paused || m_PlayingClip == null) return false;
				if (loop) return true;
				return Now < m_StartTime + m_PlayingClip.length - 1e-9;
			}
		}

		public bool isPlaying
		{
			get { return MainPlaying || (!m_Paused && Now < m_OneShotEnd - 1e-9); }
		}

		public void Play()
		{
			PlayAt(Now);
		}

		public void PlayDelayed(float delay)
		{
			PlayAt(Now + Math.Max(0f, delay));
		}

		void PlayAt(double start)
		{
			if (!enabled || m_GameObject == null || !m_GameObject.activeInHierarchy)
			{
				Debug.LogWarning("Can not play a disabled audio source");
				return;
			}
			m_PlayingClip = clip;
			m_Playing = clip != null;
			m_Paused = false;
			m_StartTime = start;
		}

		public void Stop()
		{
			m_Playing = false;
			m_Paused = false;
			m_OneShotEnd = -1;
		}
	}
}
