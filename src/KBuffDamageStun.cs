/*
 * When the owning unit is hit, this buff may stun nearby enemies. One roll decides, and on success
 * every living unit on another team within 2 units of the owner gets a Groggy debuff whose
 * duration is m_values[1].
 */
using UnityEngine;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;



public class KBuffDamageStun : KBuff
{
	public KBuffDamageStun() : base() 
	{}
	
	public override void	Init( KUnit unit , float durationTime , List<ObscuredFloat> value ) 
	{
		m_type			= eBUFF_TYPE.DamageStun;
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




	//	내가 맞았을때
	public override float OnDamage( int ID , int level , float damage ) 
	{
		int			percent		= Random.Range( 0 , 100 );
		// Rolls run from 0 to 99 and the comparison is strict, so a value of 30 succeeds on rolls
		// 0 to 29, which is 30 of 100. A value of 0 never succeeds, and 100 or more always does.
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
					// Groggy is added with a null value list, so only its duration is set here.
					unit.AgentBuff.AddDebuff( eBUFF_TYPE.Groggy , unit , (float)m_values[1] , null , false  );
				}
			}
		}

		return 0.0f;

	}

}
