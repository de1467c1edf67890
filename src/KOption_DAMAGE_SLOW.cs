/*
 * Adds a DamageSlow buff to the unit through its buff agent, with -1 for time and this option's
 * values.
 */
using CodeStage.AntiCheat.ObscuredTypes;

public class KOption_DAMAGE_SLOW : KOption
{
    public override void ApplyAbility(KUnit unit)
    {
        unit.AgentBuff.AddBuff(eBUFF_TYPE.DamageSlow, unit, -1f,
            m_values);
    }
}
