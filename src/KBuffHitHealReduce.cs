/*
 * When the owning unit hits and a roll succeeds, reduces healing on the unit that was hit. It
 * writes the reduction and its timer straight into that unit's ability data and shows HEAL_DOWN
 * text.
 */
using UnityEngine;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;











public class KBuffHitHealReduce : KBuff
{
	public KBuffHitHealReduce() : base() 
	{}
	
	public override void	Init( KUnit unit , float durationTime , List<ObscuredFloat> value ) 
	{
		m_type			= eBUFF_TYPE.HitHealReduce;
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
		float percent		= Random.Range( 0 , 100 );
		
		if( m_values[0] >= percent )
		{
			// These are plain assignments, so a second success resets the timer and replaces the
			// amount instead of stacking.
			unit.Ablility.m_healReduceTime		= DEFINE.BUFF_FIXED_TIME_1;
			unit.Ablility.m_healReduce			= m_values[1];

			KMonoSingletonGeneratable<KDamageFontManager>.Instance.AddBuffFont( unit.TM.position , eBUFF_FONT.HEAL_DOWN );
		}
	}

}
