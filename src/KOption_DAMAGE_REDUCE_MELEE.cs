/// <summary>
/// Stacks the first value into melee damage reduction, then clamps the running total so it never
/// exceeds DEFINE.ABILITY_MAX_DMG_REDUCE.
/// </summary>
public class KOption_DAMAGE_REDUCE_MELEE : KOption
{
    public override void ApplyAbility()
    {
        m_ability.m_reduceMeleeDamage += (float)m_values[0];

        if (DEFINE.ABILITY_MAX_DMG_REDUCE < m_ability.m_reduceMeleeDamage)
        {
            m_ability.m_reduceMeleeDamage = DEFINE.ABILITY_MAX_DMG_REDUCE;
        }
    }
}
