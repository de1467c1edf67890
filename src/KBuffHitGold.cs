/*
 * A timed passive that drops money at the target's position on a hit. The chance is m_values[0]
 * percent and the amount is m_values[1].
 */
using System;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

public class KBuffHitGold : KBuff
{
	public KBuffHitGold()
	{
	}

	public override void Init(KUnit unit, float durationTime, List<ObscuredFloat> value)
	{
		base.Init(unit, durationTime, value);
		base.m_type = eBUFF_TYPE.HitGold;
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
		// This local shadows the field name but holds the hit target, so the money drops where the
		// target stands, not at the holder.
		KUnit m_unit = unit;
		float num = UnityEngine.Random.Range(0f, 100f);
		if ((float)num <= base.m_values[0])
		{
			// The cast truncates, so an amount of 12.7 drops 12.
			int amount = (int)((float)base.m_values[1]);
			KMonoSingletonGeneratable<KActorManager>.Instance.CreateDropMoney(m_unit.TM.position, amount);
			KMonoSingletonGeneratable<KSoundManager>.Instance.PlaySoundFx("kfx_drop_moeny");
		}
	}
}
