/*
 * Adds a HitDefenseReduce buff to the unit, with -1 for time and this option's values.
 */
using CodeStage.AntiCheat.ObscuredTypes;

public class KOption_HIT_DEF_REDUCE : KOption
{
    public override void ApplyAbility(KUnit unit)
    {
        unit.AgentBuff.AddBuff(eBUFF_TYPE.HitDefenseReduce, unit, -1f,
            m_values);
    }
}
