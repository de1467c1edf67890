/*
 * Adds fury to the owning unit each time it lands a hit. Its other lifecycle hooks do nothing, so
 * OnHit is the only place this buff acts.
 */
using UnityEngine;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

public class KBuffChargeFury : KBuff
{
	public KBuffChargeFury() : base() 
	{}
	
	public override void	Init( KUnit unit , float durationTime , List<ObscuredFloat> value ) 
	{
		m_type			= eBUFF_TYPE.ChargeFury;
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




	//	타격했을때
	public override void OnHit(KUnit unit)
	{
		m_unit.Ablility.m_furyPoint		+= 2;

		// Fury is clamped at 100: at 99, a hit raises it to 101, and it is cut back to 100.
		if( m_unit.Ablility.m_furyPoint >= 100 )
		{
			m_unit.Ablility.m_furyPoint		= 100;
		}

	}

}
