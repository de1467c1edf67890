/*
 * Adds a HitRangeReduce buff to the unit, with -1 for time and this option's values.
 */
using CodeStage.AntiCheat.ObscuredTypes;

public class KOption_HIT_RANGE_REDUCE : KOption
{
    public override void ApplyAbility(KUnit unit)
    {
        unit.AgentBuff.AddBuff(eBUFF_TYPE.HitRangeReduce, unit, -1f,
            m_values);
    }
}
