// Stand-in for the Unity engine's yield instructions: Coroutine handles, WaitForSeconds (scaled time), WaitForEndOfFrame, AsyncOperation (done at once) and CustomYieldInstruction.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class YieldInstruction
	{
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour m_owner;
		internal IEnumerator m_routine;
		/// <summary>The method name when started by name; StopCoroutine(string) stops only these.</summary>
		internal string m_name;
		internal bool m_done;
		/// <summary>What the routine last yielded.</summary>
		internal object m_wait;
		internal float m_resumeTime;
		internal int m_stepFrame;
		/// <summary>Coroutines waiting for this one to finish.</summary>
		internal List<Coroutine> m_waiters;

		internal Coroutine()
		{
		}
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float m_seconds;

		public WaitForSeconds(float seconds)
		{
			m_seconds = seconds;
		}
	}

	public sealed class WaitForEndOfFrame : YieldInstruction
	{
	}

	public class AsyncOperation : YieldInstruction
	{
		public bool isDone
		{
			get { return true; }
		}
	}

	/// <summary>
	/// Run as a nested routine: it waits a frame at a time while keepWaiting is true.
	/// </summary>
	public abstract class CustomYieldInstruction : IEnumerator
	{
		public abstract bool keepWaiting { get; }

		public object Current
		{
			get { return null; }
		}

		public bool MoveNext()
		{
			return keepWaiting;
		}

		public virtual void Reset()
		{
		}
	}
}
