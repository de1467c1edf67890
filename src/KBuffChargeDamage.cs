/*
 * Builds up a damage percentage bonus for every full second the unit spends outside the SKILL
 * state. It adds m_values[0] per second, up to the cap in m_values[1]. Entering SKILL only
 * restarts the timer, and the bonus already gained stays.
 */
using UnityEngine;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

public class KBuffChargeDamage : KBuff
{
    /// <summary>
    /// Seconds gathered toward the next step; the fraction carries over between steps.
    /// </summary>
    private float m_chargeTime = 0.0f;

    public KBuffChargeDamage()
    {
    }

    public override void Init(KUnit unit, float durationTime, List<ObscuredFloat> value)
    {
        m_type = eBUFF_TYPE.ChargeDamage;
        base.Init(unit, durationTime, value);
        m_chargeTime = 0.0f;
    }

    public override void OnActive()
    {
    }

    public override void Tick()
    {
        // Tick never counts down a duration here, so the charging goes on for as long as Tick is
        // called.
        if (m_unit.CurrentState != eUNIT_STATE.SKILL)
        {
            m_chargeTime += KTime.deltaTime;

            if (m_chargeTime >= 1.0f)
            {
                // Subtracting one instead of zeroing keeps the overshoot. With 0.4 s frames the
                // timer goes 0.4, 0.8, 1.2, a step is taken, and 0.2 is left.
                m_chargeTime--;

                // At exactly the cap, no step is added and no text is shown; above the cap, the
                // clamp below pulls the bonus back down.
                if (m_unit.Ablility.m_buffChargeDamagePer == m_values[1])
                    return;

                m_unit.Ablility.m_buffChargeDamagePer += m_values[0];

                if (m_unit.Ablility.m_buffChargeDamagePer >= m_values[1])
                    m_unit.Ablility.m_buffChargeDamagePer = m_values[1];

                KMonoSingletonGeneratable <KDamageFontManager>.Instance.AddBuffFont(m_unit.TM.position, eBUFF_FONT.ATK_UP);

            }
        }
        else
        {
            m_chargeTime = 0;
        }
    }

    public override void OnDeative()
    {
    }
}
