/*
 * Base for tutorial steps. OnEnter pauses or resumes the app per m_isStop and sets touch to
 * m_isTouchSkip; OnSkip advances at once when m_isSkip is set.
 */
using UnityEngine;

public abstract class KTutorialData
{
	public int m_stepIdx;

	public bool m_isStop;
	public bool m_isSkip;
	public bool m_isTouchSkip;

	public bool m_isError;

	protected KTutorialData()
	{
	}

	public virtual void OnEnter()
	{
		//Stop
		if (m_isStop)
		{
			KMonoSingleton<KApp>.Instance.Pause();
		}
		else
		{
			KMonoSingleton<KApp>.Instance.Execute();
		}

		KMonoSingletonGeneratable<KGUI>.Instance.SetActiveTouch(m_isTouchSkip);
	}

	public void OnSkip()
	{
		if (m_isSkip)
		{
			KMonoSingletonGeneratable<KTutorialManager>.Instance.ImmediateNext();
		}
	}

	public virtual void OnExit()
	{
	}
}
