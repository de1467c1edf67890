/*
 * Overwrites the ability's fear-ignore amount with the first option value instead of adding to it.
 */
using CodeStage.AntiCheat.ObscuredTypes;

public class KOption_IMMUNE_FEAR : KOption
{
    public override void ApplyAbility()
    {
        m_ability.m_ignorePerFear = (ObscuredFloat)m_values[0];
    }
}
