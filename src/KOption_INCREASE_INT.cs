/// <summary>
/// Adds the first option value to the item INT stat, stacking across applies.
/// </summary>
public class KOption_INCREASE_INT : KOption
{
    public override void ApplyAbility()
    {
        m_ability.m_itemINT += (float)m_values[0];
    }
}
