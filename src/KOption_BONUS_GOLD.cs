/*
 * Adds the first option value to the ability's gold bonus, stacking across applies.
 */
using CodeStage.AntiCheat.ObscuredTypes;
public class KOption_BONUS_GOLD : KOption
{
    public override void ApplyAbility()
    {
        m_ability.m_goldBonus += (float)m_values[0];
    }
}
