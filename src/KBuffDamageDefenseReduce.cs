/*
 * Whenever the owning unit takes damage, places a DamageDefReduce debuff on that same unit,
 * passing on both configured values for a fixed duration. It has no timer or stat change of its
 * own.
 */
using UnityEngine;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;


public class KBuffDamageDefenseReduce : KBuff
{
	public KBuffDamageDefenseReduce() : base() 
	{}
	
	public override void	Init( KUnit unit , float durationTime , List<ObscuredFloat> value ) 
	{
		m_type			= eBUFF_TYPE.DamageDefenseReduce;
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




	//	내가 맞았을때
	public override float OnDamage( int ID , int level , float damage ) 
	{
		// Needs at least two configured values; they are copied in order into a new list for the
		// debuff.
		List<ObscuredFloat>		value		= new List<ObscuredFloat>();
		value.Add( m_values[0] );
		value.Add( m_values[1] );

		float					durationTime	= DEFINE.BUFF_FIXED_TIME_1;
		
		m_unit.AgentBuff.AddDebuff( eBUFF_TYPE.DamageDefReduce , m_unit , durationTime , value , false );

		return 0.0f;
	}

}
