/*
 * Adds a Gol2 buff to the unit from a new list copied from this option's values and sets its grade
 * to 1, which GOL_4 and GOL_6 then raise.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using System.Collections.Generic;

public class KOption_GOL_2 : KOption
{
    public override void ApplyAbility(KUnit unit)
    {
        List<ObscuredFloat> values = new List<ObscuredFloat>();

        for (int i = 0; i < m_values.Count; i++)
        {
            values.Add(m_values[i]);
        }

        // The explicit cast throws if AddBuff returns anything other than a KBuffGol2.
        KBuffGol2 buff = (KBuffGol2)unit.AgentBuff.AddBuff(eBUFF_TYPE.Gol2, unit, -1f, 
            values);

        buff.m_buffGrade = (ObscuredInt)1;
    }
}
