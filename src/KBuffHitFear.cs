/*
 * A timed passive that may fear the target on hit, gated by a cooldown stored on the holder.
 * m_values[0] is the chance and m_values[1] goes to SetCrowdControl.
 */
using System;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

public class KBuffHitFear : KBuff
{
	public KBuffHitFear()
	{
	}

	public override void Init(KUnit unit, float durationTime, List<ObscuredFloat> value)
	{
		base.Init(unit, durationTime, value);
		base.m_type = eBUFF_TYPE.HitFear;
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
		// The cooldown lives on the holder, not the target, so one holder cannot fear anyone again
		// until its own timer reaches zero.
		if (base.m_unit.m_ignoreCrowdControlTime > 0f)
		{
			return;
		}
		int num = UnityEngine.Random.Range(0, 100);
		if (num < (int)(float)base.m_values[0])
		{
			// The cooldown is set before fear is applied, using the configured
			// m_ignoreCrowdControlTime.
			base.m_unit.m_ignoreCrowdControlTime = KMonoSingletonGeneratable<KConfig>.Instance.m_cfgData.m_ignoreCrowdControlTime;
			unit.SetCrowdControl(base.m_values[1], eCROWD_CONTROL_TYPE.FEAR);
		}
	}
}
