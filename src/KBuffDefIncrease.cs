/*
 * Stacks m_buffDefIncreasePer1 on the holder by m_values[0] per activation, capped at m_values[1],
 * and resets it to zero on deactivation. The DEF_UP and DEF_DOWN fonts mark the rise and the
 * reset.
 */
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

public class KBuffDefIncrease : KBuff
{
	public KBuffDefIncrease()
	{
	}

	public override void Init(KUnit unit, float durationTime, List<ObscuredFloat> value)
	{
		base.m_type = eBUFF_TYPE.DefIncrease;
		base.Init(unit, durationTime, value);
	}

	public override void OnActive()
	{
		if (base.m_unit.Ablility.m_buffDefIncreasePer1 == base.m_values[1])
		{
			return;
		}
		KUnitAbility ability = base.m_unit.Ablility;
		ability.m_buffDefIncreasePer1 += base.m_values[0];
		// The comparison is >=, so reaching the cap exactly also takes this branch. The assigned
		// value is the same either way.
		if (base.m_unit.Ablility.m_buffDefIncreasePer1 >= base.m_values[1])
		{
			base.m_unit.Ablility.m_buffDefIncreasePer1 = base.m_values[1];
		}
		KMonoSingletonGeneratable<KDamageFontManager>.Instance.AddBuffFont(base.m_unit.TM.position, eBUFF_FONT.DEF_UP);
	}

	public override void Tick()
	{
		if (!base.m_active)
		{
			return;
		}
		// This Tick has no m_infinity check, so this effect always counts down while active.
		base.m_durationTime -= KTime.deltaTime;
		if (base.m_durationTime <= 0f)
		{
			base.m_active = false;
		}
	}

	public override void OnDeative()
	{
		base.m_unit.Ablility.m_buffDefIncreasePer1 = 0f;
		KMonoSingletonGeneratable<KDamageFontManager>.Instance.AddBuffFont(base.m_unit.TM.position, eBUFF_FONT.DEF_DOWN);
	}
}
