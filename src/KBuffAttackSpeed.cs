/*
 * Raises the unit's shared attack speed bonus (m_buffAttackSpeed1) by a step when activated, and
 * never lets it pass a ceiling. Tick then counts down the duration and marks the buff inactive
 * when it runs out. The values list holds the step in slot 0 and the ceiling in slot 1.
 */
using UnityEngine;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

public class KBuffAttackSpeed : KBuff
{
    public KBuffAttackSpeed()
    {
    }

    public override void Init(KUnit unit, float durationTime, List<ObscuredFloat> value)
    {
        m_type = eBUFF_TYPE.AttackSpeed;
        base.Init(unit, durationTime, value);

        m_accumValue = 0;
    }

    public override void OnActive()
    {
        // If the bonus is already at or above the ceiling, nothing is added and no floating text
        // appears. Example: step 10, ceiling 30, current 25 gives 35, which is clamped back to 30.
        if (m_unit.Ablility.m_buffAttackSpeed1 >= m_values[1])
            return;

        m_unit.Ablility.m_buffAttackSpeed1 += m_values[0];

        if (m_unit.Ablility.m_buffAttackSpeed1 > m_values[1])
            m_unit.Ablility.m_buffAttackSpeed1 = m_values[1];

        KMonoSingletonGeneratable <KDamageFontManager>.Instance.AddBuffFont(m_unit.TM.position, eBUFF_FONT.ATK_SPEED_UP);
    }

    public override void Tick()
    {
        // Inactive and infinite buffs skip the countdown. Otherwise it drops by the frame time and
        // turns the buff inactive once it reaches zero or below.
        if (false == (bool)m_active)
            return;

        if ((bool)m_infinity)
            return;

        m_durationTime -= KTime.deltaTime;

        if (0.0f >= (float)m_durationTime)
        {
            m_active = false;
        }
    }

    public override void OnDeative()
    {
        // Clears the whole shared field instead of removing only this buff's step.
        m_unit.Ablility.m_buffAttackSpeed1 = 0;
    }
}
