/*
 * While active, grants attack speed and damage bonuses and shows floating text when they are
 * gained and lost. It scales with a grade taken from the front of the value list: grade 2 and
 * above also add extra damage in OnDamage, and grade 3 adds critical chance and critical damage.
 * KBuffGol2 builds its value list.
 */
using UnityEngine;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;



public class KBuffRestorative : KBuff
{
	public KBuffRestorative() : base() 
	{}
	
	public override void	Init( KUnit unit , float durationTime , List<ObscuredFloat> value ) 
	{
		m_type			= eBUFF_TYPE.Restorative;

		// The grade is read from value[0] and removed from the caller's list before base.Init, so
		// the effect values start at m_values[0].
		m_buffGrade		= ( int )value[ 0 ];

		value.RemoveAt( 0 );

		base.Init( unit , durationTime , value );
	}
	









	public override void		OnActive()
	{
		// These are assigned, not added, so OnDeative can clear them back to zero.
		m_unit.Ablility.m_buffAttackSpeed2		= m_values[0];
		m_unit.Ablility.m_buffAddDamagePer3		= m_values[1];
		
		Vector3						position	= m_unit.TM.position;
		KMonoSingletonGeneratable<KDamageFontManager>.Instance.AddBuffFont( position , eBUFF_FONT.ATK_SPEED_UP );

		position.y			+= 1.0f;
		KMonoSingletonGeneratable<KDamageFontManager>.Instance.AddBuffFont( position , eBUFF_FONT.ATK_UP );



		//	복구의 손길
		if( m_buffGrade == 3 )
		{
			// Grade 3 needs at least six effect values after the grade, because indices 4 and 5
			// are read here.
			m_unit.Ablility.m_buffCriticalChance	= m_values[ 4 ];
			m_unit.Ablility.m_buffCriticalDamage	= m_values[ 5 ];
		}


	}


	public override void		Tick() 
	{
		if( m_infinity ) return;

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
		m_unit.Ablility.m_buffAttackSpeed2		= 0.0f;
		m_unit.Ablility.m_buffAddDamagePer3		= 0.0f;

		Vector3						position	= m_unit.TM.position;
		KMonoSingletonGeneratable<KDamageFontManager>.Instance.AddBuffFont( position , eBUFF_FONT.ATK_SPEED_DOWN );

		position.y			+= 1.0f;
		KMonoSingletonGeneratable<KDamageFontManager>.Instance.AddBuffFont( position , eBUFF_FONT.ATK_DOWN );


		if( m_buffGrade == 3 )
		{
			m_unit.Ablility.m_buffCriticalChance	= 0.0f;
			m_unit.Ablility.m_buffCriticalDamage	= 0.0f;
		}

	}


	public override float OnDamage( int ID , int level , float damage ) 
	{
		// Below grade 2 nothing is added. Otherwise m_values[2] acts as a percentage: damage 100
		// with a value of 20 gives 120, and 20 is returned.
		if( m_buffGrade >= 2 )
		{
			float increaseDamagePercent	= 1.0f + ( m_values[2] * 0.01f );
			
			float increaseDamage		= damage * increaseDamagePercent;
			

			return Mathf.CeilToInt( increaseDamage - damage );
		}

		return 0.0f;
	}

}
