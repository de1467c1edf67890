/*
 * On a hit, grants the unit a DefIncrease buff with this buff's two values for
 * DEFINE.BUFF_FIXED_TIME_1. It does this at most once per KApp tick, and the buff has no
 * countdown.
 */
using UnityEngine;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;


public class KBuffHitDefenseIncrease : KBuff
{
    public KBuffHitDefenseIncrease()
    {
    }

    public override void Init(KUnit unit, float durationTime, List<ObscuredFloat> value)
    {
        m_type = eBUFF_TYPE.HitDefenseIncrease;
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
    /// The KApp tick of the last hit that granted the buff. It starts at 0, so a hit while the app
    /// tick is still 0 is skipped.
    /// </summary>
    private int m_hitTick;
    public override void OnHit(KUnit unit)
    {
        // Several hits in the same tick produce only one DefIncrease.
        if (m_hitTick == KMonoSingleton <KApp>.Instance.m_tick)
            return;
        
        m_hitTick = KMonoSingleton <KApp>.Instance.m_tick;

        //패격되어 방어력 증가됨
        List<ObscuredFloat> values = new List<ObscuredFloat>();
        values.Add(m_values[0]);
        values.Add(m_values[1]);
        float durationTime = DEFINE.BUFF_FIXED_TIME_1;
        m_unit.AgentBuff.AddBuff(eBUFF_TYPE.DefIncrease, m_unit, durationTime, values);
    }
}
