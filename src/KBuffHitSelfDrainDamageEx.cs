/*
 * Combines a self damage taken at most once per tick, derived from max HP, with a percentage
 * damage increase. Each call may hurt the owning unit and then returns the extra damage set by
 * m_values[1].
 */
using UnityEngine;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;


public class KBuffHitSelfDrainDamageEx : KBuff
{
	public KBuffHitSelfDrainDamageEx() : base() 
	{}
	
	public override void	Init( KUnit unit , float durationTime , List<ObscuredFloat> value ) 
	{
		m_type			= eBUFF_TYPE.HitSelfDrainDamageEx;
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




	//	맞을때 데미지 증기 
	public override float 	OnHitDamage( KUnit unit , float damage )
	{
		// Uses the same tick guard as KBuffHitSelfDrainDamage, with m_accumValue holding the last
		// tick.
		if( (int)m_accumValue != KMonoSingleton<KApp>.Instance.m_tick )
		{
			m_accumValue	= (float)KMonoSingleton<KApp>.Instance.m_tick;

			float value = KUtil.GetPercentValue( m_unit.Ablility.m_maxHP , m_values[0] );

			m_unit.SetDamage( eELEMENT.PHYSICAL , value , m_unit.ID , m_unit.Ablility.m_level , false , eATTAK_TYPE.MELEE );
		}

		float increaseDamagePercent	= 1.0f + ( m_values[1] * 0.01f );

		float increaseDamage		= damage * increaseDamagePercent;

		// Only the increase is returned, rounded up: damage 200 with a value of 15 gives 230, so
		// 30 is returned.
		return Mathf.CeilToInt( increaseDamage - damage );
	}

}
