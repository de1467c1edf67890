/*
 * Adds a DamageFreezeDamage buff to the unit through its buff agent, with -1 for time and this
 * option's values.
 */
using CodeStage.AntiCheat.ObscuredTypes;

public class KOption_DAMAGE_FREEZE_DAMAGE : KOption
{
    public override void ApplyAbility(KUnit unit)
    {
        unit.AgentBuff.AddBuff(eBUFF_TYPE.DamageFreezeDamage, unit, -1f,
            m_values);
    }
}
