/*
 * When the owning unit hits, a roll may give the unit that was hit a RangeReduce debuff carrying
 * m_values[1] for three seconds.
 */
using UnityEngine;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;


public class KBuffHitRangeReduce : KBuff
{
	public KBuffHitRangeReduce() : base() 
	{}
	
	public override void	Init( KUnit unit , float durationTime , List<ObscuredFloat> value ) 
	{
		m_type			= eBUFF_TYPE.HitRangeReduce;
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
	public override void 	OnHit( KUnit unit )
	{
		float percent				= Random.Range( 0 , 100 );

		// Rolls run from 0 to 99 and pass when they are at most m_values[0], so even a value of 0
		// passes on a roll of 0.
		if( m_values[0] >= percent )
		{
			List<ObscuredFloat>		value		= new List<ObscuredFloat>();
			value.Add( m_values[1] );

			// This duration is fixed at 3.0 here instead of the shared DEFINE duration that the
			// other hit buffs use.
			float					durationTime	= 3.0f;

			unit.AgentBuff.AddDebuff( eBUFF_TYPE.RangeReduce , unit , durationTime , value , false );
		}


	}

}
