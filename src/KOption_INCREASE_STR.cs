/// <summary>
/// Adds the first option value to the item STR stat, stacking across applies.
/// </summary>
public class KOption_INCREASE_STR : KOption
{
    public override void ApplyAbility()
    {
        m_ability.m_itemSTR += (float)m_values[0];
    }
}
