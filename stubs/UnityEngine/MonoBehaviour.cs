// Stand-in for the Unity engine's MonoBehaviour: message state (Awake/OnEnable/Start sent) and coroutines, run by EngineLoop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		internal bool m_awoken;
		internal bool m_enableSent;
		internal bool m_started;
		internal List<Coroutine> m_coroutines = new List<Coroutine>();

		public MonoBehaviour()
		{
		}

		public bool useGUILayout { get; set; }

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return EngineLoop.StartCoroutine(this, routine, null);
		}

		public Coroutine StartCoroutine(string methodName)
		{
			return StartCoroutine(methodName, null);
		}

		public Coroutine StartCoroutine(string methodName, object value)
		{
			MethodInfo m = EngineLoop.FindMethod(GetType(), methodName, value != null ? 1 : 0);
			if (m == null)
				m = EngineLoop.FindMethod(GetType(), methodName, value != null ? 0 : 1);
			if (m == null || !typeof(IEnumerator).IsAssignableFrom(m.ReturnType))
			{
				Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
				return null;
			}
			object[] args = m.GetParameters().Length == 1 ? new object[] { value } : null;
			IEnumerator routine;
			try
			{
				routine = (IEnumerator)m.Invoke(this, args);
			}
			catch (TargetInvocationException e)
			{
				EngineLoop.LogException(e.InnerException ?? e);
				return null;
			}
			return EngineLoop.StartCoroutine(this, routine, methodName);
		}

		public void StopCoroutine(string methodName)
		{
			foreach (Coroutine c in m_coroutines.ToArray())
				if (c.m_name == methodName)
					EngineLoop.StopCoroutine(c);
		}

		public void StopCoroutine(IEnumerator routine)
		{
			foreach (Coroutine c in m_coroutines.ToArray())
				if (c.m_routine == routine)
					EngineLoop.StopCoroutine(c);
		}

		public void StopCoroutine(Coroutine routine)
		{
			if (routine != null && routine.m_owner == this)
				EngineLoop.StopCoroutine(routine);
		}

		public void StopAllCoroutines()
		{
			foreach (Coroutine c in m_coroutines.ToArray())
				EngineLoop.StopCoroutine(c);
		}

		public void Invoke(string methodName, float time)
		{
			InvokeRepeating(methodName, time, -1f);
		}

		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			Coroutine c = StartCoroutine(CoInvoke(methodName, time, repeatRate));
			if (c != null)
				c.m_invoke = methodName;
		}

		public void CancelInvoke()
		{
			foreach (Coroutine c in m_coroutines.ToArray())
				if (c.m_invoke != null)
					EngineLoop.StopCoroutine(c);
		}

		public void CancelInvoke(string methodName)
		{
			foreach (Coroutine c in m_coroutines.ToArray())
				if (c.m_invoke == methodName)
					EngineLoop.StopCoroutine(c);
		}

		public bool IsInvoking(string methodName)
		{
			foreach (Coroutine c in m_coroutines)
				if (c.m_invoke == methodName && !c.m_done)
					return true;
			return false;
		}

		private IEnumerator CoInvoke(string methodName, float time, float repeatRate)
		{
			if (time > 0f)
				yield return new WaitForSeconds(time);
			else
				yield return null;
			while (true)
			{
				EngineLoop.Send(this, methodName);
				if (repeatRate < 0f)
					yield break;
				yield return new WaitForSeconds(repeatRate);
			}
		}

		public static void print(object message)
		{
			Debug.Log(message);
		}
	}
}
