/*
 * Base for every buff and debuff held by KAgentBuff. Subclasses must implement OnActive, Tick and
 * OnDeative, while the combat hooks default to doing nothing or adding 0 damage. Init stores the
 * unit, the duration and a copy of the values, and the state fields use anti-cheat obscured types.
 */
using UnityEngine;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;


public abstract class KBuff
{
	public CodeStage.AntiCheat.ObscuredTypes.ObscuredBool m_active = true;
	public CodeStage.AntiCheat.ObscuredTypes.ObscuredBool m_infinity = false;

	protected float m_accumTime;
	public eBUFF_TYPE m_type;
	public KUnit m_unit;
	public CodeStage.AntiCheat.ObscuredTypes.ObscuredFloat m_durationTime;

	public List<CodeStage.AntiCheat.ObscuredTypes.ObscuredFloat> m_values = null;
	public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt m_level = 0;
	public CodeStage.AntiCheat.ObscuredTypes.ObscuredFloat m_accumValue = 0.0f;
	public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt m_buffGrade = 1;
	public abstract void OnActive();
	public abstract void Tick();
	public abstract void OnDeative();
	
	public virtual void Init( KUnit unit, float durationTime, List<CodeStage.AntiCheat.ObscuredTypes.ObscuredFloat> value )
	{
		m_unit = unit;
		m_durationTime = (float)durationTime;
		// A duration of -1 or 0 marks the buff infinite; Init only ever sets this flag.
		if ( -1 == durationTime || ((float)m_durationTime) == 0.0f )
		{
			m_infinity = true;
		}
		
		if ( null != value )
		{
			// The list is copied, so later changes to the caller's list do not reach this buff; a
			// null list keeps the values already held.
			m_values = new List<CodeStage.AntiCheat.ObscuredTypes.ObscuredFloat>( value );
		}
		
		m_active = true;
	}
	
	public virtual void OnBattleStart()
	{
	}
	
	public virtual void OnHit( KUnit unit )
	{
	}
	
	public virtual float OnHitDamage( KUnit unit, float damage )
	{
		return 0.0f;
	}
	
	// 공격 시 처리를 위한 버프
	public virtual void OnAction()
	{
	}
	
	
	public virtual float OnDamage( int ID, int level, float damage )
	{
		return 0.0f;
	}
	
	public virtual void OnEvent()
	{
	}

	
	/// <summary>
	/// Shallow copy: the clone shares m_values and m_unit with this buff.
	/// </summary>
	public object Copy()
	{
		return this.MemberwiseClone();
	}
}
