/*
 * Each time the owning unit lands a hit, gives that unit an AttackSpeed buff with both configured
 * values for a fixed duration. This happens at most once per application tick.
 */
using UnityEngine;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;


public class KBuffHitAttackSpeed : KBuff
{
	public KBuffHitAttackSpeed() : base() 
	{}
	
	public override void	Init( KUnit unit , float durationTime , List<ObscuredFloat> value ) 
	{
		m_type			= eBUFF_TYPE.HitAttackSpeed;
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


	/// <summary>
	/// Holds the application tick in which the buff was last granted. It is compared with KApp's
	/// m_tick so that several hits in one tick give only one buff.
	/// </summary>
	int							m_hitTick;


	//	타격했을때
	public override void 	OnHit( KUnit unit )
	{
		//	한 틱에 한번만 적용한다.
		if( m_hitTick == KMonoSingleton<KApp>.Instance.m_tick ) return;

		m_hitTick					= KMonoSingleton<KApp>.Instance.m_tick;

		List<ObscuredFloat>			value			= new List<ObscuredFloat>();
		value.Add( m_values[0] );
		value.Add( m_values[1] );

		float						durationTime	= DEFINE.BUFF_FIXED_TIME_1;
		
		// The buff goes to m_unit, the attacker, not to the unit that was hit.
		m_unit.AgentBuff.AddBuff( eBUFF_TYPE.AttackSpeed , m_unit , durationTime , value , false );
	}

}
