/*
 * Adds a HitSelfDrainDamage buff to the unit, with -1 for time and this option's values.
 */
using CodeStage.AntiCheat.ObscuredTypes;

public class KOption_HIT_SELFDRAIN_DMG : KOption
{
    public override void ApplyAbility(KUnit unit)
    {
        unit.AgentBuff.AddBuff(eBUFF_TYPE.HitSelfDrainDamage, unit, -1f,
            m_values);
    }
}
