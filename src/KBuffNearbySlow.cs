/*
 * Every m_values[0] seconds, applies a strength-30 Slow to each damageable unit on another team
 * within 5 units of the holder, passing m_values[1] to AddDebuff. Tick does not check m_active or
 * count down the duration, so the pulses continue for as long as Tick is called. m_accumTime is
 * reset in Init.
 */
using System;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

public class KBuffNearbySlow : KBuff
{
	public KBuffNearbySlow()
	{
	}

	public override void Init(KUnit unit, float durationTime, List<ObscuredFloat> value)
	{
		base.Init(unit, durationTime, value);
		base.m_type = eBUFF_TYPE.NearbySlow;
		this.m_accumTime = 0f;
	}

	public override void OnActive()
	{
	}

	public override void Tick()
	{
		this.m_accumTime += KTime.deltaTime;
		if (this.m_accumTime >= base.m_values[0])
		{
			// Subtracting instead of zeroing keeps the leftover time. With an interval of 2 and an
			// accumulated 2.3, the next pulse comes after 1.7 more. A long frame still fires only
			// one pulse.
			this.m_accumTime -= base.m_values[0];
			int i = 0;
			while (i < KMonoSingletonGeneratable<KActorManager>.Instance.m_units.Count)
			{
				KUnit kUnit = KMonoSingletonGeneratable<KActorManager>.Instance.m_units[i];
				if (kUnit.IsPossibleDamage())
				{
					if (kUnit.Team != base.m_unit.Team)
					{
						float num = UnityEngine.Vector3.Distance(base.m_unit.TM.position, kUnit.TM.position);
						// The radius is fixed at 5 world units and is measured in full 3D, height
						// included.
						if ((float)5 >= num)
						{
							List<ObscuredFloat> list = new List<ObscuredFloat>();
							list.Add(30f);
							float castValue = base.m_values[1];
							kUnit.AgentBuff.AddDebuff(eBUFF_TYPE.Slow, kUnit, castValue, list, false);
							// The sound plays once for each unit slowed, so several targets in
							// range play it several times in one pulse.
							KMonoSingletonGeneratable<KSoundManager>.Instance.PlaySoundFx("kfx_freeze_0001");
						}
					}
				}
				i++;
			}
		}
	}

	public override void OnDeative()
	{
	}
}
