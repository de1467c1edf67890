/*
 * Adds a HitFreezeDamage buff to the unit, with -1 for time and this option's values.
 */
using CodeStage.AntiCheat.ObscuredTypes;

public class KOption_HIT_FREEZE_DAMAGE : KOption
{
    public override void ApplyAbility(KUnit unit)
    {
        unit.AgentBuff.AddBuff(eBUFF_TYPE.HitFreezeDamage, unit, -1f,
            m_values);
    }
}
