/*
 * Heals the unit each time it lands a hit, and counts down a duration while active. The heal comes
 * from KUtil.GetPercentValue applied to the unit's max HP with m_values[0].
 */
using UnityEngine;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

public class KBuffHitSuckHP : KBuff
{
    public KBuffHitSuckHP()
    {
    }

    public override void Init(KUnit unit, float durationTime, List<ObscuredFloat> value)
    {
        m_type = eBUFF_TYPE.HitSuckHP;
        base.Init(unit, durationTime, value);
    }

    public override void OnActive()
    {        
    }

    public override void Tick()
    {
        // There is no infinity check here, so the time always runs down while the buff is active.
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
        // Floating text appears on every hit.
        KMonoSingletonGeneratable <KDamageFontManager>.Instance.AddBuffFont(m_unit.TM.position, eBUFF_FONT.SUCK);

        // The heal ignores the damage dealt and the target. Returning 0 leaves the hit's damage
        // unchanged.
        m_unit.SetRecoveryHP(KUtil.GetPercentValue((float)m_unit.Ablility.m_maxHP, m_values[0]), true);
        return 0;
    }
}
