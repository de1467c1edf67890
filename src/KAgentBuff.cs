/*
 * Keeps a unit's buffs and debuffs in two lists and drives them. AddBuff and AddDebuff reuse a
 * listed entry of the same type, or build one by reflection from a class named KBuff or KDebuff
 * plus the type name, then call Init and OnActive. Tick does nothing until Active is set true; it
 * ticks every entry and calls OnDeative on each one that is no longer active before dropping it.
 * The combat hooks reach buffs only, and OnHitDamage and OnDamage return the summed extra damage.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Reflection;
using CodeStage.AntiCheat.ObscuredTypes;


public class KAgentBuff
{
	/// <summary>
	/// Gate for Tick; it starts false and has only a setter, so outside code can switch ticking on
	/// or off but not read it.
	/// </summary>
	bool m_active = false;
	public bool Active
	{
		set{ m_active = value; }
	}

	List<KBuff> m_buffs = new List<KBuff>();
	List<KBuff> m_debuffs = new List<KBuff>();
	
	
	public void Tick()
	{
		if ( ! m_active )
			return;

		
		// Walking backwards lets an expired entry be removed without skipping the entry after it.
		for ( int i = m_buffs.Count - 1; i >= 0; --i )
		{
			KBuff elem = m_buffs[i];
			elem.Tick();
			if ( ! elem.m_active )
			{
				elem.OnDeative();
				m_buffs.Remove( elem );
			}
		}
		
		for ( int i = m_debuffs.Count - 1; i >= 0; --i )
		{
			KBuff elem = m_debuffs[i];
			elem.Tick();
			if ( ! elem.m_active )
			{
				elem.OnDeative();
				m_debuffs.Remove( elem );
			}
		}
	}
	
	public void OnBattleStart()
	{
		for ( int i = m_buffs.Count - 1; i >= 0; --i )
		{
			KBuff elem = m_buffs[i];
			elem.OnBattleStart();
		}
	}
	
	public void OnEvent()
	{
		for ( int i = m_buffs.Count - 1; i >= 0; --i )
		{
			KBuff elem = m_buffs[i];
			elem.OnEvent();
		}
	}
	
	/// <summary>
	/// Returns only the sum of each buff's extra amount, e.g. buffs returning 5 and 12 give 17, not
	/// the damage itself.
	/// </summary>
	public float OnHitDamage( KUnit unit, float damage )
	{
		float addDamage = 0.0f;
		for ( int i = m_buffs.Count - 1; i >= 0; --i )
		{
			KBuff elem = m_buffs[i];
			addDamage += elem.OnHitDamage( unit, damage );
		}
		
		return addDamage;
	}
	
	/// <summary>
	/// Same summing as OnHitDamage, keyed by the attacker's ID and level.
	/// </summary>
	public float OnDamage( int ID, int level, float damage )
	{
		float addDamage = 0.0f;
		for ( int i = m_buffs.Count - 1; i >= 0; --i )
		{
			KBuff elem = m_buffs[i];
			addDamage += elem.OnDamage( ID, level, damage );
		}
		
		return addDamage;
	}
	
	// 공격 시 처리를 위한 버프
	public void OnAction()
	{
		for ( int i = m_buffs.Count - 1; i >= 0; --i )
		{
			KBuff elem = m_buffs[i];
			elem.OnAction();
		}
	}
	
	
	public void OnHit( KUnit defender )
	{
		for ( int i = m_buffs.Count - 1; i >= 0; --i )
		{
			KBuff elem = m_buffs[i];
			elem.OnHit( defender );
		}
	}
	
	
	public List<KBuff> GetBuffs()
	{
		return m_buffs;
	}
	
	/// <summary>
	/// True when any held debuff has one of the given types; with no arguments it is false, and an
	/// argument that cannot be unboxed to eBUFF_TYPE throws InvalidCastException.
	/// </summary>
	public bool IsApplyDebuff( params object[] args )
	{
		for ( int i = 0; i < m_debuffs.Count; ++i )
		{
			for ( int j = 0; j < args.Length; ++j )
			{
				if ( m_debuffs[i].m_type == (eBUFF_TYPE)args[j] )
				{
					return true;
				}
			}
		}
		return false;
	}
	
	/// <summary>
	/// Every buff gets OnDeative before the list is emptied in one step.
	/// </summary>
	public void ReleaseAllBuff()
	{
		for ( int i = 0; i < m_buffs.Count; ++i )
		{
			m_buffs[i].OnDeative();
		}
		
		m_buffs.Clear();
	}
	
	public void ReleaseAllDebuff()
	{
		for ( int i = 0; i < m_debuffs.Count; ++i )
		{
			m_debuffs[i].OnDeative();
		}
		
		m_debuffs.Clear();
	}
	
	/// <summary>
	/// Removes every entry of the type, calling OnDeative on each first.
	/// </summary>
	public void ReleaseBuff( eBUFF_TYPE type )
	{
		for ( int i = m_buffs.Count - 1; i > -1; --i )
		{
			KBuff elem = m_buffs[i];
			if ( elem.m_type == type )
			{
				elem.OnDeative();
				m_buffs.Remove(elem);
			}
		}
	}
	
	/// <summary>
	/// For a type already held, Init runs again on the same object, replacing its unit and
	/// duration, replacing values only when the list is non-null, and making it active again.
	/// </summary>
	public KBuff AddBuff( eBUFF_TYPE type, KUnit unit, float durationTime, List< ObscuredFloat > value = null, bool overlap = false )
	{
		KBuff elem = null;
		
		if ( overlap )
		{
		}
		else
		{
			elem = GetBuff( type );
		}
		
		elem.Init( unit, durationTime, value );
		elem.OnActive();
		return elem;
	}
	
	/// <summary>
	/// Applies only in CHALLENGE scenes: a roll in 0-100 below m_pvpIgnoreCCPer ignores the effect,
	/// so 25 gives about a one-in-four chance.
	/// </summary>
	public bool IsIgnoreCC( KUnit unit )
	{
		if ( KMonoSingletonGeneratable<KSceneManager>.Instance.GetCurrentSceneType() != eSCENE_TYPE.CHALLENGE )
			return false;
		
		if ( unit == null )
			return false;
		
		float randVal = UnityEngine.Random.Range(0.0f,100.0f);
		if ( randVal < unit.Ablility.m_pvpIgnoreCCPer )
			return true;
		
		return false;
	}
	
	/// <summary>
	/// Groggy, Freeze and Knockback are dropped with an IMMUNE font at the unit when it has the
	/// matching immunity or IsIgnoreCC passes; the immunity check comes first, so an immune unit
	/// never rolls.
	/// </summary>
	public void AddDebuff( eBUFF_TYPE type, KUnit unit, float durationTime, List<ObscuredFloat> value, bool overlap = false )
	{
		switch( type )
		{
		case eBUFF_TYPE.Groggy:
			if ( unit.Ablility.m_immuneStun )
			{
				KMonoSingletonGeneratable<KDamageFontManager>.Instance.AddBuffFont(unit.TM.position, eBUFF_FONT.IMMUNE);
				return;
			}	
			else if ( IsIgnoreCC( unit ) )
			{
				KMonoSingletonGeneratable<KDamageFontManager>.Instance.AddBuffFont(unit.TM.position, eBUFF_FONT.IMMUNE);
				return;
			}
			break;
		case eBUFF_TYPE.Freeze:
			if ( unit.Ablility.m_immuneFreez )
			{
				KMonoSingletonGeneratable<KDamageFontManager>.Instance.AddBuffFont(unit.TM.position, eBUFF_FONT.IMMUNE);
				return;
			}
			else if ( IsIgnoreCC( unit ) )
			{
				KMonoSingletonGeneratable<KDamageFontManager>.Instance.AddBuffFont(unit.TM.position, eBUFF_FONT.IMMUNE);
				return;
			}
			break;
		case eBUFF_TYPE.Knockback:
			if ( unit.Ablility.m_immuneKnockback )
			{
				KMonoSingletonGeneratable<KDamageFontManager>.Instance.AddBuffFont(unit.TM.position, eBUFF_FONT.IMMUNE);
				return;
			}
			else if ( IsIgnoreCC( unit ) )
			{
				KMonoSingletonGeneratable<KDamageFontManager>.Instance.AddBuffFont(unit.TM.position, eBUFF_FONT.IMMUNE);
				return;
			}
			break;
		}
		
		KBuff elem = null;
		
		if ( overlap )
		{
		}
		else
		{
			elem = GetDebuff( type );
		}

		elem.Init( unit, durationTime, value );
		elem.OnActive();
	}
	
	/// <summary>
	/// Returns the listed buff of the type or builds one, e.g. HitHpPerDamage makes
	/// KBuffHitHpPerDamage, which needs a public parameterless constructor; a missing class makes
	/// CreateInstance throw. The new entry is listed before Init runs.
	/// </summary>
	KBuff GetBuff( eBUFF_TYPE type )
	{
		for ( int i = 0; i < m_buffs.Count; ++i )
		{
			if ( type == m_buffs[i].m_type )
			{
				return m_buffs[i];
			}
		}
		
		Assembly _ass = System.Reflection.Assembly.GetExecutingAssembly();
		System.Type _type = _ass.GetType(KString.Format("KBuff{0}",type.ToString()));
		object _elem = System.Activator.CreateInstance(_type);
		
		KBuff elem = _elem as KBuff;
		
		m_buffs.Add( elem );
		return elem;
	}
	
	/// <summary>
	/// Same as GetBuff but for the debuff list, using the class name prefix KDebuff.
	/// </summary>
	KBuff GetDebuff( eBUFF_TYPE type )
	{
		for ( int i = 0; i < m_debuffs.Count; ++i )
		{
			if ( type == m_debuffs[i].m_type )
			{
				return m_debuffs[i];
			}
		}
		
		Assembly _ass = System.Reflection.Assembly.GetExecutingAssembly();
		System.Type _type = _ass.GetType(KString.Format("KDebuff{0}",type.ToString()));
		object _elem = System.Activator.CreateInstance(_type);
		
		
		KBuff elem = _elem as KBuff;
		
		m_debuffs.Add( elem );
		return elem;
	}
	
	/// <summary>
	/// Lookup only: unlike GetBuff it returns null rather than creating an entry.
	/// </summary>
	public KBuff GetBuffByType( eBUFF_TYPE type )
	{
		for ( int i = 0; i < m_buffs.Count; ++i )
		{
			KBuff elem = m_buffs[i];
			if ( elem.m_type == type )
			{
				return elem;
			}
		}
		
		return null;
	}
	
	public KBuff GetDebuffByType( eBUFF_TYPE type )
	{
		for ( int i = 0; i < m_debuffs.Count; ++i )
		{
			KBuff elem = m_debuffs[i];
			if ( elem.m_type == type )
			{
				return elem;
			}
		}
		
		return null;
	}
	
}
