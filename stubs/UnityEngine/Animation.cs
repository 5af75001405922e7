// Stand-in for the Unity engine (UnityEngine.Animation, AnimationClip, ParticleSystem): nothing moves; play state follows scaled time and clip lengths. Not the real engine.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class AnimationClip : Object
	{
		public float length = 1f;
		public WrapMode wrapMode = WrapMode.Default;

		public AnimationClip() { name = ""; }

		// stand-in ctor: a clip of that name lasting `length` seconds
		public AnimationClip(string name, float length)
		{
			this.name = name;
			this.length = length;
		}
	}

	public sealed class AnimationState
	{
		internal AnimationClip m_Clip;
		internal double m_Start;
		internal bool m_Playing;

		public string name { get; internal set; }
		public float length { get { return m_Clip != null ? m_Clip.length : 0f; } }
		public float speed { get; set; } = 1f;
		public WrapMode wrapMode { get; set; }
		public float time
		{
			get { return m_Playing ? (float)(Time.s_Time - m_Start) * speed : 0f; }
			set { m_Start = Time.s_Time - value / (speed == 0f ? 1f : speed); }
		}
	}

	public sealed class Animation : Behaviour, IEnumerable
	{
		public AnimationClip clip;
		public bool playAutomatically = true;
		public WrapMode wrapMode = WrapMode.Default;
		[NonSerialized] Dictionary<string, AnimationState> m_States;

		Dictionary<string, AnimationState> States
		{
			get
			{
				if (m_States == null)
				{
					m_States = new Dictionary<string, AnimationState>();
					if (clip != null) AddClip(clip, clip.name);
				}
				return m_States;
			}
		}

		internal override void OnEngineEnable()
		{
			if (playAutomatically && clip != null) Play();
		}

		internal override void OnEngineDisable() { Stop(); }

		public void AddClip(AnimationClip clip, string newName)
		{
			AnimationState s = new AnimationState();
			s.m_Clip = clip;
			s.name = newName;
			s.wrapMode = clip.wrapMode != WrapMode.Default ? clip.wrapMode : wrapMode;
			States[newName] = s;
		}

		public AnimationState this[string name]
		{
			get { AnimationState s; return States.TryGetValue(name, out s) ? s : null; }
		}

		public IEnumerator GetEnumerator() { return new List<AnimationState>(States.Values).GetEnumerator(); }

		public bool Play() { return clip != null && Play(clip.name); }

		public bool Play(string animation)
		{
			AnimationState s;
			if (animation == null || !States.TryGetValue(animation, out s))
			{
				Debug.LogWarning("The animation state " + animation + " could not be played because it couldn't be found!\nPlease attach an animation clip with the name '" + animation + "' or call this function only for existing animations.");
				return false;
			}
			// Every other state is stopped here, whatever its layer, where Unity's Play by default
			// stops only states in the same layer.
			foreach (AnimationState other in States.Values) other.m_Playing = false;
			s.m_Playing = true;
			s.m_Start = Time.s_Time;
			return true;
		}

		public void Stop() { foreach (AnimationState s in States.Values) s.m_Playing = false; }

		static bool StatePlaying(AnimationState s)
		{
			if (!s.m_Playing) return false;
			if (s.wrapMode == WrapMode.Loop || s.wrapMode == WrapMode.PingPong || s.wrapMode == WrapMode.ClampForever) return true;
			return s.time < s.length;
		}

		public bool IsPlaying(string name)
		{
			AnimationState s = this[name];
			return s != null && StatePlaying(s);
		}
	}

	// Plays from Play until Pause (or, if not looping, for its duration in scaled time).
	public sealed class ParticleSystem : Component
	{
		internal float m_Duration = 5f;
		internal bool m_Loop = true;
		internal bool m_PlayOnAwake = true;
		[NonSerialized] bool m_Playing;
		[NonSerialized] bool m_Paused;
		[NonSerialized] double m_Start;
		[NonSerialized] double m_PausedAt;

		internal override void OnEngineEnable()
		{
			if (m_PlayOnAwake) Play();
		}

		internal override void OnEngineDisable()
		{
			m_Playing = false;
			m_Paused = false;
		}

		public void Play() { Play(true); }

		public void Play(bool withChildren)
		{
			if (m_Paused) { m_Start = Time.s_Time - m_PausedAt; m_Paused = false; }
			else if (!isPlaying) m_Start = Time.s_Time;
			m_Playing = true;
			if (withChildren) foreach (ParticleSystem child in Children()) child.Play(false);
		}

		public void Pause() { Pause(true); }

		public void Pause(bool withChildren)
		{
			if (isPlaying) { m_PausedAt = Time.s_Time - m_Start; m_Paused = true; }
			if (withChildren) foreach (ParticleSystem child in Children()) child.Pause(false);
		}

		List<ParticleSystem> Children()
		{
			List<ParticleSystem> list = new List<ParticleSystem>();
			foreach (ParticleSystem p in GetComponentsInChildren<ParticleSystem>(true)) if (!ReferenceEquals(p, this)) list.Add(p);
			return list;
		}

		public bool isPlaying
		{
			get
			{
				if (!m_Playing || m_Paused) return false;
				// A non-looping system stops at its duration here, while in Unity isPlaying stays
				// true until its last particles die.
				return m_Loop || Time.s_Time - m_Start < m_Duration;
			}
		}
	}
}
