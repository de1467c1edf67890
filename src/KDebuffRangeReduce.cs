/*
 * Adds m_values[0] to the unit's attack range bonus on activation and shows range-down text. It
 * then counts down and resets the bonus to 0 on deactivation.
 */
using UnityEngine;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

public class KDebuffRangeReduce : KBuff
{
    public KDebuffRangeReduce()
    {
    }

    public override void Init(KUnit unit, float durationTime, List<ObscuredFloat> value)
    {
        m_type = eBUFF_TYPE.RangeReduce;
        base.Init(unit, durationTime, value);
    }

    public override void OnActive()
    {
        // The addition has no cap, so repeated activations stack: two activations with 1.5 give 3.
        m_unit.Ablility.m_buffAttackRange += m_values[0];
        KMonoSingletonGeneratable <KDamageFontManager>.Instance.AddBuffFont(m_unit.TM.position, eBUFF_FONT.RANGE_DOWN);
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
        // Resets the bonus to 0 rather than removing only this buff's amount.
        m_unit.Ablility.m_buffAttackRange = 0;
    }
}
