using System.Collections.Generic;

namespace PelveVio
{
	/// <summary>
	/// A pool of reusable objects: Allocate hands out a free one (or a new one) after Initialize,
	/// Free calls Uninitialize and keeps it for the next Allocate. Safe to use from several threads.
	/// </summary>
	public class ObjPool<T> where T : class, IPoolableObject, new()
	{
		private Stack<T> m_free = new Stack<T>();

		public T Allocate()
		{
			T obj = null;
			lock (m_free)
			{
				if (m_free.Count > 0)
				{
					obj = m_free.Pop();
				}
			}
			if (obj == null)
			{
				obj = new T();
			}
			obj.Initialize();
			return obj;
		}

		public void Free(T obj)
		{
			obj.Uninitialize();
			lock (m_free)
			{
				m_free.Push(obj);
			}
		}
	}

	/// <summary>
	/// The shared pools. PacketWriter takes its SendBuffer from sendBufferPool when it is given none.
	/// </summary>
	public static class ObjPoolMgr
	{
		public static ObjPool<SendBuffer> sendBufferPool = new ObjPool<SendBuffer>();
	}
}
