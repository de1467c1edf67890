/*
 * Each tick, checks whether the unit is in SKILL and its one-time damage bonus is 0. If so, it
 * fills that bonus with m_values[0] and shows attack-up text.
 */
using UnityEngine;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

//이 버프는 한번 적용되면 해제되지 않는다.
public class KBuffSkillAfterDamage : KBuff
{
    public KBuffSkillAfterDamage()
    {
    }

    public override void Init(KUnit unit, float durationTime, List<ObscuredFloat> value)
    {
        m_type = eBUFF_TYPE.SkillAfterDamage;
        base.Init(unit, durationTime, value);
    }

    public override void OnActive()
    {
    }

    public override void Tick()
    {
        // The zero check stops any refill until the field is back at 0. Outside SKILL nothing
        // happens.
        if ((m_unit.CurrentState == eUNIT_STATE.SKILL) && (m_unit.Ablility.m_onceIncreaseDamage == 0.0f))
        {
            KMonoSingletonGeneratable<KDamageFontManager>.Instance.AddBuffFont(m_unit.TM.position, eBUFF_FONT.ATK_UP);
            m_unit.Ablility.m_onceIncreaseDamage = m_values[0];
        }
    }

    public override void OnDeative()
    {
    }
}
