/*
 * A timed passive whose OnHit has an m_values[0] percent chance per hit to put a Groggy debuff on
 * the target, passing m_values[1] to AddDebuff.
 */
using System;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

public class KBuffGroggy : KBuff
{
	public KBuffGroggy()
	{
	}

	public override void Init(KUnit unit, float durationTime, List<ObscuredFloat> value)
	{
		base.Init(unit, durationTime, value);
		base.m_type = eBUFF_TYPE.Groggy;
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
		if (num < (int)(float)base.m_values[0])
		{
			// The null check comes after the roll, so only a successful roll with a non-null
			// target reaches AddDebuff.
			if (null == unit)
			{
				return;
			}
			unit.AgentBuff.AddDebuff(eBUFF_TYPE.Groggy, unit, base.m_values[1], null, false);
		}
	}
}
