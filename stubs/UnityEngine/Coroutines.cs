// Stand-in for the Unity engine (UnityEngine yield instructions): Coroutine, WaitForSeconds, CustomYieldInstruction, AsyncOperation. Not the real engine.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class YieldInstruction
	{
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour m_Owner;
		internal readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
		internal IEnumerator m_Routine;
		internal string m_MethodName;
		internal bool m_Done;
		// what the coroutine waits for
		internal object m_Wait;
		internal int m_WaitFrame;
		internal double m_WaitUntil;

		internal Coroutine() { }
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float m_Seconds;
		public WaitForSeconds(float seconds) { m_Seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction
	{
	}

	public abstract class CustomYieldInstruction : IEnumerator
	{
		public abstract bool keepWaiting { get; }
		public object Current { get { return null; } }
		public bool MoveNext() { return keepWaiting; }
		public virtual void Reset() { }
	}

	public class AsyncOperation : YieldInstruction
	{
		/// <summary>
		/// isDone is true from the start here, where Unity's stays false until the operation
		/// finishes.
		/// </summary>
		internal bool m_Done = true;
		public bool isDone { get { return m_Done; } }
	}
}
