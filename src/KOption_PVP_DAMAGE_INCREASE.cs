/// <summary>
/// Adds the first option value to the PvP damage increase, stacking across applies.
/// </summary>
public class KOption_PVP_DAMAGE_INCREASE : KOption
{
    public override void ApplyAbility()
    {
        m_ability.m_pvpDamageIncrease += (float)m_values[0];
    }
}
