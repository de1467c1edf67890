/*
 * When its owner hits a unit, deals extra LIGHT melee damage to that unit, computed from the
 * owner's max HP with the percent in m_values[0], and the hit may be critical.
 */
using UnityEngine;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

public class KBuffHitHpPerDamage : KBuff
{
	public KBuffHitHpPerDamage()	
	{
	}
	
	public override void Init(KUnit unit, float durationTime, List< CodeStage.AntiCheat.ObscuredTypes.ObscuredFloat > value)
	{
		m_type = eBUFF_TYPE.HitHpPerDamage;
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
	
	
	public override void OnHit( KUnit unit )
	{
		float damage = KUtil.GetPercentValue( m_unit.Ablility.m_maxHP, (float)m_values[0] );
		// The int overload of Random.Range gives a whole number 0-99, and a roll at or below
		// CriticalChance passes the damage through GetCriticalDamage.
		float randVal = UnityEngine.Random.Range(0,100);
		
		bool isCriticalAttack = false;
		if ( randVal <= m_unit.Ablility.CriticalChance )
		{
			damage = m_unit.GetCriticalDamage( damage );
			isCriticalAttack = true;
		}
		
		unit.SetDamage( eELEMENT.LIGHT, damage, m_unit.ID, (int)m_unit.Ablility.m_level, isCriticalAttack, eATTAK_TYPE.MELEE );
		
	}

}
