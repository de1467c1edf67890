/*
 * When the owning unit is hit, this buff may slow the attacker. The attacker is looked up by ID
 * and a roll is made; on success the attacker gets a Slow debuff carrying m_values[1] for a fixed
 * duration.
 */
using UnityEngine;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;



public class KBuffDamageSlow : KBuff
{
	public KBuffDamageSlow() : base() 
	{}
	
	public override void	Init( KUnit unit , float durationTime , List<ObscuredFloat> value ) 
	{
		m_type			= eBUFF_TYPE.DamageSlow;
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
		//	공격한 유닛  찾음
		KUnit			unit		= KMonoSingletonGeneratable<KActorManager>.Instance.GetUnit( ID );

		// An ID with no matching unit skips both the roll and the debuff.
		if( unit != null )
		{
			// The int overload returns 0 to 99 and the test passes when the roll does not exceed
			// m_values[0], so a value of 30 passes on 31 of 100 rolls.
			float		percent		= Random.Range( 0 , 100 );
			if( m_values[0] >= percent )
			{
				float				durationTime	= DEFINE.BUFF_FIXED_TIME_1;

				List<ObscuredFloat>	value			= new List<ObscuredFloat>();

				value.Add( m_values[1] );
				
				unit.AgentBuff.AddDebuff( eBUFF_TYPE.Slow , unit , durationTime , value , false  );
			}
		}

		return 0.0f;

	}

}
