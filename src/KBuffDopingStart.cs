/*
 * Holds the settings for Doping and, when OnEvent fires, adds a Doping buff to its own unit. Its
 * own duration counts down only when it is not infinite.
 */
using UnityEngine;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;


public class KBuffDopingStart : KBuff
{
	public KBuffDopingStart() : base() 
	{}
	
	public override void	Init( KUnit unit , float durationTime , List<ObscuredFloat> value ) 
	{
		m_type			= eBUFF_TYPE.DopingStart;
		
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
		// The grade goes first because KBuffDoping.Init reads and removes value[0] as its grade;
		// the remaining entries follow in order.
		value.Add( (int)m_buffGrade );
		for( int i=0; i<m_values.Count; ++i )
		{
			value.Add( m_values[i] );
		}

		float		durationTime		= DEFINE.BUFF_FIXED_TIME_1;
		// Grade 2 doubles the fixed duration, the same grade at which KBuffDoping adds critical
		// damage.
		if( m_buffGrade == 2 ) durationTime	*= 2.0f;

		m_unit.AgentBuff.AddBuff( eBUFF_TYPE.Doping , m_unit , durationTime , value , false );


	}


	
}
