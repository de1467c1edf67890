/*
 * Returns extra damage on top of the given damage, using m_values[0] as a percentage, and returns
 * only the added amount rather than the new total.
 */
using UnityEngine;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;


public class KBuffHitPvpDamage : KBuff
{
	public KBuffHitPvpDamage() : base() 
	{}
	
	public override void	Init( KUnit unit , float durationTime , List<ObscuredFloat> value ) 
	{
		m_type			= eBUFF_TYPE.HitPvpDamage;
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




	//	맞을때 데미지 증기 
	public override float 	OnHitDamage( KUnit unit , float damage )
	{
		float increaseDamagePercent	= 1.0f + ( m_values[0] * 0.01f );
		
		float increaseDamage		= damage * increaseDamagePercent;

		// The increase is rounded up: damage 55 with a value of 10 gives 60.5, an increase of 5.5,
		// which is returned as 6.
		return Mathf.CeilToInt( increaseDamage - damage );
	}

}
