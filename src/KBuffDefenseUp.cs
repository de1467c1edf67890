/*
 * When activated, raises the owning unit's defense by a percentage of its current defense. Each
 * Tick then counts the configured duration down until the buff clears m_active.
 */
using UnityEngine;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;


public class KBuffDefenseUp : KBuff
{
	public KBuffDefenseUp() : base() 
	{}
	
	public override void	Init( KUnit unit , float durationTime , List<ObscuredFloat> value ) 
	{
		m_type			= eBUFF_TYPE.DefenseUp;
		base.Init( unit , durationTime , value );
	}
	







	public override void		OnActive()
	{
		KUnitAbility		ablility	= m_unit.Ablility;

		// The increase is computed from the defense value before the addition and is applied once
		// per activation.
		ablility.m_defense		+= KUtil.GetPercentValue( ( float ) m_unit.Ablility.m_defense , m_values[0] );
	}







	public override void		Tick() 
	{
		if( m_active == false )
		{
			return;
		}
		
		m_durationTime		-= KTime.deltaTime;
		

		// Once the remaining time reaches zero or below, the buff marks itself inactive, and later
		// Ticks return early.
		if( m_durationTime <= 0.0f )
		{
			m_active	= false;
		}

	}


	public override void	OnDeative() 
	{


	}
	
}
