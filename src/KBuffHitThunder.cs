/*
 * A timed passive that may strike the target with lightning on each hit. The chance is m_values[0]
 * percent on an inclusive float roll, and the damage is m_values[1] percent of the holder's
 * Attack, credited to the holder's ID and level. A thunderbolt effect and a sound play on success.
 */
using System;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

public class KBuffHitThunder : KBuff
{
	public KBuffHitThunder()
	{
	}

	public override void Init(KUnit unit, float durationTime, List<ObscuredFloat> value)
	{
		base.Init(unit, durationTime, value);
		base.m_type = eBUFF_TYPE.HitThunder;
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
		// The local named m_unit is the hit target, while base.m_unit is the holder, which
		// supplies Attack, ID and level.
		KUnit m_unit = unit;
		float num = UnityEngine.Random.Range(0f, 100f);
		if ((float)num <= base.m_values[0])
		{
			float percentValue = KUtil.GetPercentValue(base.m_unit.Ablility.Attack, base.m_values[1]);
			m_unit.SetDamage(eELEMENT.LIGHTNING, percentValue, base.m_unit.ID, (int)base.m_unit.Ablility.m_level, false, eATTAK_TYPE.MELEE);
			// The null parent places the effect at the target's position instead of attaching it
			// to the target.
			KMonoSingletonGeneratable<KVisualFxManager>.Instance.CreateVisualFx(null, "vfx/kvfx_thunderbolt_0001", string.Empty, m_unit.TM.position, 1f, 1f, 0f, true);
			KMonoSingletonGeneratable<KSoundManager>.Instance.PlaySoundFx("kfx_thunder_0001");
		}
	}
}
