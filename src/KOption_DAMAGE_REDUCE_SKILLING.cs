/*
 * Adds a DamageReduceSkilling buff to the unit, with -1 for time and this option's values.
 */
using CodeStage.AntiCheat.ObscuredTypes;

public class KOption_DAMAGE_REDUCE_SKILLING : KOption
{
    public override void ApplyAbility(KUnit unit)
    {
        unit.AgentBuff.AddBuff(eBUFF_TYPE.DamageReduceSkilling, unit, -1f, m_values);
    }
}
