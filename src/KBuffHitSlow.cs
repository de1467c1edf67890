/*
 * A timed passive that may slow the target on each hit. The chance is m_values[0] percent on an
 * integer roll of 0 to 99, and the slow strength is m_values[1].
 */
using System;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

public class KBuffHitSlow : KBuff
{
	public KBuffHitSlow()
	{
	}

	public override void Init(KUnit unit, float durationTime, List<ObscuredFloat> value)
	{
		base.Init(unit, durationTime, value);
		base.m_type = eBUFF_TYPE.HitSlow;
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
		int num = UnityEngine.Random.Range(0, 100);
		// With a chance of 40, rolls 0–39 succeed, which is 40 of 100 outcomes.
		if (num < (int)(float)base.m_values[0])
		{
			List<ObscuredFloat> list = new List<ObscuredFloat>();
			list.Add(base.m_values[1]);
			// Only the strength comes from m_values; the duration is always
			// DEFINE.BUFF_FIXED_TIME_1.
			unit.AgentBuff.AddDebuff(eBUFF_TYPE.Slow, unit, DEFINE.BUFF_FIXED_TIME_1, list, false);
		}
	}
}
