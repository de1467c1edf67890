/*
 * Each hit costs the owning unit some of its own health and deals dark damage to the unit that was
 * hit. The self damage is taken at most once per application tick, while the dark damage follows
 * every hit.
 */
using UnityEngine;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;


public class KBuffHitSelfDrainDamage : KBuff
{
	public KBuffHitSelfDrainDamage() : base() 
	{}
	
	public override void	Init( KUnit unit , float durationTime , List<ObscuredFloat> value ) 
	{
		m_type			= eBUFF_TYPE.HitSelfDrainDamage;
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
		// m_accumValue stores the last tick as a float. Comparing its int value with KApp's tick
		// means several hits in one tick cost health only once.
		if( (int)m_accumValue != KMonoSingleton<KApp>.Instance.m_tick )
		{
			m_accumValue		= (float)KMonoSingleton<KApp>.Instance.m_tick;

			// Self damage is derived from max HP and m_values[0] through KUtil.GetPercentValue,
			// and the unit deals it to itself using its own ID.
			float value = KUtil.GetPercentValue( m_unit.Ablility.m_maxHP , m_values[0] );

			m_unit.SetDamage( eELEMENT.PHYSICAL , value , m_unit.ID , m_unit.Ablility.m_level , false , eATTAK_TYPE.MELEE );
		}

		// The dark damage is derived from the owner's Attack and m_values[1].
		float dropHP	= KUtil.GetPercentValue( m_unit.Ablility.Attack , m_values[1] );

		float percent	= Random.Range( 0 , 100 );
		
		unit.SetDamage(eELEMENT.DARK, dropHP, m_unit.ID , m_unit.Ablility.m_level , false , eATTAK_TYPE.MELEE );
	}

}
