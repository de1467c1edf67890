/*
 * Same once-per-frame MP drain as KBuffHitSelfDrainMp, with MP floored at the whirlwind cost, but
 * OnHitDamage always returns 0.
 */
using UnityEngine;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;



public class KBuffHitSelfDrainMpEx : KBuff		//	필살기 고정 마나 소모.
{
	public KBuffHitSelfDrainMpEx()
	{
	}
	
	public override void Init(KUnit unit, float durationTime, List< CodeStage.AntiCheat.ObscuredTypes.ObscuredFloat > value)
	{
		m_type = eBUFF_TYPE.HitSelfDrainMpEx;
		base.Init (unit, durationTime, value);
	}
	
	public override void OnActive()
	{
	}
	
	public override void Tick()
	{
	}
	
	public override void OnDeative()
	{
	}
	
	public override float OnHitDamage( KUnit unit, float damage )
	{
		// 틱이 바뀔 때만 소모
		if ( (int)m_accumValue != KMonoSingleton<KApp>.Instance.m_tick )
		{
			// Storing the current frame makes later hits in the same frame skip the drain.
			m_accumValue = KMonoSingleton<KApp>.Instance.m_tick;
			
		
			// The drain amount is max MP scaled by m_values[0] through KUtil.GetPercentValue.
			float reducmp = KUtil.GetPercentValue( m_unit.Ablility.m_maxMP, (float)m_values[0] );
			
			m_unit.ConsumeMP( reducmp );
			
			if ( m_unit.Ablility.m_MP < DEFINE.REQUIRE_WHIRLWIND_MP )
				m_unit.Ablility.m_MP = DEFINE.REQUIRE_WHIRLWIND_MP;
		}	
		
		return 0.0f;
	}
}
