/*
 * Adds the first option value to the ability's experience bonus, stacking across applies.
 */
using CodeStage.AntiCheat.ObscuredTypes;
public class KOption_BONUS_EXP : KOption
{
    public override void ApplyAbility()
    {
        m_ability.m_expBonus += (float)m_values[0];
    }
}
