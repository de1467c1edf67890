/// <summary>
/// Stacks the first value into missile damage reduction, then clamps the running total so several
/// options never exceed DEFINE.ABILITY_MAX_DMG_REDUCE.
/// </summary>
public class KOption_DAMAGE_REDUCE_MISSILE : KOption
{
    public override void ApplyAbility()
    {
        m_ability.m_reduceMissileDamage += (float)m_values[0];

        if (DEFINE.ABILITY_MAX_DMG_REDUCE < m_ability.m_reduceMissileDamage)
        {
            m_ability.m_reduceMissileDamage = DEFINE.ABILITY_MAX_DMG_REDUCE;
        }
    }
}
