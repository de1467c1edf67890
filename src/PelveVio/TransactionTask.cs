namespace PelveVio
{
	/// <summary>
	/// One request/reply exchange with a server. The constructor gives the task its Id and queues it
	/// with TransactionTaskManager; the subclass sets its own fields, then calls
	/// TransactionTaskManager.Next(), which starts the task once no other task is waiting for a
	/// reply. Start sends the request (carrying Id as its taskId); every reply with head 1 and this
	/// Id goes to Execute, and the first ER_Done ends the task (Success, Close, then the next task).
	/// </summary>
	public abstract class TransactionTask
	{
		private uint					m_id;
		private string					m_name;

		/// <summary>
		/// Milliseconds to wait for the reply before the manager reports a stall; 0 waits for ever.
		/// </summary>
		private int						m_timeout;

		/// <summary>
		/// The manager's clock when the wait began; m_timeStamped is false until the manager first
		/// sees the started task.
		/// </summary>
		private ulong					m_startTime;
		private bool					m_timeStamped;

		private bool					m_started;

		/// <summary>
		/// How many times the wait for this task's reply has run out. KNetwork.Tick asks the user
		/// once it is above 2, and sets it back to 0.
		/// </summary>
		public int						m_retryCount;

		/// <summary>
		/// A task that waits for its reply for ever.
		/// </summary>
		protected TransactionTask() : this(0)
		{
		}

		/// <summary>
		/// A task whose wait for the reply counts as stalled after timeout milliseconds.
		/// </summary>
		protected TransactionTask(int timeout)
		{
			m_timeout = timeout;
			m_name = GetType().Name;
			m_id = TransactionTaskManager.Instance.Add(this);
		}

		/// <summary>
		/// The transaction id: sent as the request's taskId and returned in the reply header.
		/// </summary>
		public uint Id
		{
			get { return m_id; }
		}

		public void SetName(string name)
		{
			m_name = name;
		}

		/// <summary>
		/// Called by the manager with its StartCode; the overrides check the code, call this, then
		/// send the request. Starting again (after a reconnect) begins a new wait.
		/// </summary>
		public virtual void Start(int code)
		{
			m_started = true;
			m_timeStamped = false;
		}

		public virtual void Success()
		{
			m_retryCount = 0;
		}

		public virtual void Error()
		{
		}

		public abstract ETransactionResult Execute(ushort protocol, ref PacketReader reader);

		/// <summary>
		/// Takes the task out of the manager; the nets call it after Success.
		/// </summary>
		public void Close()
		{
			TransactionTaskManager.Instance.Remove(this);
		}

		/// <summary>
		/// True when the task has waited longer than its timeout by the clock value now. The first
		/// call after a start only records now as the start of the wait.
		/// </summary>
		internal bool IsTimeOut(ulong now)
		{
			if (!m_started || m_timeout <= 0)
			{
				return false;
			}
			if (!m_timeStamped)
			{
				ResetTime(now);
				return false;
			}
			return now > m_startTime && now - m_startTime > (ulong)m_timeout;
		}

		/// <summary>
		/// Begins a new wait from the clock value now.
		/// </summary>
		internal void ResetTime(ulong now)
		{
			m_startTime = now;
			m_timeStamped = true;
		}
	}
}
