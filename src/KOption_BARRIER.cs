/*
 * Adds a Barrier buff to the unit through its buff agent, passing -1 for time and this option's
 * values.
 */
using CodeStage.AntiCheat.ObscuredTypes;

public class KOption_BARRIER : KOption
{
    public override void ApplyAbility(KUnit unit)
    {
        unit.AgentBuff.AddBuff(eBUFF_TYPE.Barrier, unit, -1f,
            m_values);
    }
}
