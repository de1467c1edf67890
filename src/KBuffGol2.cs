/*
 * Holds the settings for a Restorative buff and, when OnEvent fires, adds one to its own unit,
 * passing its grade first and its values after it.
 */
using UnityEngine;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;


public class KBuffGol2 : KBuff
{
	public KBuffGol2() : base() 
	{}
	
	public override void	Init( KUnit unit , float durationTime , List<ObscuredFloat> value ) 
	{
		m_type			= eBUFF_TYPE.Gol2;
		
		base.Init( unit , durationTime , value );
	}
	







	public override void		OnActive()
	{
	}


	public override void		Tick() 
	{
		if( m_infinity ) return;

		if( m_active == false )
		{
			return;
		}
		
		m_durationTime		-= KTime.deltaTime;
		

		if( m_durationTime <= 0.0f )
		{
			m_active	= false;
		}

	}


	public override void	OnDeative() 
	{
	}



	public override void OnEvent()
	{
		List<ObscuredFloat>		value		= new List<ObscuredFloat>();
		// KBuffRestorative.Init expects the grade as value[0] and removes it before storing the
		// remaining values.
		value.Add( (int)m_buffGrade );
		for( int i=0; i<m_values.Count; ++i )
		{
			value.Add( m_values[i] );
		}

		float		durationTime		= DEFINE.BUFF_FIXED_TIME_1;
		// Grade 3 doubles the fixed duration; it is also the grade at which Restorative adds
		// critical chance and critical damage.
		if( m_buffGrade == 3 ) durationTime	*= 2.0f;

		m_unit.AgentBuff.AddBuff( eBUFF_TYPE.Restorative , m_unit , durationTime , value , false );
	}

	
}
