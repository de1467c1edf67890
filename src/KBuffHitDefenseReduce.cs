/*
 * On every hit, puts a DefReduce debuff on the unit that was hit, with this buff's two values and
 * the fixed duration DEFINE.BUFF_FIXED_TIME_1. The buff has no countdown of its own.
 */
using UnityEngine;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;


public class KBuffHitDefenseReduce : KBuff
{
    public KBuffHitDefenseReduce()
    {
    }

    public override void Init(KUnit unit, float durationTime, List<ObscuredFloat> value)
    {
        m_type = eBUFF_TYPE.HitDefenseReduce;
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
    /// There is no per-tick guard here, so each hit call adds a debuff. Its target is the hit unit,
    /// not m_unit.
    /// </summary>
    public override void OnHit(KUnit unit)
    {
        //패격되어 방어력 감소됨
        List<ObscuredFloat> values = new List<ObscuredFloat>();
        values.Add(m_values[0]);
        values.Add(m_values[1]);
        float durationTime = DEFINE.BUFF_FIXED_TIME_1;
        unit.AgentBuff.AddDebuff(eBUFF_TYPE.DefReduce, unit, durationTime, values);
    }
}
