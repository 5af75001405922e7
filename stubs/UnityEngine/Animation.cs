// Stand-in for the Unity engine (UnityEngine.Animation, AnimationClip, Animator, ParticleSystem): nothing moves; play state follows scaled time and clip lengths. Not the real engine.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum PlayMode
	{
		StopSameLayer = 0,
		StopAll = 4
	}

	public sealed class AnimationClip : Object
	{
		public float length = 1f;
		public float frameRate = 60f;
		public WrapMode wrapMode = WrapMode.Default;
		public bool legacy = true;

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
		public AnimationClip clip { get { return m_Clip; } }
		public float length { get { return m_Clip != null ? m_Clip.length : 0f; } }
		public float speed { get; set; } = 1f;
		public float weight { get; set; } = 1f;
		public bool enabled { get { return m_Playing; } set { m_Playing = value; } }
		public WrapMode wrapMode { get; set; }
		public float time
		{
			get { return m_Playing ? (float)(Time.s_Time - m_Start) * speed : 0f; }
			set { m_Start = Time.s_Time - value / (speed == 0f ? 1f : speed); }
		}
		public float normalizedTime
		{
			get { return length > 0f ? time / length : 0f; }
			set { time = value * length; }
		}
	}

	public sealed class Animation : Behaviour, IEnumerable
	{
		public AnimationClip clip;
		public bool playAutomatically = true;
		public WrapMode wrapMode = WrapMode.Default;
		public bool animatePhysics;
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

		public void RemoveClip(string clipName) { States.Remove(clipName); }
		public void RemoveClip(AnimationClip clip) { if (clip != null) States.Remove(clip.name); }
		public int GetClipCount() { return States.Count; }
		public AnimationClip GetClip(string name) { AnimationState s; return States.TryGetValue(name, out s) ? s.m_Clip : null; }

		public AnimationState this[string name]
		{
			get { AnimationState s; return States.TryGetValue(name, out s) ? s : null; }
		}

		public IEnumerator GetEnumerator() { return new List<AnimationState>(States.Values).GetEnumerator(); }

		public bool Play() { return clip != null && Play(clip.name); }
		public bool Play(PlayMode mode) { return Play(); }
		public bool Play(string animation, PlayMode mode) { return Play(animation); }

		public bool Play(string animation)
		{
			AnimationState s;
			if (animation == null || !States.TryGetValue(animation, out s))
			{
				Debug.LogWarning("The animation state " + animation + " could not be played because it couldn't be found!\nPlease attach an animation clip with the name '" + animation + "' or call this function only for existing animations.");
				return false;
			}
			foreach (AnimationState other in States.Values) other.m_Playing = false;
			s.m_Playing = true;
			s.m_Start = Time.s_Time;
			return true;
		}

		public void CrossFade(string animation) { Play(animation); }
		public void CrossFade(string animation, float fadeLength) { Play(animation); }
		public void CrossFade(string animation, float fadeLength, PlayMode mode) { Play(animation); }
		public AnimationState PlayQueued(string animation) { Play(animation); return this[animation]; }

		public void Stop() { foreach (AnimationState s in States.Values) s.m_Playing = false; }
		public void Stop(string name) { AnimationState s = this[name]; if (s != null) s.m_Playing = false; }

		public void Rewind() { foreach (AnimationState s in States.Values) s.m_Start = Time.s_Time; }
		public void Rewind(string name) { AnimationState s = this[name]; if (s != null) s.m_Start = Time.s_Time; }
		public void Sample() { }

		static bool StatePlaying(AnimationState s)
		{
			if (!s.m_Playing) return false;
			if (s.wrapMode == WrapMode.Loop || s.wrapMode == WrapMode.PingPong || s.wrapMode == WrapMode.ClampForever) return true;
			return s.time < s.length;
		}

		public bool isPlaying
		{
			get
			{
				foreach (AnimationState s in States.Values) if (StatePlaying(s)) return true;
				return false;
			}
		}

		public bool IsPlaying(string name)
		{
			AnimationState s = this[name];
			return s != null && StatePlaying(s);
		}
	}

	public class RuntimeAnimatorController : Object
	{
	}

	public struct AnimatorStateInfo
	{
		internal int m_Hash;
		internal float m_Normalized;
		public bool IsName(string name) { return Animator.StringToHash(name) == m_Hash; }
		public int shortNameHash { get { return m_Hash; } }
		public int fullPathHash { get { return m_Hash; } }
		public float normalizedTime { get { return m_Normalized; } }
		public float length { get { return 1f; } }
		public bool loop { get { return false; } }
	}

	// Keeps parameters and the last state played; there are no state machines.
	public sealed class Animator : Behaviour
	{
		public RuntimeAnimatorController runtimeAnimatorController;
		public float speed = 1f;
		public bool applyRootMotion;
		[NonSerialized] readonly Dictionary<int, object> m_Params = new Dictionary<int, object>();
		[NonSerialized] int m_State;
		[NonSerialized] double m_StateStart;

		public static int StringToHash(string name) { return name == null ? 0 : name.GetHashCode(); }

		public void Play(string stateName) { Play(StringToHash(stateName), -1, 0f); }
		public void Play(string stateName, int layer) { Play(StringToHash(stateName), layer, 0f); }
		public void Play(string stateName, int layer, float normalizedTime) { Play(StringToHash(stateName), layer, normalizedTime); }
		public void Play(int stateNameHash) { Play(stateNameHash, -1, 0f); }
		public void Play(int stateNameHash, int layer) { Play(stateNameHash, layer, 0f); }

		public void Play(int stateNameHash, int layer, float normalizedTime)
		{
			m_State = stateNameHash;
			m_StateStart = Time.s_Time - normalizedTime;
		}

		public void CrossFade(string stateName, float normalizedTransitionDuration) { Play(stateName); }
		public void CrossFadeInFixedTime(string stateName, float fixedTransitionDuration) { Play(stateName); }

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
		{
			AnimatorStateInfo i = new AnimatorStateInfo();
			i.m_Hash = m_State;
			i.m_Normalized = (float)(Time.s_Time - m_StateStart) * speed;
			return i;
		}

		public void SetTrigger(string name) { m_Params[StringToHash(name)] = true; }
		public void SetTrigger(int id) { m_Params[id] = true; }
		public void ResetTrigger(string name) { m_Params[StringToHash(name)] = false; }
		public void ResetTrigger(int id) { m_Params[id] = false; }
		public void SetBool(string name, bool value) { m_Params[StringToHash(name)] = value; }
		public void SetBool(int id, bool value) { m_Params[id] = value; }
		public bool GetBool(string name) { return GetBool(StringToHash(name)); }
		public bool GetBool(int id) { object v; return m_Params.TryGetValue(id, out v) && v is bool && (bool)v; }
		public void SetFloat(string name, float value) { m_Params[StringToHash(name)] = value; }
		public void SetFloat(int id, float value) { m_Params[id] = value; }
		public float GetFloat(string name) { return GetFloat(StringToHash(name)); }
		public float GetFloat(int id) { object v; return m_Params.TryGetValue(id, out v) && v is float ? (float)v : 0f; }
		public void SetInteger(string name, int value) { m_Params[StringToHash(name)] = value; }
		public void SetInteger(int id, int value) { m_Params[id] = value; }
		public int GetInteger(string name) { return GetInteger(StringToHash(name)); }
		public int GetInteger(int id) { object v; return m_Params.TryGetValue(id, out v) && v is int ? (int)v : 0; }
		public void Rebind() { m_Params.Clear(); m_State = 0; }
		public void Update(float deltaTime) { }
	}

	public enum ParticleSystemStopBehavior
	{
		StopEmittingAndClear = 0,
		StopEmitting = 1
	}

	public struct MinMaxCurve
	{
		public float constant;
		public float constantMin;
		public float constantMax;
		public MinMaxCurve(float constant) { this.constant = constant; constantMin = constant; constantMax = constant; }
		public static implicit operator MinMaxCurve(float constant) { return new MinMaxCurve(constant); }
	}

	public struct MinMaxGradient
	{
		public Color color;
		public Color colorMin;
		public Color colorMax;
		public MinMaxGradient(Color color) { this.color = color; colorMin = color; colorMax = color; }
		public static implicit operator MinMaxGradient(Color color) { return new MinMaxGradient(color); }
	}

	// Plays from Play until Stop/Pause (or, if not looping, for its duration in scaled time).
	public sealed class ParticleSystem : Component
	{
		public struct MainModule
		{
			internal ParticleSystem m_System;
			public float duration { get { return m_System.m_Duration; } set { m_System.m_Duration = value; } }
			public bool loop { get { return m_System.m_Loop; } set { m_System.m_Loop = value; } }
			public bool playOnAwake { get { return m_System.m_PlayOnAwake; } set { m_System.m_PlayOnAwake = value; } }
			public MinMaxGradient startColor { get { return m_System.m_StartColor; } set { m_System.m_StartColor = value; } }
			public MinMaxCurve startSize { get { return m_System.m_StartSize; } set { m_System.m_StartSize = value; } }
			public MinMaxCurve startSpeed { get { return m_System.m_StartSpeed; } set { m_System.m_StartSpeed = value; } }
			public MinMaxCurve startLifetime { get { return m_System.m_StartLifetime; } set { m_System.m_StartLifetime = value; } }
			public float simulationSpeed { get { return m_System.m_SimulationSpeed; } set { m_System.m_SimulationSpeed = value; } }
			public int maxParticles { get { return m_System.m_MaxParticles; } set { m_System.m_MaxParticles = value; } }
		}

		internal float m_Duration = 5f;
		internal bool m_Loop = true;
		internal bool m_PlayOnAwake = true;
		internal MinMaxGradient m_StartColor = new MinMaxGradient(Color.white);
		internal MinMaxCurve m_StartSize = new MinMaxCurve(1f);
		internal MinMaxCurve m_StartSpeed = new MinMaxCurve(5f);
		internal MinMaxCurve m_StartLifetime = new MinMaxCurve(5f);
		internal float m_SimulationSpeed = 1f;
		internal int m_MaxParticles = 1000;
		[NonSerialized] bool m_Playing;
		[NonSerialized] bool m_Paused;
		[NonSerialized] double m_Start;
		[NonSerialized] double m_PausedAt;

		public MainModule main { get { MainModule m = new MainModule(); m.m_System = this; return m; } }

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

		public void Stop() { Stop(true); }
		public void Stop(bool withChildren) { Stop(withChildren, ParticleSystemStopBehavior.StopEmitting); }

		public void Stop(bool withChildren, ParticleSystemStopBehavior stopBehavior)
		{
			m_Playing = false;
			m_Paused = false;
			if (withChildren) foreach (ParticleSystem child in Children()) child.Stop(false, stopBehavior);
		}

		public void Clear() { }
		public void Clear(bool withChildren) { }
		public void Emit(int count) { }
		public void Simulate(float t) { }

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
				return m_Loop || Time.s_Time - m_Start < m_Duration;
			}
		}

		public bool isPaused { get { return m_Paused; } }
		public bool isStopped { get { return !isPlaying && !m_Paused; } }
		public bool isEmitting { get { return isPlaying; } }
		public bool IsAlive() { return isPlaying; }
		public bool IsAlive(bool withChildren) { return isPlaying; }
		public int particleCount { get { return 0; } }

		public float time
		{
			get { return m_Paused ? (float)m_PausedAt : isPlaying ? (float)(Time.s_Time - m_Start) : 0f; }
			set { m_Start = Time.s_Time - value; }
		}
	}

	public sealed class ParticleSystemRenderer : Renderer
	{
	}
}
