/// <summary>
/// Adds the first option value to the item VIT stat, stacking across applies.
/// </summary>
public class KOption_INCREASE_VIT : KOption
{
    public override void ApplyAbility()
    {
        m_ability.m_itemVIT += (float)m_values[0];
    }
}
