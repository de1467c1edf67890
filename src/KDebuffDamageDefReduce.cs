/*
 * Adds m_values[0] to the holder's m_buffDefReducePer2 on each activation, capped at m_values[1],
 * and resets it to zero when the effect ends. No font is shown for either change.
 */
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

public class KDebuffDamageDefReduce : KBuff
{
	public KDebuffDamageDefReduce()
	{
	}

	public override void Init(KUnit unit, float durationTime, List<ObscuredFloat> value)
	{
		base.m_type = eBUFF_TYPE.DamageDefenseReduce;
		base.Init(unit, durationTime, value);
	}

	public override void OnActive()
	{
		// Unlike the increase effects, there is no early return at the cap. The add always happens
		// and the clamp then pulls the value back.
		KUnitAbility ability = base.m_unit.Ablility;
		ability.m_buffDefReducePer2 += base.m_values[0];
		if (base.m_unit.Ablility.m_buffDefReducePer2 > base.m_values[1])
		{
			base.m_unit.Ablility.m_buffDefReducePer2 = base.m_values[1];
		}
	}

	public override void Tick()
	{
		if (!base.m_active)
		{
			return;
		}
		// There is no m_infinity check, so the countdown always runs while active.
		base.m_durationTime -= KTime.deltaTime;
		if (base.m_durationTime <= 0f)
		{
			base.m_active = false;
		}
	}

	public override void OnDeative()
	{
		base.m_unit.Ablility.m_buffDefReducePer2 = 0f;
	}
}
