// Stand-in for the Unity engine (UnityEngine.Events): UnityAction and UnityEvent with runtime listeners. Not the real engine.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);
	public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

	[Serializable]
	public abstract class UnityEventBase
	{
		internal List<Delegate> m_Listeners = new List<Delegate>();

		protected void AddDelegate(Delegate d) { if (d != null) m_Listeners.Add(d); }

		protected Delegate[] Snapshot() { return m_Listeners.ToArray(); }

		// for Instantiate: a clone gets its own event with the same listeners
		internal UnityEventBase CloneEvent()
		{
			UnityEventBase copy = (UnityEventBase)MemberwiseClone();
			copy.m_Listeners = new List<Delegate>(m_Listeners);
			return copy;
		}
	}

	[Serializable]
	public class UnityEvent : UnityEventBase
	{
		public void AddListener(UnityAction call) { AddDelegate(call); }

		public void Invoke()
		{
			foreach (Delegate d in Snapshot()) ((UnityAction)d)();
		}
	}

	[Serializable]
	public class UnityEvent<T0> : UnityEventBase
	{
		public void Invoke(T0 arg0)
		{
			foreach (Delegate d in Snapshot()) ((UnityAction<T0>)d)(arg0);
		}
	}
}
