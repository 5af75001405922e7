// Stand-in for the Unity engine (UnityEngine.AudioSource, AudioClip, AudioListener): no sound; play state follows the simulated unscaled clock. Not the real engine.
using System;

namespace UnityEngine
{
	public enum AudioRolloffMode
	{
		Logarithmic = 0,
		Linear = 1,
		Custom = 2
	}

	public enum AudioClipLoadType
	{
		DecompressOnLoad = 0,
		CompressedInMemory = 1,
		Streaming = 2
	}

	public enum AudioDataLoadState
	{
		Unloaded = 0,
		Loading = 1,
		Loaded = 2,
		Failed = 3
	}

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
		public int samples { get { return (int)(m_Length * frequency); } }
		public AudioClipLoadType loadType { get { return AudioClipLoadType.DecompressOnLoad; } }
		public AudioDataLoadState loadState { get { return AudioDataLoadState.Loaded; } }
		public bool preloadAudioData { get { return true; } }
		public bool LoadAudioData() { return true; }
		public bool UnloadAudioData() { return true; }
		public bool GetData(float[] data, int offsetSamples) { return true; }
		public bool SetData(float[] data, int offsetSamples) { return true; }

		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			AudioClip c = new AudioClip(name, frequency > 0 ? (float)lengthSamples / frequency : 0f);
			c.frequency = frequency;
			c.channels = channels;
			return c;
		}
	}

	public class AudioBehaviour : Behaviour
	{
	}

	public sealed class AudioListener : AudioBehaviour
	{
		public static float volume = 1f;
		public static bool pause;
	}

	// isPlaying is true from Play until Stop/Pause, or, for a non-loop source, until clip.length of unscaled time has passed.
	public sealed class AudioSource : AudioBehaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public float pitch = 1f;
		public bool mute;
		public bool loop;
		public bool playOnAwake = true;
		public float priority = 128;
		public float panStereo;
		public float spatialBlend;
		public float dopplerLevel = 1f;
		public float minDistance = 1f;
		public float maxDistance = 500f;
		public AudioRolloffMode rolloffMode = AudioRolloffMode.Logarithmic;
		public bool ignoreListenerPause;
		public bool ignoreListenerVolume;
		public bool bypassEffects;
		public bool bypassListenerEffects;
		public bool bypassReverbZones;
		public float reverbZoneMix = 1f;
		public float spread;

		[NonSerialized] bool m_Playing;
		[NonSerialized] bool m_Paused;
		[NonSerialized] double m_StartTime;      // unscaled time the clip (re)started from position 0
		[NonSerialized] double m_PausedAt;       // position when paused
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

		public bool isVirtual { get { return false; } }

		public void Play()
		{
			PlayAt(Now);
		}

		public void Play(ulong delay)
		{
			PlayAt(Now + delay / 44100.0);
		}

		public void PlayDelayed(float delay)
		{
			PlayAt(Now + Math.Max(0f, delay));
		}

		public void PlayScheduled(double time)
		{
			PlayAt(Math.Max(Now, time));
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

		public void PlayOneShot(AudioClip clip) { PlayOneShot(clip, 1f); }

		public void PlayOneShot(AudioClip clip, float volumeScale)
		{
			if (clip == null) return;
			m_OneShotEnd = Math.Max(m_OneShotEnd, Now + clip.length);
		}

		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { PlayClipAtPoint(clip, position, 1f); }

		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume)
		{
			if (clip == null) return;
			GameObject go = new GameObject("One shot audio");
			go.transform.position = position;
			AudioSource s = go.AddComponent<AudioSource>();
			s.playOnAwake = false;
			s.clip = clip;
			s.volume = volume;
			s.Play();
			Object.Destroy(go, clip.length);
		}

		public void Stop()
		{
			m_Playing = false;
			m_Paused = false;
			m_OneShotEnd = -1;
		}

		public void Pause()
		{
			if (!MainPlaying) return;
			m_PausedAt = Now - m_StartTime;
			m_Paused = true;
		}

		public void UnPause()
		{
			if (!m_Paused) return;
			m_StartTime = Now - m_PausedAt;
			m_Paused = false;
		}

		// playback position in seconds
		public float time
		{
			get
			{
				if (!m_Playing || m_PlayingClip == null) return 0f;
				double pos = m_Paused ? m_PausedAt : Now - m_StartTime;
				if (pos < 0) return 0f;
				double len = m_PlayingClip.length;
				if (loop && len > 0) pos %= len;
				else if (pos > len) pos = len;
				return (float)pos;
			}
			set
			{
				if (m_Paused) m_PausedAt = value;
				else m_StartTime = Now - value;
			}
		}

		public int timeSamples
		{
			get { return (int)(time * (clip != null ? clip.frequency : 44100)); }
			set { time = (float)value / (clip != null ? clip.frequency : 44100); }
		}
	}
}
