/*
 * Upgrades the unit's existing DopingStart buff to grade 2 and appends this option's values after
 * the buff's current values.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using System.Collections.Generic;

public class KOption_DOPING_MASTER : KOption
{
    public override void ApplyAbility(KUnit unit)
    {
        // This lookup expects the beginning option to have added the DopingStart buff earlier.
        KBuff buff = unit.AgentBuff.GetBuffByType(eBUFF_TYPE.DopingStart);
        buff.m_buffGrade = 2;

        List<float> changeValues = new List<float>();

        for (int i = 0; i < buff.m_values.Count; i++)
        {
            changeValues.Add(buff.m_values[i]);
        }

        for (int i = 0; i < m_values.Count; i++)
        {
            changeValues.Add(m_values[i]);
        }

        // Clearing and refilling keeps the buff's own list object, so [a, b] plus [c] becomes [a,
        // b, c].
        buff.m_values.Clear();

        for (int i = 0; i < changeValues.Count; i++)
        {
            buff.m_values.Add((ObscuredFloat)changeValues[i]);
        }
    }
}
