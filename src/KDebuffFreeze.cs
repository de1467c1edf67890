/*
 * A Freeze debuff whose duration is first shortened by the target's tenacity. It puts the unit in
 * the FREEZE state on activation and returns it to STAND when the countdown runs out.
 */
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

public class KDebuffFreeze : KBuff
{
	public KDebuffFreeze()
	{
	}

	public override void Init(KUnit unit, float durationTime, List<ObscuredFloat> value)
	{
		// The shortening happens before base.Init, so the base stores the reduced duration.
		durationTime = KUtil.GetReduceValueByPercent(durationTime, (float)unit.Ablility.m_tenacity);
		base.m_type = eBUFF_TYPE.Freeze;
		base.Init(unit, durationTime, value);
	}

	public override void OnActive()
	{
		base.m_unit.SetNextState(eUNIT_STATE.FREEZE);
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
		// STAND is forced on removal whatever state the unit would otherwise return to.
		base.m_unit.SetNextState(eUNIT_STATE.STAND);
	}
}
