/*
 * Adds a GroundFireWithRedDragon buff to the unit through its buff agent, with -1 for time and
 * this option's values.
 */
using CodeStage.AntiCheat.ObscuredTypes;

public class KOption_GROUND_FIRE_WITH_RED_DRAGON : KOption
{
    public override void ApplyAbility(KUnit unit)
    {
        unit.AgentBuff.AddBuff(eBUFF_TYPE.GroundFireWithRedDragon, unit, -1f,
            m_values);
    }
}
