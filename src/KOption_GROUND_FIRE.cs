/*
 * Adds a GroundFire buff to the unit, with -1 for time and this option's values.
 */
using CodeStage.AntiCheat.ObscuredTypes;

public class KOption_GROUND_FIRE : KOption
{
    public override void ApplyAbility(KUnit unit)
    {
        unit.AgentBuff.AddBuff(eBUFF_TYPE.GroundFire, unit, -1f, m_values);
    }
}
