/*
 * A timed buff that adds hell-fire damage to each target the unit hits. Tick only counts down the
 * duration, and OnHit applies the extra damage.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class KBuffFireDamage : KBuff
{
    public override void Init(KUnit unit, float durationTime, System.Collections.Generic.List<CodeStage.AntiCheat.ObscuredTypes.ObscuredFloat> value)
    {
        m_type = eBUFF_TYPE.FireDamage;

        base.Init(unit, durationTime, value);
    }

    public override void OnActive()
    {
    }

    public override void Tick()
    {
        if (m_active == false)
        {
            return;
        }

        if (m_infinity == false)
        {
            m_durationTime -= KTime.deltaTime;

            if (0 >= m_durationTime)
            {
                m_active = false;
            }
        }
    }

    public override void OnDeative()
    {
    }

    public override void OnHit(KUnit unit)
    {
        // The bonus comes from the attacker's Attack and m_values[0]; it is never rolled for a
        // critical.
        float damage = KUtil.GetPercentValue(m_unit.Ablility.Attack, m_values[0]);
        unit.SetDamage(eELEMENT.HELL_FIRE, damage, m_unit.ID, (int)m_unit.Ablility.m_level, false, eATTAK_TYPE.MELEE);
    }
}
