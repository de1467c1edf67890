/*
 * On activation, sets the owning unit's current HP to its max HP plus a share of max HP set by
 * m_values[0]. Each Tick then counts the duration down.
 */
using UnityEngine;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;


// 체력 증가 버프
public class KBuffHpIncrease : KBuff
{
	public KBuffHpIncrease() : base() 
	{}
	
	public override void	Init( KUnit unit , float durationTime , List<ObscuredFloat> value ) 
	{
		m_type			= eBUFF_TYPE.HpIncrease;
		base.Init( unit , durationTime , value );
	}
	







	public override void		OnActive()
	{
		float hpValue	= m_unit.Ablility.m_maxHP + KUtil.GetPercentValue( m_unit.Ablility.m_maxHP , m_values[0] );

		// HP is assigned, not increased, so the result does not depend on damage taken earlier.
		m_unit.Ablility.HP		= hpValue;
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
