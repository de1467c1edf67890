/*
 * Adds bonus damage when this unit hits a target whose time scale is below 1, by the percentage in
 * m_values[0]. The buff runs the standard countdown unless infinite.
 */
using UnityEngine;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

public class KBuffHitSlowDamage : KBuff
{
    public KBuffHitSlowDamage()
    {
    }

    public override void Init(KUnit unit, float durationTime, List<ObscuredFloat> value)
    {
        m_type = eBUFF_TYPE.HitSlowDamage;
        base.Init(unit, durationTime, value);
    }

    public override void OnActive()
    {
    }

    public override void Tick()
    {
        // Infinite buffs skip the countdown. Finite ones go inactive at zero or below.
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

    public override float OnHitDamage(KUnit unit, float damage)
    {
        // The target's time scale is checked. At 1 or more, no bonus is given.
        if (unit.Ablility.m_timeScale >= 1)
            return 0;

        float finalPer = 1.0f + m_values[0] * 0.01f;

        float finalDamage = damage * finalPer;

        // Only the extra part is returned, rounded up. Damage 50 at 25 gives 12.5, which becomes
        // 13.
        return Mathf.CeilToInt(finalDamage - damage);
    }
}
