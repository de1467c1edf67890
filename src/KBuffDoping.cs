/*
 * While active, grants a damage bonus, plus a critical damage bonus at grade 2, and shows floating
 * text when the buff is gained and lost. The grade arrives as the first entry of the value list,
 * which KBuffDopingStart builds.
 */
using UnityEngine;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;



public class KBuffDoping : KBuff
{
	public KBuffDoping() : base() 
	{}
	
	public override void	Init( KUnit unit , float durationTime , List<ObscuredFloat> value ) 
	{
		m_type			= eBUFF_TYPE.Doping;
		// The first value is the grade, not an effect value. It is removed from the caller's own
		// list before base.Init, so afterwards m_values[0] holds what was value[1].
		m_buffGrade		= ( int )value[ 0 ];

		value.RemoveAt( 0 );

		base.Init( unit , durationTime , value );
	}
	












	public override void		OnActive()
	{
		// The value is assigned, not added: the stat holds this buff's value, and OnDeative resets
		// it to zero.
		m_unit.Ablility.m_buffAddDamagePer3		= m_values[0];
		
		Vector3						position	= m_unit.TM.position;
		KMonoSingletonGeneratable<KDamageFontManager>.Instance.AddBuffFont( position , eBUFF_FONT.ATK_UP );



		//	암야의 연금술사
		if( m_buffGrade == 2 )
		{
			m_unit.Ablility.m_buffCriticalDamage		= m_values[1];
		}
	}


	public override void		Tick() 
	{
		// An infinite buff never counts down and stays active.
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
		m_unit.Ablility.m_buffAddDamagePer3		= 0.0f;
		
		Vector3						position	= m_unit.TM.position;
		KMonoSingletonGeneratable<KDamageFontManager>.Instance.AddBuffFont( position , eBUFF_FONT.ATK_DOWN );



		//	암야의 연금술사
		if( m_buffGrade == 2 )
		{
			m_unit.Ablility.m_buffCriticalDamage		= 0.0f;
		}
	}


}
