/*
 * On each hit by the owning unit, a roll may add an AttackSpeedSec effect to that same unit,
 * carrying m_values[1] for a fixed duration.
 */
using UnityEngine;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;


public class KBuffHitAttackSpeedSec : KBuff
{
	public KBuffHitAttackSpeedSec() : base() 
	{}
	
	public override void	Init( KUnit unit , float durationTime , List<ObscuredFloat> value ) 
	{
		m_type			= eBUFF_TYPE.HitAttackSpeedSec;
		base.Init( unit , durationTime , value );
	}
	





	public override void		OnActive()
	{
		
	}
	



	








	public override void		Tick() 
	{
		
	}
	
	
	public override void	OnDeative() 
	{
		
		
	}




	//	타격했을때
	public override void 	OnHit( KUnit unit )
	{
		float percent				= Random.Range( 0 , 100 );
		
		// Rolls run from 0 to 99 and pass when they do not exceed m_values[0], so a value of 20
		// passes on 21 of 100 rolls.
		if( m_values[0] >= percent )
		{
			float					durationTime	= DEFINE.BUFF_FIXED_TIME_1;
			
			List<ObscuredFloat>		value			= new List<ObscuredFloat>();
			value.Add( m_values[1] );

			m_unit.AgentBuff.AddDebuff( eBUFF_TYPE.AttackSpeedSec , m_unit , durationTime , value , false );
		}
	}

}
