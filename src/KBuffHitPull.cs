/*
 * When the owning unit lands a hit, a roll may pull the farthest enemy beyond the owner's attack
 * range to the owner's position. Tick keeps a cooldown running down, OnHit refuses to act while
 * the cooldown is positive, and a successful pull sets it to five seconds.
 */
using UnityEngine;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

public class KBuffHitPull : KBuff
{
	/// <summary>
	/// Holds the application tick of the last handled hit; further hits in the same tick return at
	/// once.
	/// </summary>
	int				m_hitTick;

	float			m_coolTime		= 0.0f;


	public KBuffHitPull() : base() 
	{}
	
	public override void	Init( KUnit unit , float durationTime , List<ObscuredFloat> value ) 
	{
		m_type			= eBUFF_TYPE.HitPull;
		base.Init( unit , durationTime , value );
	}
	







	public override void		OnActive()
	{

	}







	public override void		Tick() 
	{
		m_coolTime		-= KTime.deltaTime;
	}


	public override void	OnDeative() 
	{


	}




	//	타격했을때
	public override void 	OnHit( KUnit unit )
	{
		// Tick never stops subtracting, so the cooldown drops below zero between pulls; any value
		// at or below zero allows a pull.
		if(		m_coolTime > 0.0f														) return;
		if(		m_hitTick == KMonoSingleton<KApp>.Instance.m_tick						) return;
		
		m_hitTick			= KMonoSingleton<KApp>.Instance.m_tick;
		

		int			percent		= Random.Range( 0 , 100 );
		if( percent < (int)m_values[0] )		//	발동능력
		{
			float		distance	= 0.0f;
			KUnit		target		= null;

			//	근처에 있는 가장 먼 적 찾음
			for( int i=0; i<KMonoSingletonGeneratable<KActorManager>.Instance.m_units.Count; ++i )
			{
				KUnit		unit2		= KMonoSingletonGeneratable<KActorManager>.Instance.m_units[i];

				//	cc기 면역일경우
				if( unit2.Ablility.m_immunePull )
				{
					KMonoSingletonGeneratable<KDamageFontManager>.Instance.AddBuffFont( unit2.TM.position , eBUFF_FONT.IMMUNE );
				}
				else
				{
					if( !unit2.IsPossibleDamage()														) continue;
					if( unit2.Team == m_unit.Team														) continue;

					// The search starts from a distance of 0. A candidate replaces the current one
					// only if it is farther than both the attack range and every earlier
					// candidate.
					float		distance2	= Vector3.Distance( m_unit.TM.position , unit2.TM.position );				if( m_unit.Ablility.AttackRange < distance2 && distance < distance2 )
					{distance	= distance2;
						target	= unit2;	}
				}
			}
			
			// With no candidate the cooldown is left unchanged, so the next hit can try again.
			if( target != null )
			{	target.m_pullPosition	= m_unit.TM.position;
				target.SetNextState( eUNIT_STATE.PULL );

				m_coolTime					= 5.0f;
			}
		}

	}

}
