/*
 * Applies one timed debuff to a unit. Unless the type is Slow, the first value is replaced by
 * m_damage scaled by it. The attacker ID and level are then appended, and the list goes to the
 * unit's AgentBuff.
 */
using UnityEngine;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;


public class KActionDebuff : KActionData
{
	public float m_damage;
	public int m_attackerID;
	public int m_attackerLevel;
	public eBUFF_TYPE m_debuffType;
	public float m_duration;
	public List<ObscuredFloat> m_values = new List<ObscuredFloat>();
	
	public override void OnStart(KActor actor)
	{
		KUnit unit = (KUnit)actor;
		
		if ( !unit.IsPossibleDamage() )
			return;
		
		if ( m_debuffType != eBUFF_TYPE.Slow )
		{
			m_values[0] = KUtil.GetPercentValue( m_damage, m_values[0] );
		}
		
		m_values.Add( m_attackerID );
		m_values.Add( m_attackerLevel );
		
		unit.AgentBuff.AddDebuff( m_debuffType, unit, m_duration, m_values, false );
	}
}
