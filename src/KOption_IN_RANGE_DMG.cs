/*
 * Adds an InRangeAddDamage buff to the unit, with -1 for time and this option's values.
 */
using CodeStage.AntiCheat.ObscuredTypes;

public class KOption_IN_RANGE_DMG : KOption
{
    public override void ApplyAbility(KUnit unit)
    {
        unit.AgentBuff.AddBuff(eBUFF_TYPE.InRangeAddDamage, unit, -1f,
            m_values);
    }
}
