/*
 * A Groggy debuff whose duration is first reduced by the target's tenacity. It sets the GROGGY
 * state on activation and returns the unit to STAND on deactivation.
 */
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

public class KDebuffGroggy : KBuff
{
	public KDebuffGroggy()
	{
	}

	public override void Init(KUnit unit, float durationTime, List<ObscuredFloat> value)
	{
		// The reduction runs before base.Init, so only the shortened time is ever counted down.
		durationTime = KUtil.GetReduceValueByPercent(durationTime, (float)unit.Ablility.m_tenacity);
		base.m_type = eBUFF_TYPE.Groggy;
		base.Init(unit, durationTime, value);
	}

	public override void OnActive()
	{
		base.m_unit.SetNextState(eUNIT_STATE.GROGGY);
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
		// The unit goes to STAND even if another state would have followed.
		base.m_unit.SetNextState(eUNIT_STATE.STAND);
	}
}
