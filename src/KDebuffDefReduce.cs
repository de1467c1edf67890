/*
 * Stacks m_buffDefReducePer1 on the holder by m_values[0] per activation up to m_values[1], and
 * zeroes it on deactivation. The DEF_DOWN font appears only when an activation stays within the
 * cap.
 */
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

public class KDebuffDefReduce : KBuff
{
	public KDebuffDefReduce()
	{
	}

	public override void Init(KUnit unit, float durationTime, List<ObscuredFloat> value)
	{
		base.m_type = eBUFF_TYPE.DefReduce;
		base.Init(unit, durationTime, value);
	}

	public override void OnActive()
	{
		KUnitAbility ability = base.m_unit.Ablility;
		ability.m_buffDefReducePer1 += base.m_values[0];
		if (base.m_unit.Ablility.m_buffDefReducePer1 > base.m_values[1])
		{
			// With step 10 and cap 25, activations give 10 and 20, each with a font, then 30
			// clamped to 25 with no font.
			base.m_unit.Ablility.m_buffDefReducePer1 = base.m_values[1];
		}
		else
		{
			KMonoSingletonGeneratable<KDamageFontManager>.Instance.AddBuffFont(base.m_unit.TM.position, eBUFF_FONT.DEF_DOWN);
		}
	}

	public override void Tick()
	{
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
		// Set to zero, not reduced, so every stack goes at once, and no font marks the removal.
		base.m_unit.Ablility.m_buffDefReducePer1 = 0f;
	}
}
