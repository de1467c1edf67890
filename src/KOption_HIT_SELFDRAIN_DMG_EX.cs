/*
 * Adds a HitSelfDrainDamageEx buff to the unit through its buff agent, with -1 for time and this
 * option's values.
 */
using CodeStage.AntiCheat.ObscuredTypes;

public class KOption_HIT_SELFDRAIN_DMG_EX : KOption
{
    public override void ApplyAbility(KUnit unit)
    {
        unit.AgentBuff.AddBuff(eBUFF_TYPE.HitSelfDrainDamageEx, unit, -1f,
            m_values);
    }
}
