/*
 * Queues hits and applies them in a batch. AddAttack builds a KAttack from the attacker's stats at
 * call time, rolling the critical and splitting off elemental shares, and stores it. Tick later
 * hands each queued attack to its defender, looked up by ID through KActorManager, then fires
 * every captured attacker buff's OnHit and empties the queue. Attacks whose defender ID no longer
 * resolves are dropped by that clear.
 */
using UnityEngine;
using System.Collections.Generic;

public class KDamage
{
	public bool m_critical;
	public float m_damage;
	public float m_coldDamage;
	public float m_fireDamage;
	public float m_lightningDamage;
	public float m_poisonDamage;
}


/// <summary>
/// Snapshot of one hit; it stores unit IDs rather than unit references, so Tick can skip defenders
/// that are no longer found.
/// </summary>
public class KAttack
{
	public ulong m_ID;
	public int m_offenseID;
	public int m_defenceID;
	public Vector3 m_direction;
	public string m_pathAction;
	public bool m_critical;
	public float m_damage;
	public int m_attackerLevel;
	public float m_coldDamage;
	public float m_fireDamage;
	public float m_lightningDamage;
	public float m_poisonDamage;
	public List<KBuff> m_attackerBuffs = new List<KBuff>();
}

public class KAttackManager : KMonoSingletonGeneratable<KAttackManager>
{
	/// <summary>
	/// In-memory counter behind GetUniqueID; it starts at 0, so the first attack gets ID 1, and
	/// Clear does not reset it.
	/// </summary>
	ulong m_uniqueID;

	List<KAttack> m_attacks = new List<KAttack>();

	// ----------------------------------------------------------

	public bool Init()
	{
		return true;
	}

	public void Tick()
	{
		if (m_attacks.Count < 1)
			return;

		for (int i=0; i < m_attacks.Count; i++)
		{
			KAttack attack = m_attacks[i];

			KUnit defenceUnit = KMonoSingletonGeneratable<KActorManager>.Instance.GetUnit(attack.m_defenceID);

			if (null != defenceUnit)
			{
				defenceUnit.SetAttackDirection(attack.m_direction);
				defenceUnit.AddApplySequence(attack);

				for (int j = 0; j < attack.m_attackerBuffs.Count; j++)
				{
					KBuff buff = attack.m_attackerBuffs[j];
					if (buff != null)
						buff.OnHit(defenceUnit);
				}
			}
		}

		m_attacks.Clear();
	}

	public void Clear()
	{
		m_attacks.Clear();
	}

	public void AddAttack(float damage, KUnit offense, KUnit defence, string pathAction, bool isSkill = false)
	{
		KAttack attack = new KAttack();

		attack.m_ID = GetUniqueID();
		attack.m_offenseID = offense.ID;
		attack.m_defenceID = defence.ID;
		attack.m_attackerLevel = offense.Ablility.m_level;

		// The elemental parts are taken from the damage argument before the critical roll can
		// replace or raise it.
		attack.m_coldDamage = KUtil.GetPercentValue(damage, offense.Ablility.m_coldDamage);
		attack.m_fireDamage = KUtil.GetPercentValue(damage, offense.Ablility.m_fireDamage);
		attack.m_lightningDamage = KUtil.GetPercentValue(damage, offense.Ablility.m_lightningDamage);
		attack.m_poisonDamage = KUtil.GetPercentValue(damage, offense.Ablility.m_poisonDamage);

		// Rolled in 0–100 against CriticalChance as a percentage: with a chance of 25, rolls below
		// 25 are criticals.
		float criticalValue = Random.Range(0f, 100f);

		if (criticalValue < offense.Ablility.CriticalChance)
		{
			attack.m_critical = true;

			// 최대 데미지 확률에 걸렸으면 최대 데미지를 계산합니다.
			if (offense.Ablility.m_criticlaMaxDamage)
			{
				if (isSkill)
					damage = offense.Ablility.SkillMaxDamage;
				else
					damage = offense.Ablility.MaxDamage;
			}

			attack.m_damage = damage + KUtil.GetPercentValue(damage, offense.Ablility.CriticalDamage);
		}
		else
		{
			attack.m_critical = false;
			attack.m_damage = damage;
		}

		// Both positions are flattened to y = 0 so the direction stays horizontal; equal x and z
		// give a zero vector from normalized.
		Vector3 a = defence.TM.position;
		Vector3 b = offense.TM.position;
		a.y = 0;
		b.y = 0;

		attack.m_direction = (a - b).normalized;
		attack.m_pathAction = pathAction;
		
		{	
			
			// Buffs are copied into the attack now, so Tick fires OnHit for the buffs the attacker
			// had when the hit was queued.
			List<KBuff> buffs = offense.AgentBuff.GetBuffs();
			for (int i = 0; i < buffs.Count; i++)
			{
				KBuff buff = buffs[i];
				attack.m_attackerBuffs.Add(buff);
			}
			m_attacks.Add(attack);
		}
	}

	ulong GetUniqueID()
	{
		m_uniqueID++;

		return m_uniqueID;
	}
}
