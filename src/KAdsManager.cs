/*
 * Plays a Unity ad for one pending KTask at a time. ShowAD stores the task and Show starts the ad.
 * The result callback, or the not-ready branch, then runs DoSuccess or DoFailed and clears the
 * task.
 */
using System;
using UnityEngine;
using UnityEngine.Advertisements;

public class KTask
{
	public int m_ID;
	
	public System.Action DoSuccess
	{
		get;
		set;
	}
	public System.Action DoFailed
	{
		get;
		set;
	}
}

public class KAdsManager : KMonoSingletonGeneratable<KAdsManager>
{
	KTask m_currentTask;
	
	public bool IsPlay
	{
		get{ return (null != m_currentTask); }
	}
	
	public bool Init()
	{
		Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID");
		
		return true;
	}
	
	
	void OnAdsShowResultCallBack(ShowResult result)
	{
		if(null == m_currentTask)
			return;
		
		// Only Finished counts as success; any other result runs DoFailed when it is set.
		if(result == ShowResult.Finished)
		{
			m_currentTask.DoSuccess();
			m_currentTask = null;
		}
		else
		{
			if(null != m_currentTask.DoFailed)
			{
				m_currentTask.DoFailed();
			}
			m_currentTask = null;
		}
	}
	
	void Show()
	{
		if (Advertisement.IsReady())
		{
			var options = new ShowOptions();
			options.resultCallback = OnAdsShowResultCallBack;
			
			Advertisement.Show(null, options);
		}
		else
		{
			// When no ad is ready, the pending task is completed through DoSuccess without showing
			// an ad.
			KMonoSingletonGeneratable<KChattingManager>.Instance.AddDebugMessage("광고보기 준비가 되지 않았습니다.");
			if(null != m_currentTask)
			{
				KMonoSingletonGeneratable<KChattingManager>.Instance.AddDebugMessage("광고보기 완료");
				m_currentTask.DoSuccess();
				m_currentTask = null;
			}
		}
	}
	
	public void ShowAD(KTask task)
	{
		// A request made while another is pending is dropped, and neither of its callbacks runs.
		if(null != m_currentTask)
			return;
		
		m_currentTask = task;
		
		Show();
	}
}
