/// <summary>
/// Sets the ability's fixed attack range to 2, overwriting any earlier value and reading no option
/// values.
/// </summary>
public class KOption_FIXED_ATTACK_RANGE : KOption
{
    public override void ApplyAbility()
    {
        m_ability.m_fixedAttackRange = 2f;
    }
}
