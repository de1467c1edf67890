/*
 * A lightning damage-over-time debuff. While active it deals m_values[0] lightning damage once per
 * accumulated second and plays a spark effect on the unit. The last two list entries are passed as
 * the source ID and level. The duration counts down on the same Tick.
 */
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

public class KDebuffLightning : KBuff
{
	public KDebuffLightning()
	{
	}

	public override void Init(KUnit unit, float durationTime, List<ObscuredFloat> value)
	{
		base.m_type = eBUFF_TYPE.Lightning;
		base.Init(unit, durationTime, value);
	}

	public override void OnActive()
	{
		// Starting at 1 makes the first active Tick hit at once. A 3-second debuff then hits at
		// roughly 0, 1 and 2 seconds.
		this.m_accumTime = 1f;
	}

	public override void Tick()
	{
		if (!base.m_active)
		{
			return;
		}
		this.m_accumTime += KTime.deltaTime;
		if (this.m_accumTime >= 1f)
		{
			this.m_accumTime -= 1f;
			float castValue = base.m_values[0];
			// Indexing from the end takes the last two entries, which are passed in the same
			// SetDamage positions where the hit effects pass the source unit's ID and level.
			int castValue2 = (int)base.m_values[base.m_values.Count - 2];
			int castValue3 = (int)base.m_values[base.m_values.Count - 1];
			base.m_unit.SetDamage(eELEMENT.LIGHTNING, castValue, castValue2, castValue3, false, eATTAK_TYPE.MELEE);
			KMonoSingletonGeneratable<KVisualFxManager>.Instance.CreateVisualFx(base.m_unit.gameObject, "vfx/kvfx_hit_electricity_0001", "root", new Vector3(0f, 0.5f, 0f), 1f, 1f, 0f, true);
		}
		base.m_durationTime -= KTime.deltaTime;
		if (base.m_durationTime <= 0f)
		{
			base.m_active = false;
		}
	}

	public override void OnDeative()
	{
	}
}
