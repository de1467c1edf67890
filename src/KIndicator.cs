using UnityEngine;
using PelveVio;

/// <summary>
/// Shows KGUI's network indicator while a transaction task waits for its reply.
/// </summary>
public class KIndicator : KMonoSingletonGeneratable<KIndicator>
{
	bool				m_active;
	TransactionTask		m_forcedTask;		// the waiting task whose indicator was forced off

	public void Init()
	{
		m_active = false;
		m_forcedTask = null;
	}

	public void Tick()
	{
		TransactionTask waiting = Singleton<TransactionTaskManager>.Instance.GetWaitingTransactionTask();

		// A forced hide lasts until that task stops waiting.
		if (null != m_forcedTask)
		{
			if (waiting == m_forcedTask)
				return;

			m_forcedTask = null;
		}

		SetActive(null != waiting);
	}

	/// <summary>
	/// Hides the indicator now (e.g. when the session is kicked) and keeps it hidden for the task
	/// that is waiting at this moment.
	/// </summary>
	public void ForcedDeactive()
	{
		m_forcedTask = Singleton<TransactionTaskManager>.Instance.GetWaitingTransactionTask();
		SetActive(false);
	}

	private void SetActive(bool active)
	{
		if (m_active == active)
			return;

		m_active = active;
		KMonoSingletonGeneratable<KGUI>.Instance.SetActiveIndicator(active, true);
	}
}
