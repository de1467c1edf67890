/*
 * Raises the holder's m_buffDefIncreasePer2 by one step on each activation, up to a cap, and
 * clears it when the timed effect ends. m_values[0] is the step and m_values[1] is the cap. Tick
 * counts down only while the effect is active and not infinite.
 */
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

public class KBuffDamageDefIncrease : KBuff
{
	public KBuffDamageDefIncrease()
	{
	}

	public override void Init(KUnit unit, float durationTime, List<ObscuredFloat> value)
	{
		base.m_type = eBUFF_TYPE.DamageDefIncrease;
		base.Init(unit, durationTime, value);
	}

	public override void OnActive()
	{
		// A stat already at the cap skips both the add and the DEF_UP font, so repeat activations
		// at the cap show nothing.
		if (base.m_unit.Ablility.m_buffDefIncreasePer2 == base.m_values[1])
		{
			return;
		}
		KUnitAbility ability = base.m_unit.Ablility;
		ability.m_buffDefIncreasePer2 += base.m_values[0];
		// Clamp the stat. With step 5 and cap 12, activations give 5, 10, then 15 clamped to 12; a
		// fourth activation returns early.
		if (base.m_unit.Ablility.m_buffDefIncreasePer2 > base.m_values[1])
		{
			base.m_unit.Ablility.m_buffDefIncreasePer2 = base.m_values[1];
		}
		KMonoSingletonGeneratable<KDamageFontManager>.Instance.AddBuffFont(base.m_unit.TM.position, eBUFF_FONT.DEF_UP);
	}

	public override void Tick()
	{
		if (base.m_infinity)
		{
			return;
		}
		if (!base.m_active)
		{
			return;
		}
		base.m_durationTime -= KTime.deltaTime;
		if (base.m_durationTime <= 0f)
		{
			base.m_active = false;
		}
	}

	public override void OnDeative()
	{
		// Set to zero rather than subtracting, so all stacked steps are dropped at once.
		base.m_unit.Ablility.m_buffDefIncreasePer2 = 0f;
		KMonoSingletonGeneratable<KDamageFontManager>.Instance.AddBuffFont(base.m_unit.TM.position, eBUFF_FONT.DEF_DOWN);
	}
}
