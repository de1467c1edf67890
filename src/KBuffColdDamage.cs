/*
 * A timed passive held by a unit: Tick counts the duration down unless the effect is infinite, and
 * every hit the holder lands runs OnHit, which slows the target and then deals cold damage worked
 * out from the holder's attack.
 */
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

public class KBuffColdDamage : KBuff
{
	public KBuffColdDamage()
	{
	}

	public override void Init(KUnit unit, float durationTime, List<ObscuredFloat> value)
	{
		base.m_type = eBUFF_TYPE.ColdDamage;
		base.Init(unit, durationTime, value);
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
		List<ObscuredFloat> list = new List<ObscuredFloat>();
		list.Add(0.6f);
		// No chance roll here. m_values[1] becomes the third AddDebuff argument for the slow, and
		// m_values[0] is the percent of the holder's Attack dealt as damage below.
		float castValue = base.m_values[1];
		unit.AgentBuff.AddDebuff(eBUFF_TYPE.Slow, unit, castValue, list, false);
		float percentValue = KUtil.GetPercentValue(base.m_unit.Ablility.Attack, base.m_values[0]);
		unit.SetDamage(eELEMENT.COLD, percentValue, base.m_unit.ID, (int)base.m_unit.Ablility.m_level, false, eATTAK_TYPE.MELEE);
	}
}
