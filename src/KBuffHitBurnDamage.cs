/*
 * When this unit hits a target that carries a Burn debuff, adds bonus damage by the percentage in
 * m_values[0]. The buff has the standard countdown, skipped while infinite.
 */
using UnityEngine;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

public class KBuffHitBurnDamage : KBuff
{
    public KBuffHitBurnDamage()
    {
    }

    public override void Init(KUnit unit, float durationTime, List<ObscuredFloat> value)
    {
        m_type = eBUFF_TYPE.HitBurnDamage;
        base.Init(unit, durationTime, value);
    }

    public override void OnActive()
    {
    }

    public override void Tick()
    {
        // Finite buffs lose the frame time each tick and go inactive at zero or below.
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
        //이 버프는 자신에게 달릴때 가 아니라 상대에게 버프가 달릴떄 작동됨.
        KBuff DebuffBuff = unit.AgentBuff.GetDebuffByType(eBUFF_TYPE.Burn);
        if (DebuffBuff == null)
            return 0;

        float finalPer = 1.0f + m_values[0] * 0.01f;

        float finalDamage = damage * finalPer;

        // Returns only the added part, rounded up: 50 damage at 25 gives 13. A target with no Burn
        // gets 0.
        return Mathf.CeilToInt(finalDamage - damage);
    }
}
