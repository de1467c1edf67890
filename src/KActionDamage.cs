/*
 * Applies one timed damage hit to a unit. The damage is m_damage scaled by m_percent through
 * KUtil.GetPercentValue, and nothing happens when the unit reports it cannot take damage.
 */
using UnityEngine;

public class KActionDamage : KActionData
{
	public bool m_critical;
	public float m_damage;
	public int m_attackerID;
	public int m_attackerLevel;
	public float m_percent;
	public eELEMENT m_element;
	public eATTAK_TYPE m_attackType;
	
	public override void OnStart(KActor actor)
	{
		float calcDamage = KUtil.GetPercentValue( m_damage, m_percent );
		
		KUnit unit = (KUnit)actor;
	
		if ( !unit.IsPossibleDamage() )
			return;
		
		actor.SetDamage( m_element, calcDamage, m_attackerID, m_attackerLevel, m_critical, m_attackType );
	}
}
