/*
 * A timed passive that may poison the target on each hit. The chance is m_values[0] percent,
 * compared as a float from 0 to 100 with <=, so 100 always succeeds. The poison damage is
 * m_values[1] percent of the holder's Attack. A Poison debuff of fixed length 5 receives damage,
 * source ID and source level, and a sound plays.
 */
using System;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

public class KBuffHitPoison : KBuff
{
	public KBuffHitPoison()
	{
	}

	public override void Init(KUnit unit, float durationTime, List<ObscuredFloat> value)
	{
		base.Init(unit, durationTime, value);
		base.m_type = eBUFF_TYPE.HitPoison;
	}

	public override void OnActive()
	{
	}

	public override void Tick()
	{
		if (!base.m_active)
		{
			return;
		}
		if (!base.m_infinity)
		{
			base.m_durationTime -= KTime.deltaTime;
			if (base.m_durationTime <= 0f)
			{
				base.m_active = false;
			}
		}
	}

	public override void OnDeative()
	{
	}

	public override void OnHit(KUnit unit)
	{
		float num = UnityEngine.Random.Range(0f, 100f);
		if ((float)num <= base.m_values[0])
		{
			// The list layout of damage, ID and level matches the one KBuffHitBurn and
			// KBuffPoisonDamage send.
			List<ObscuredFloat> list = new List<ObscuredFloat>();
			float percentValue = KUtil.GetPercentValue(base.m_unit.Ablility.Attack, base.m_values[1]);
			list.Add(percentValue);
			list.Add(base.m_unit.ID);
			list.Add(base.m_unit.Ablility.m_level);
			// The length is fixed and ignores m_values. KBuffPoisonDamage takes it from
			// m_values[1] instead.
			float castValue = 5f;
			unit.AgentBuff.AddDebuff(eBUFF_TYPE.Poison, unit, castValue, list, false);
			KMonoSingletonGeneratable<KSoundManager>.Instance.PlaySoundFx("kfx_hit_poison_0001");
		}
	}
}
