/*
 * A timed passive that may set the target on fire on each hit. The chance is m_values[0] percent,
 * and the burn damage is m_values[1] percent of the holder's Attack. The Burn debuff receives a
 * list of damage, source ID and source level, and a sound plays on success.
 */
using System;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

public class KBuffHitBurn : KBuff
{
	public KBuffHitBurn()
	{
	}

	public override void Init(KUnit unit, float durationTime, List<ObscuredFloat> value)
	{
		base.Init(unit, durationTime, value);
		base.m_type = eBUFF_TYPE.HitBurn;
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
		// A float roll covers 0 to 100 inclusive and is compared with <=, so a chance of 100
		// always succeeds and a chance of 0 succeeds only on an exact 0.
		if ((float)num <= base.m_values[0])
		{
			// The list order is damage, holder ID, holder level; the Burn debuff receives the
			// values in this order.
			List<ObscuredFloat> list = new List<ObscuredFloat>();
			float percentValue = KUtil.GetPercentValue(base.m_unit.Ablility.Attack, base.m_values[1]);
			list.Add(percentValue);
			list.Add(base.m_unit.ID);
			list.Add(base.m_unit.Ablility.m_level);
			// The burn length is fixed at 5 and does not come from m_values.
			float castValue = 5f;
			unit.AgentBuff.AddDebuff(eBUFF_TYPE.Burn, unit, castValue, list, false);
			KMonoSingletonGeneratable<KSoundManager>.Instance.PlaySoundFx("kfx_shot_fire_0001");
		}
	}
}
