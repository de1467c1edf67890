/// <summary>
/// Adds the first option value to the PvP missile damage reduction, stacking across applies.
/// </summary>
public class KOption_PVP_DAMAGE_REDUCE_MISSILE : KOption
{
    public override void ApplyAbility()
    {
        m_ability.m_pvpReduceMissileDamage += (float)m_values[0];
    }
}
