/*
 * Adds m_values[0] to the same attack speed field that KBuffAttackSpeed uses, capped from above at
 * m_values[1]. It has a countdown and shows no floating text, and deactivation zeroes the field.
 */
using UnityEngine;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

public class KDebuffAttackSpeedReduce : KBuff
{
    public KDebuffAttackSpeedReduce()
    {
    }

    public override void Init(KUnit unit, float durationTime, List<ObscuredFloat> value)
    {
        m_type = eBUFF_TYPE.AttackSpeedReduce;
        base.Init(unit, durationTime, value);
    }

    public override void OnActive()
    {
        // There is no early return at the cap here: the value is added and then clamped.
        m_unit.Ablility.m_buffAttackSpeed1 += m_values[0];

        if (m_unit.Ablility.m_buffAttackSpeed1 > m_values[1])
            m_unit.Ablility.m_buffAttackSpeed1 = m_values[1];
    }

    public override void Tick()
    {
        // Inactive buffs skip the countdown. Active ones go inactive at zero or below.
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
        // Zeroes the whole shared field, including any share from KBuffAttackSpeed.
        m_unit.Ablility.m_buffAttackSpeed1 = 0;
    }
}
