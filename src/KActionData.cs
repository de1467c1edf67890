/*
 * Base for timed sequence steps: the controller calls OnStart once scaled time reaches m_time,
 * then polls OnFinish.
 */
using UnityEngine;
using System.Collections.Generic;

using System;

public abstract class KActionData
{
	[NonSerialized]
	public Dictionary<int, KActionHeader>	m_headers;
	public KActor							m_actor;
	public string							m_pathAction;
	
	public bool 		m_complete;
	
	public float 		m_time;					// 발동 시간
	public float		m_playSpeed = 1.0f;

	#region 추상 함수
	public abstract void OnStart( KActor actor );
	#endregion
	
	/// <summary>
	/// Returning false keeps the step in the controller's active list.
	/// </summary>
	public virtual bool OnFinish()		// 동작 완료 처리
	{
		return true;
	}	
}
