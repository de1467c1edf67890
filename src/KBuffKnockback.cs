/*
 * A timed passive that may push the hit target away from the holder. Targets immune to knockback
 * or ignoring crowd control are skipped before any roll. A chance roll on m_values[0] comes first,
 * then the target's resistance roll. On success the code stores a flat push direction and switches
 * the target to the KNOCKBACK state, which does the movement.
 */
using System;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

public class KBuffKnockback : KBuff
{
	public KBuffKnockback()
	{
	}

	public override void Init(KUnit unit, float durationTime, List<ObscuredFloat> value)
	{
		base.Init(unit, durationTime, value);
		base.m_type = eBUFF_TYPE.Knockback;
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

	public override void OnHit(KUnit damagedUnit)
	{
		// Both checks run before any roll, so immune targets consume no random numbers.
		if (damagedUnit.Ablility.m_immuneKnockback)
		{
			return;
		}
		if (damagedUnit.AgentBuff.IsIgnoreCC(damagedUnit))
		{
			return;
		}
		int num = UnityEngine.Random.Range(0, 100);
		if (num < (int)(float)base.m_values[0])
		{
			int num2 = UnityEngine.Random.Range(0, 100);
			// A second roll against the target's m_ignorePerKnockback can cancel the push.
			if ((float)num2 < damagedUnit.Ablility.m_ignorePerKnockback)
			{
				return;
			}
			Vector3 position = base.m_unit.transform.position;
			Vector3 position2 = damagedUnit.transform.position;
			// Zeroing both heights keeps the direction horizontal. Otherwise a height difference
			// would tilt the push up or down.
			position.y = (position2.y = 0f);
			Vector3 knockbackDirection = position2 - position;
			// If both units stand at the same flat point, Normalize leaves a zero vector, so the
			// push has no direction.
			knockbackDirection.Normalize();
			// The direction must be stored before the state change, because the KNOCKBACK state is
			// what uses it.
			damagedUnit.m_knockbackDirection = knockbackDirection;
			damagedUnit.SetNextState(eUNIT_STATE.KNOCKBACK);
		}
	}
}
