/*
 * Drives a loading screen whose bar moves toward the percent given to SetLoadingPercent and
 * reports completion once the shown value reaches 100.
 */
using UnityEngine;

public class KLoadingWindow : KWindow
{
	eLOADING_STATE		m_state;
	UISlider			m_loadingBar;
	UILabel				m_tip;

	float				m_currentPer;
	float				m_targetPer;

	public KLoadingWindow()
	{
	}

	// Use this for initialization
	public override bool Init () 
	{
		base.Init();
		
		m_loadingBar = KUtil.FindComponentByName<UISlider>(this.gameObject,"loading_bar");
		m_tip = KUtil.FindComponentByName<UILabel>(this.gameObject,"tip");

		m_loadingBar.value = 0.0f;
		m_currentPer = 0.0f;

		m_tip.text = KString.Format("Tip. {0}", KMonoSingletonGeneratable<KDataManager>.Instance.GetTip());
		
		return true;
	}

	public bool IsComplete()
	{
		if(eLOADING_STATE.COMPLETE == m_state)
			return true;

		return false;
	}
	
	void Update () 
	{
		switch(m_state)
		{
		case eLOADING_STATE.PROGRESS:
			{
				if(m_currentPer < m_targetPer)
				{
					// Moves 100 percent per second, scaled by frame time, so a deltaTime of 0.02
					// adds 2. The value is capped at the target, and only reaching 100 sets
					// COMPLETE, so a target below 100 never completes.
					m_currentPer += (KTime.deltaTime * 100.0f);
					if(100.0f <= m_currentPer)
					{
						m_currentPer = 100.0f;
						m_state = eLOADING_STATE.COMPLETE;
					}
					else
					{
						if(m_currentPer >= m_targetPer)
							m_currentPer = m_targetPer;
					}
				}

				m_loadingBar.value = m_currentPer / 100;
			}
			break;
		}
	}

	public void SetLoadingPercent(float percent)
	{
		m_targetPer = percent;
	}


}
