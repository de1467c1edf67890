/*
 * While active and below max HP, heals the unit once per full second. The amount comes from max HP
 * and m_values[0], and floating text is shown with each heal. Tick never counts down the duration.
 */
using UnityEngine;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

public class KBuffRegenHP : KBuff
{
    public KBuffRegenHP()
    {
    }

    public override void Init(KUnit unit, float durationTime, List<ObscuredFloat> value)
    {
        m_type = eBUFF_TYPE.RegenHP;
        base.Init(unit, durationTime, value);
    }

    public override void OnActive()
    {
    }

    public override void Tick()
    {
        if (false == (bool)m_active)
            return;

        // At full HP the timer pauses, so time spent there does not count toward the next heal.
        if (m_unit.Ablility.m_HP >= m_unit.Ablility.m_maxHP)
            return;

        m_accumTime += KTime.deltaTime;

        if (m_accumTime >= 1.0f)
        {
            // The fraction past one second is kept for the next heal.
            m_accumTime--;

            m_unit.SetRecoveryHP(KUtil.GetPercentValue((float)m_unit.Ablility.m_maxHP, m_values[0]), true);
            KMonoSingletonGeneratable <KDamageFontManager>.Instance.AddBuffFont(m_unit.TM.position, eBUFF_FONT.HEAL);
        }
    }

    public override void OnDeative()
    {
    }
}
