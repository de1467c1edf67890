/*
 * Each tick, counts the living enemy units outside the unit's attack range. It sets a second
 * damage bonus field to m_values[0] per enemy, with no cap, and deactivation zeroes that field.
 */
using UnityEngine;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

public class KBuffOutRangeAddDamage : KBuff
{
    public KBuffOutRangeAddDamage()
    {
    }

    public override void Init(KUnit unit, float durationTime, List<ObscuredFloat> value)
    {
        m_type = eBUFF_TYPE.OutRangeAddDamage;
        base.Init(unit, durationTime, value);
    }

    public override void OnActive()
    {
    }

    public override void Tick()
    {
        //공격범위 밖에 있는 적 계산
        int count = 0;

        int nUnitsCount = KMonoSingletonGeneratable<KActorManager>.Instance.m_units.Count;
        for (int i = 0; i < nUnitsCount; ++i)
        {
            KUnit unit = KMonoSingletonGeneratable<KActorManager>.Instance.m_units[i];
            // Dead units and same-team units are skipped before the range test.
            if (unit.IsDie() == true)
                continue;

            if (unit.Team == m_unit.Team)
                continue;

            if (KUtil.IsInsideDistance(m_unit.TM.position, unit.TM.position, m_unit.Ablility.AttackRange) == false)
            {
                ++count;
            }
        }

        // Example: 2 per enemy with 4 enemies outside range gives 8. The value is overwritten each
        // tick, not added to.
        m_unit.Ablility.m_buffAddDamagePer2 = m_values[0] * count;
    }

    public override void OnDeative()
    {
        m_unit.Ablility.m_buffAddDamagePer2 = 0;
    }
}
