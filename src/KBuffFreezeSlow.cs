/*
 * A timed passive whose OnHit rolls a percent chance from m_values[0] on each hit. On success it
 * freezes the target, or slows it if the target is immune to freezing. The duration countdown in
 * Tick matches the other on-hit passives.
 */
using System;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

public class KBuffFreezeSlow : KBuff
{
	public KBuffFreezeSlow()
	{
	}

	public override void Init(KUnit unit, float durationTime, List<ObscuredFloat> value)
	{
		base.Init(unit, durationTime, value);
		base.m_type = eBUFF_TYPE.Freeze;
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
			// Freeze-immune targets get a strength-30 Slow for DEFINE.BUFF_FIXED_TIME_1 instead,
			// so a successful roll still applies something. Other targets get Freeze with
			// m_values[1].
			if (unit.Ablility.m_immuneFreez)
			{
				List<ObscuredFloat> list = new List<ObscuredFloat>();
				list.Add(30f);
				unit.AgentBuff.AddDebuff(eBUFF_TYPE.Slow, unit, DEFINE.BUFF_FIXED_TIME_1, list, false);
			}
			else
			{
				unit.AgentBuff.AddDebuff(eBUFF_TYPE.Freeze, unit, base.m_values[1], null, false);
			}
		}
	}
}
