/*
 * Adds bonus damage when this unit hits a target that carries a Poison debuff, by the percentage
 * in m_values[0]. The buff runs the standard countdown unless infinite.
 */
using UnityEngine;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

public class KBuffHitPoisonDamage : KBuff
{
    public KBuffHitPoisonDamage()
    {
    }

    public override void Init(KUnit unit, float durationTime, List<ObscuredFloat> value)
    {
        m_type = eBUFF_TYPE.HitPoisonDamage;
        base.Init(unit, durationTime, value);
    }

    public override void OnActive()
    {
    }

    public override void Tick()
    {
        // Infinite buffs skip the countdown. Finite ones lose the frame time and go inactive at
        // zero or below.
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
        // The Poison debuff is looked up on the hit unit, not on this one.
        KBuff DebuffBuff = unit.AgentBuff.GetDebuffByType(eBUFF_TYPE.Poison);
        if (DebuffBuff == null)
            return 0;

        float finalPer = 1.0f + m_values[0] * 0.01f;

        float finalDamage = damage * finalPer;

        // Only the added part is returned, rounded up: 50 damage at 25 gives 13. With no Poison
        // the result is 0.
        return Mathf.CeilToInt(finalDamage - damage);
    }
}
