/*
 * Adds a GroundPoison buff to the unit, with -1 for time and this option's values.
 */
using CodeStage.AntiCheat.ObscuredTypes;

public class KOption_GROUND_POISON : KOption
{
    public override void ApplyAbility(KUnit unit)
    {
        unit.AgentBuff.AddBuff(eBUFF_TYPE.GroundPoison, unit, -1f, m_values);
    }
}
