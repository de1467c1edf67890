/*
 * Adds extra damage taken while the unit is in the SKILL state, by the percentage in m_values[0].
 * The buff has a countdown that is skipped when it is infinite.
 */
using UnityEngine;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

public class KBuffDamageReduceSkilling : KBuff
{
    public KBuffDamageReduceSkilling()
    {
    }

    public override void Init(KUnit unit, float durationTime, List<ObscuredFloat> value)
    {
        m_type = eBUFF_TYPE.DamageReduceSkilling;
        base.Init(unit, durationTime, value);
    }

    public override void OnActive()
    {
    }

    public override void Tick()
    {
        // The infinity check comes first, so infinite buffs skip the countdown even while active.
        // Finite ones go inactive at zero or below.
        if ((bool)m_infinity)
            return;

        if (false == (bool)m_active)
            return;

        m_durationTime -= KTime.deltaTime;

        if (0.0f >= (float)m_durationTime)
        {
            m_active = false;
        }
    }

    public override void OnDeative()
    {
    }

    public override float OnDamage(int ID, int level, float damage)
    {
        // Outside SKILL the result is 0, so damage passes unchanged.
        if (m_unit.CurrentState != eUNIT_STATE.SKILL)
            return 0;

        float finalPer = 1.0f + m_values[0] * 0.01f;

        float finalDamage = damage * finalPer;

        // Only the added part is returned, rounded up. Damage 50 at 25 gives 12.5, which becomes
        // 13.
        return Mathf.CeilToInt(finalDamage - damage);
    }
}
