// Stand-in for the Unity engine (UnityEngine.Component, Behaviour, MonoBehaviour): component access, enabled, Invoke, coroutines. Not the real engine.
using System.Collections;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject m_GameObject;
		// lifecycle state kept by EngineLoop
		internal bool m_Awoken;
		internal bool m_EnableSent;
		internal bool m_Started;

		public GameObject gameObject { get { return m_GameObject; } }
		public Transform transform { get { return m_GameObject.m_Transform; } }

		internal override string GetNameInternal() { return m_GameObject != null ? m_GameObject.name : ""; }
		internal override void SetNameInternal(string value) { if (m_GameObject != null) m_GameObject.name = value; }

		// enabled state as seen by the lifecycle (Behaviour overrides)
		internal virtual bool IsEnabledInternal { get { return true; } }

		// engine-side hooks for built-in components
		internal virtual void OnEngineCreated() { }
		internal virtual void OnEngineAwake() { }
		internal virtual void OnEngineEnable() { }
		internal virtual void OnEngineDisable() { }
		internal virtual void OnEngineDestroy() { }

		public T GetComponent<T>() { return m_GameObject.GetComponent<T>(); }
		public T GetComponentInChildren<T>() { return m_GameObject.GetComponentInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>() { return m_GameObject.GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return m_GameObject.GetComponentsInChildren<T>(includeInactive); }

		public void SendMessage(string methodName) { m_GameObject.SendMessage(methodName); }
	}

	public class Behaviour : Component
	{
		internal bool m_Enabled = true;

		public bool enabled
		{
			get { return m_Enabled; }
			set
			{
				if (m_Enabled == value) return;
				m_Enabled = value;
				if (m_Destroyed || m_GameObject == null) return;
				if (value) EngineLoop.Activate(this);
				else EngineLoop.Deactivate(this, false);
			}
		}

		internal override bool IsEnabledInternal { get { return m_Enabled; } }
	}

	public class MonoBehaviour : Behaviour
	{
		internal override void OnEngineAwake() { Messages.Send(this, "Awake"); }
		internal override void OnEngineEnable() { Messages.Send(this, "OnEnable"); }
		internal override void OnEngineDisable() { Messages.Send(this, "OnDisable"); }
		internal override void OnEngineDestroy() { Messages.Send(this, "OnDestroy"); }

		// ---- Invoke (scaled time, by method name) ----
		public void Invoke(string methodName, float time)
		{
			EngineLoop.AddInvoke(this, methodName, time, -1f);
		}

		// ---- coroutines ----
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (routine == null)
			{
				Debug.LogError("StartCoroutine: routine is null");
				return null;
			}
			if (m_GameObject == null || !m_GameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
				return null;
			}
			return EngineLoop.StartCoroutine(this, routine, null);
		}

		public void StopAllCoroutines() { EngineLoop.StopAllCoroutines(this); }
	}
}
