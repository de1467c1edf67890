/// <summary>
/// Adds the first option value to the PvP damage reduction, stacking across applies.
/// </summary>
public class KOption_PVP_DAMAGE_REDUCE : KOption
{
    public override void ApplyAbility()
    {
        m_ability.m_pvpDamageReduce += (float)m_values[0];
    }
}
