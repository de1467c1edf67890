/*
 * Adds a ThunderShower buff to the unit through its buff agent, with -1 for time and this option's
 * values.
 */
using CodeStage.AntiCheat.ObscuredTypes;

public class KOption_THUNDER_SHOWER : KOption
{
    public override void ApplyAbility(KUnit unit)
    {
        unit.AgentBuff.AddBuff(eBUFF_TYPE.ThunderShower, unit, -1f,
            m_values);
    }
}
