/*
 * Each tick, counts the living enemy units within the unit's attack range. It sets the damage
 * bonus to m_values[0] per enemy, counting at most 7 enemies. The value is rewritten every tick
 * and zeroed on deactivation.
 */
using UnityEngine;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

public class KBuffInRangeAddDamage : KBuff
{
    public KBuffInRangeAddDamage()
    {
    }

    public override void Init(KUnit unit, float durationTime, List<ObscuredFloat> value)
    {
        m_type = eBUFF_TYPE.InRangeAddDamage;
        base.Init(unit, durationTime, value);
    }

    public override void OnActive()
    {
    }

    /// <summary>
    /// Runs whether or not the buff is active, and there is no countdown.
    /// </summary>
    public override void Tick()
    {
        //공격범위 내에 있는 적 계산
        int count = 0;

        int nUnitsCount = KMonoSingletonGeneratable<KActorManager>.Instance.m_units.Count;
        for (int i = 0; i < nUnitsCount; ++i)
        {
            KUnit unit = KMonoSingletonGeneratable<KActorManager>.Instance.m_units[i];
            // Dead units and same-team units are skipped, so only living enemies count.
            if (unit.IsDie() == true)
                continue;

            if (unit.Team == m_unit.Team)
                continue;

            if (KUtil.IsInsideDistance(m_unit.TM.position, unit.TM.position, m_unit.Ablility.AttackRange) == true)
            {
                ++count;
            }
        }

        // Example: 3 per enemy with 9 enemies in range gives 7 × 3 = 21.
        if (count > 7)
            count = 7;

        m_unit.Ablility.m_buffAddDamagePer = m_values[0] * count;
    }

    public override void OnDeative()        
    {
        m_unit.Ablility.m_buffAddDamagePer = 0;
    }
}
