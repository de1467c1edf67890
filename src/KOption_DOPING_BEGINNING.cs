/*
 * Adds a DopingStart buff to the unit from a new list copied from this option's values, then sets
 * that buff's grade to 1.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using System.Collections.Generic;

public class KOption_DOPING_BEGINNING : KOption
{
    public override void ApplyAbility(KUnit unit)
    {
        List<ObscuredFloat> values = new List<ObscuredFloat>();

        for (int i = 0; i < m_values.Count; i++)
        {
            values.Add(m_values[i]);
        }

        // The explicit cast throws if AddBuff returns anything other than a KBuffDopingStart for
        // this type.
        KBuffDopingStart buff = (KBuffDopingStart)unit.AgentBuff.AddBuff(eBUFF_TYPE.DopingStart, unit, -1f,
            values);

        buff.m_buffGrade = (ObscuredInt)1;
    }
}
