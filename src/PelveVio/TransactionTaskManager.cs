using System.Collections.Generic;

namespace PelveVio
{
	/// <summary>
	/// The one queue of transaction tasks shared by the front and host connections. Tasks run one at
	/// a time in the order they were made: Next() starts the oldest queued task when no task is
	/// waiting for its reply, and the nets call Next() again after a reply ends the waiting task.
	/// KNetwork.Tick calls Process with the clock in milliseconds to find a stalled task.
	/// </summary>
	public class TransactionTaskManager : Singleton<TransactionTaskManager>
	{
		/// <summary>
		/// While set, LowHostNet drops every transaction reply.
		/// </summary>
		public bool								m_checker;

		/// <summary>
		/// Set once the host connection has its cipher key (or a re-login went through); a stall
		/// drops the host connection only while it is set.
		/// </summary>
		public bool								m_isInitedNetwork;

		/// <summary>
		/// Set while the "retry?" dialog for a stalled task is open.
		/// </summary>
		public bool								m_waitorder;

		/// <summary>
		/// Made but not started yet, oldest first.
		/// </summary>
		private List<TransactionTask>			m_queue = new List<TransactionTask>();

		/// <summary>
		/// Started and waiting for its reply; null when none is.
		/// </summary>
		private TransactionTask					m_waitingTask;

		private uint							m_lastId;
		private int								m_startCode;

		/// <summary>
		/// The code the manager passes to TransactionTask.Start; the overrides send nothing when
		/// called with another value. It changes with every start.
		/// </summary>
		public int StartCode
		{
			get { return m_startCode; }
		}

		/// <summary>
		/// Queues a task made by its constructor and returns its Id.
		/// </summary>
		internal uint Add(TransactionTask task)
		{
			m_queue.Add(task);
			return ++m_lastId;
		}

		/// <summary>
		/// Takes a task out: the waiting task, or one still queued.
		/// </summary>
		internal void Remove(TransactionTask task)
		{
			if (m_waitingTask == task)
			{
				m_waitingTask = null;
			}
			else
			{
				m_queue.Remove(task);
			}
		}

		/// <summary>
		/// Starts the oldest queued task unless a task is waiting for its reply.
		/// </summary>
		public void Next()
		{
			if (m_waitingTask != null || m_queue.Count == 0)
			{
				return;
			}

			m_waitingTask = m_queue[0];
			m_queue.RemoveAt(0);
			++m_startCode;
			m_waitingTask.Start(m_startCode);
		}

		/// <summary>
		/// Starts the waiting task again, which sends its request again under the same Id (after a
		/// re-login on a new host connection); with no waiting task it starts the next one.
		/// </summary>
		public void ReStart()
		{
			if (m_waitingTask == null)
			{
				Next();
				return;
			}

			++m_startCode;
			m_waitingTask.Start(m_startCode);
		}

		/// <summary>
		/// The waiting task when its Id is id, otherwise null (a reply for a task that has ended).
		/// </summary>
		public TransactionTask GetTask(int id)
		{
			if (m_waitingTask != null && m_waitingTask.Id == (uint)id)
			{
				return m_waitingTask;
			}
			return null;
		}

		public TransactionTask GetWaitingTransactionTask()
		{
			return m_waitingTask;
		}

		/// <summary>
		/// now is a clock in milliseconds. Returns false when the waiting task has waited longer
		/// than its timeout: its m_retryCount goes up by one and a new wait begins, so the next
		/// false comes one timeout later. True otherwise.
		/// </summary>
		public bool Process(ulong now)
		{
			if (m_waitingTask == null)
			{
				return true;
			}

			if (m_waitingTask.IsTimeOut(now))
			{
				++m_waitingTask.m_retryCount;
				m_waitingTask.ResetTime(now);
				return false;
			}
			return true;
		}
	}
}
