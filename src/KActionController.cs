/*
 * Plays one KActionSequence for an actor: Tick starts each entry once scaled time passes its
 * m_time, then keeps it active until OnFinish returns true. In a looping sequence, finished
 * entries are queued again once nothing is pending or active. Init must come before Load, because
 * Load uses the actor.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class KActionController
{
	
	KActor						m_actor				;
	KActionSequence				m_actionSeq			;
	float						m_actionAccumTime	;
	bool 						m_cancel			;	
	int 						m_loopCount			;	
	
	/// <summary>
	/// Holds started entries that are waiting for OnFinish; m_loopActions keeps the finished ones
	/// for the next loop pass.
	/// </summary>
	List< KActionData > 		m_activeActions = new List< KActionData >();
	List< KActionData > 		m_loopActions = new List< KActionData >();					
	
	bool 						m_play = true 		;
	
	public bool Init( KActor actor )
	{
		this.m_actor = actor;
		
		return true;
	}

	public void Play()
	{
		m_play = true;
	}

	public void Stop()
	{
		m_play = false;
	}

	// 재설정
	public void Clear()
	{
		this.m_actionSeq = null;
		this.m_activeActions.Clear();
		this.m_loopActions.Clear();
	}

	// 최종단계까지만 진행
	public void Cancel()
	{
		m_cancel = true;
		
		// Turning loop off lets the sequence end at its complete entry instead of replaying.
		if(m_actionSeq != null)
			m_actionSeq.m_loop = false;
	}	
	
	public bool lsCancel()
	{
		return m_cancel;
	}	
	
	public bool IsContainSeq( string name )
	{
		// Needs a loaded sequence; m_actionSeq is null after Clear.
		return m_actionSeq.m_path.Contains( name );
	}
	
	public bool IsActive()
	{
		if( m_actionSeq == null )
			return false;
		
		return true;	
	}
	
	public void Load( int index, string name ,float playSpeed = 1.0f )
	{
		m_actor.RemoveAllSound();
		
		// Index 3 with name "Attack" gives "ActionData/3/3_Attack".
		string path = KString.Format( "ActionData/{0}/{1}_{2}", index, index, name );
		
		Load( path, playSpeed );
	
		// Only this overload resets the cancel flag and the loop count.
		m_cancel = false;
		m_loopCount = 0;

	}
	
	
	public void Load( string path, float playSpeed )
	{
		this.Clear();		

		m_actionSeq = new KActionSequence();
		m_actionSeq.m_playSpeed = playSpeed;
		m_actionSeq.Load( path );
		
		m_actionAccumTime = 0.0f;
	}
	
	public int GetLoopCount()
	{
		return m_loopCount;
	}
	
	public void SetSequcenceSpeed( float speed )
	{
		if(m_actionSeq == null)
			return;
		
		m_actionSeq.m_playSpeed = speed;
	}

	// 업데이트 하기
	public void Tick(float scale)
	{	
		if( m_play == false ) return;
		if( m_actionSeq == null ) return;
		
		float deltaTime = KTime.deltaTime;
		// Example: a delta of 0.02 × play speed 1.5 × scale 2 adds 0.06 seconds.
		deltaTime *= m_actionSeq.m_playSpeed * scale;
		m_actionAccumTime += deltaTime;
		
		int max = m_actionSeq.m_datas.Count;
		// Walking backward keeps RemoveAt from shifting entries not yet visited.
		for(int i = max-1; i > -1; i--)
		{
			KActionData actionData = m_actionSeq.m_datas[i];
			if(m_actionAccumTime < actionData.m_time)
				continue;

			if(m_cancel)
			{
				if(actionData.m_complete)
				{
					// Clear nulls the sequence, so active entries are dropped without any further
					// OnFinish checks.
					this.Clear();
					return;
				}
			}
			else if( actionData.m_complete		//	마지막 동작
				 && false == m_actionSeq.m_loop)
			{
				this.Clear();
				return;
			}
	
			// 삭제하고
			m_actionSeq.m_datas.RemoveAt( i );
			
			// 시작시킨다
			actionData.m_pathAction = m_actionSeq.m_path;
			// These are set before OnStart, which may read them, as KActionAnimation does with
			// m_playSpeed.
			actionData.m_playSpeed = m_actionSeq.m_playSpeed;			
			actionData.OnStart( m_actor );
			
			// active에 넣는다
			m_activeActions.Add( actionData );
		}
		
		UpdateActiveAction();
	}
	
	// 액티브된 액션데이터 업데이트
	void UpdateActiveAction()
	{
		int max = m_activeActions.Count;
		for( int i = max -1; i > -1; i--)
		{
			KActionData actionData = m_activeActions[i];
			// The base OnFinish returns true, so such entries finish in the same tick they start.
			if(!actionData.OnFinish()) continue;
			
			// 삭제한다
			m_activeActions.RemoveAt( i );

			// 루프 체크
			if( m_actionSeq.m_loop )
			{
				// 루프 동작은 
				m_loopActions.Add( actionData );
			}
		}
		
		//sequence loop!!!!! condition check
		if( m_activeActions.Count == 0 && m_actionSeq.m_datas.Count == 0 )
		{
			// This block also runs without looping: nothing is re-added, yet the timer resets and
			// m_loopCount grows.
			for( int i = 0; i < m_loopActions.Count; ++i )
			{
				KActionData actionData = m_loopActions[ i ];
				m_actionSeq.m_datas.Add( actionData );
			}
			
			m_actionAccumTime = 0.0f;
			m_loopCount += 1;
			
			m_loopActions.Clear();
		}
	}	
}
