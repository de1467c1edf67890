/*
 * A timed passive whose OnHit poisons every target it hits, with no chance roll. The damage is
 * m_values[0] percent of the holder's Attack, sent with the holder's ID and level, and m_values[1]
 * becomes AddDebuff's third argument.
 */
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

public class KBuffPoisonDamage : KBuff
{
	public KBuffPoisonDamage()
	{
	}

	public override void Init(KUnit unit, float durationTime, List<ObscuredFloat> value)
	{
		base.m_type = eBUFF_TYPE.PoisonDamage;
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
		// The list is damage, ID, level, the same order KBuffHitPoison uses.
		List<ObscuredFloat> list = new List<ObscuredFloat>();
		float percentValue = KUtil.GetPercentValue(base.m_unit.Ablility.Attack, base.m_values[0]);
		list.Add(percentValue);
		list.Add(base.m_unit.ID);
		list.Add(base.m_unit.Ablility.m_level);
		float castValue = base.m_values[1];
		unit.AgentBuff.AddDebuff(eBUFF_TYPE.Poison, unit, castValue, list, false);
	}
}
