/*
 * At battle start, pulls one enemy toward the owning unit by setting that enemy's pull position
 * and switching it to the PULL state. None of the buff's other hooks act.
 */
using UnityEngine;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

public class KBuffGenPull : KBuff
{
	int						m_hitTick;

	float					m_coolTime		= 0.0f;


	public KBuffGenPull() : base() 
	{}
	
	public override void	Init( KUnit unit , float durationTime , List<ObscuredFloat> value ) 
	{
		m_type			= eBUFF_TYPE.GenPull;
		base.Init( unit , durationTime , value );
	}
	

	public override void	OnBattleStart() 
	{
		// Units are scanned in the actor manager's list order. The first enemy that can take
		// damage is pulled and the loop stops; pull-immune enemies met before it only get the
		// IMMUNE text.
		for( int i=0; i<KMonoSingletonGeneratable<KActorManager>.Instance.m_units.Count; ++i )
		{
			KUnit		unit2		= KMonoSingletonGeneratable<KActorManager>.Instance.m_units[i];

			// Allies are skipped before the immunity check, so they never show the IMMUNE text.
			if( unit2.Team == m_unit.Team														) continue;


			//	cc기 면역일경우
			if( unit2.Ablility.m_immunePull )
			{
				KMonoSingletonGeneratable<KDamageFontManager>.Instance.AddBuffFont( unit2.TM.position , eBUFF_FONT.IMMUNE );
			}
			else
			{

				if( !unit2.IsPossibleDamage()														) continue;

				unit2.m_pullPosition	= m_unit.TM.position;
				unit2.SetNextState( eUNIT_STATE.PULL );
				break;
			}

		}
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
	}

}
