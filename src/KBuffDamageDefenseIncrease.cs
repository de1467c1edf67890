/*
 * Whenever the unit takes damage, adds a separate DamageDefIncrease buff to the same unit, with
 * this buff's two values and the fixed duration DEFINE.BUFF_FIXED_TIME_1. It has no countdown of
 * its own.
 */
using UnityEngine;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;


public class KBuffDamageDefenseIncrease : KBuff
{
    public KBuffDamageDefenseIncrease()
    {
    }

    public override void Init(KUnit unit, float durationTime, List<ObscuredFloat> value)
    {
        m_type = eBUFF_TYPE.DamageDefenseIncrease;
        base.Init(unit, durationTime, value);
    }

    public override void OnActive()
    {        
    }

    public override void Tick()
    {
    }

    public override void OnDeative()        
    {
    }

    /// <summary>
    /// Returns 0, so the incoming damage is left as is. A new side buff is requested on every
    /// damage call.
    /// </summary>
    public override float OnDamage(int ID, int level, float damage)
    {
        //피격되어 방어력 증가됨
        List<ObscuredFloat> values = new List<ObscuredFloat>();
        values.Add(m_values[0]);
        values.Add(m_values[1]);
        float durationTime = DEFINE.BUFF_FIXED_TIME_1;
        m_unit.AgentBuff.AddBuff(eBUFF_TYPE.DamageDefIncrease, m_unit, durationTime, values);

        return 0;
    }
}
