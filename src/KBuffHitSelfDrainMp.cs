/*
 * On each hit, drains part of the owner's max MP at most once per frame and returns extra damage
 * as a percent of the hit.
 */
using UnityEngine;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;



public class KBuffHitSelfDrainMp : KBuff
{
	public KBuffHitSelfDrainMp()
	{
	}
	
	public override void Init(KUnit unit, float durationTime, List< CodeStage.AntiCheat.ObscuredTypes.ObscuredFloat > value)
	{
		m_type = eBUFF_TYPE.HitSelfDrainMp;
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
			// m_accumValue holds the last frame that drained, so several hits in one frame drain
			// once.
			m_accumValue = KMonoSingleton<KApp>.Instance.m_tick;
			
			float reducmp = KUtil.GetPercentValue( m_unit.Ablility.m_maxMP, (float)m_values[0] );

			m_unit.ConsumeMP( reducmp );
			
			// The drain never leaves MP below the whirlwind cost.
			if ( m_unit.Ablility.m_MP < DEFINE.REQUIRE_WHIRLWIND_MP )
				m_unit.Ablility.m_MP = DEFINE.REQUIRE_WHIRLWIND_MP;
		}
			

		// With value 20 and a 101 hit: 101 * 1.2 - 101 = 20.2, rounded up to 21 extra.
		float rate = 1.0f + (float)m_values[1] * 0.01f;
		float damageResult = damage * rate;
		
		return Mathf.CeilToInt( damageResult - damage );
	}
}
