/*
 * When OnEvent fires, one roll decides whether every living enemy within 2 units of the owning
 * unit gets a Groggy debuff. No other hook acts.
 */
using UnityEngine;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;



public class KBuffPotionStun : KBuff
{
	public KBuffPotionStun() : base() 
	{}
	
	public override void	Init( KUnit unit , float durationTime , List<ObscuredFloat> value ) 
	{
		m_type			= eBUFF_TYPE.PotionStun;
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















	public override void OnEvent()
	{
		int percent	=  Random.Range( 0 , 100 );

		// The comparison is strict on rolls from 0 to 99, so a value of 40 succeeds on 40 of 100
		// rolls.
		if( percent < (int)m_values[0] )
		{
			for( int i=0; i<KMonoSingletonGeneratable<KActorManager>.Instance.m_units.Count; ++i )
			{
				KUnit		unit		= KMonoSingletonGeneratable<KActorManager>.Instance.m_units[i];

				if( unit.IsDie() 					) continue; 
				if( unit.Team == m_unit.Team		) continue;

				float		range		= 2.0f;
				if( KUtil.IsInsideDistance( m_unit.TM.position , unit.TM.position , range ) )
				{
					// m_values[1] is the Groggy duration, and no value list is passed.
					unit.AgentBuff.AddDebuff( eBUFF_TYPE.Groggy , unit , (float)m_values[1] , null , false );
				}
			}
		}

		
	}
}
