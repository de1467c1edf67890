/*
 * When activated, raises the owning unit's minimum and maximum attack damage by the percentage in
 * m_values[0]. It then counts the duration down until the buff goes inactive.
 */
using UnityEngine;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;




public class KBuffPowerUp : KBuff
{
	public KBuffPowerUp() : base() 
	{}
	
	public override void	Init( KUnit unit , float durationTime , List<ObscuredFloat> value ) 
	{
		m_type			= eBUFF_TYPE.PowerUp;
		base.Init( unit , durationTime , value );
	}
	







	public override void		OnActive()
	{
		KUnitAbility		ablility	= m_unit.Ablility;

		// Each bonus is computed from the stat's value before the addition, and both use the same
		// percentage.
		ablility.m_attackMinDamage		+= KUtil.GetPercentValue( ( float ) m_unit.Ablility.m_attackMinDamage	, m_values[0] );
		ablility.m_attackMaxDamage		+= KUtil.GetPercentValue( ( float ) m_unit.Ablility.m_attackMaxDamage	, m_values[0] );
	}







	public override void		Tick() 
	{
		if( m_active == false )
		{
			return;
		}
		
		m_durationTime		-= KTime.deltaTime;
		

		if( m_durationTime <= 0.0f )
		{
			m_active	= false;
		}

	}


	public override void	OnDeative() 
	{


	}
	
}
