/*
 * Applies a delayed attack boost. OnBattleStart starts a countdown of m_values[0], and when Tick
 * runs it down to zero, the unit's minimum and maximum damage each grow by the percentage in
 * m_values[1]. The buff's own duration runs separately from this countdown.
 */
using UnityEngine;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;


public class KBuffFury : KBuff
{
	

	public KBuffFury() : base() 
	{}
	
	public override void	Init( KUnit unit , float durationTime , List<ObscuredFloat> value ) 
	{
		// A value of zero means the countdown is not running, so no boost happens before
		// OnBattleStart.
		m_accumTime		= 0.0f;
		m_type			= eBUFF_TYPE.Fury;
		base.Init( unit , durationTime , value );
	}

	public override void		OnActive()
	{

	}






	public override void		Tick() 
	{
		if( m_accumTime > 0.0f )
		{
			m_accumTime			-= KTime.deltaTime;
			
			// Only the Tick that crosses zero applies the boost. After that, m_accumTime stays at
			// or below zero, so this branch is skipped.
			if( m_accumTime <= 0.0f )
			{
				KUnitAbility		ablility	= m_unit.Ablility;

				ablility.m_attackMinDamage		+= KUtil.GetPercentValue( ( float ) m_unit.Ablility.m_attackMinDamage	, m_values[1] );
				ablility.m_attackMaxDamage		+= KUtil.GetPercentValue( ( float ) m_unit.Ablility.m_attackMaxDamage	, m_values[1] );

			}
		}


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





	public override void	OnBattleStart() 
	{
		m_accumTime			= ( float )m_values[0];

		
	}




}
