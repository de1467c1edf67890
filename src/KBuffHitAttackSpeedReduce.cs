/*
 * On each hit by the owning unit, adds an AttackSpeedReduce debuff carrying both configured values
 * for a fixed duration.
 */
using UnityEngine;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;


public class KBuffHitAttackSpeedReduce : KBuff
{
	public KBuffHitAttackSpeedReduce() : base() 
	{}
	
	public override void	Init( KUnit unit , float durationTime , List<ObscuredFloat> value ) 
	{
		m_type			= eBUFF_TYPE.HitAttackSpeedReduce;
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
		// A null hit unit stops the call, so no debuff is added.
		if( unit == null ) return;

		// The two config values pass through unchanged as the AttackSpeedReduce debuff's values.
		List<ObscuredFloat>		value		= new List<ObscuredFloat>();
		value.Add( m_values[0] );
		value.Add( m_values[1] );

		float					durationTime	= DEFINE.BUFF_FIXED_TIME_1;
		
		m_unit.AgentBuff.AddDebuff( eBUFF_TYPE.AttackSpeedReduce , m_unit , durationTime , value , false );
	}

}
