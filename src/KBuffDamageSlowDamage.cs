/*
 * Adds extra damage taken while the unit's time scale is below 1, by the percentage in
 * m_values[0], with the usual timed expiry.
 */
using UnityEngine;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

public class KBuffDamageSlowDamage : KBuff
{
    public KBuffDamageSlowDamage()
    {
    }

    public override void Init(KUnit unit, float durationTime, List<ObscuredFloat> value)
    {
        m_type = eBUFF_TYPE.DamageSlowDamage;
        base.Init(unit, durationTime, value);
    }

    public override void OnActive()
    {
    }

    public override void Tick()
    {
        // Infinite buffs skip the countdown. Finite ones turn inactive once the time reaches zero
        // or below.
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
        // A time scale of 1 or more adds nothing.
        if ((float)m_unit.Ablility.m_timeScale >= 1)
            return 0;

        float finalPer = 1.0f + m_values[0] * 0.01f;

        float finalDamage = damage * finalPer;

        // Only the added part is returned, rounded up. Damage 50 at 25 gives 12.5, which becomes
        // 13.
        return Mathf.CeilToInt(finalDamage - damage);
    }
}
