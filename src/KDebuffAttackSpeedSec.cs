/*
 * Sets the unit's attack speed debuff field to m_values[0] on activation and shows
 * attack-speed-down text. It then counts down and zeroes the field when deactivated.
 */
using UnityEngine;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

public class KDebuffAttackSpeedSec : KBuff
{

    public KDebuffAttackSpeedSec()
    {
    }

    public override void Init(KUnit unit, float durationTime, List<ObscuredFloat> value)
    {
        m_type = eBUFF_TYPE.AttackSpeedSec;
        base.Init(unit, durationTime, value);
    }

    public override void OnActive()
    {
        // Assigns rather than adds, so a second copy replaces the value instead of stacking.
        m_unit.Ablility.m_debuffAttackSpeed1 = m_values[0];
        KMonoSingletonGeneratable <KDamageFontManager>.Instance.AddBuffFont(m_unit.TM.position, eBUFF_FONT.ATK_SPEED_DOWN);
    }

    public override void Tick()
    {
        // Inactive buffs skip the countdown. Active ones go inactive once the time reaches zero or
        // below.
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
        // Resets the field to 0 whatever other debuffs may have set.
        m_unit.Ablility.m_debuffAttackSpeed1 = 0;
    }
}
