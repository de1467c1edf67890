/// <summary>
/// Sets the ability's added set count to exactly 1, so repeated applies do not stack.
/// </summary>
public class KOption_ALL_SET_PLUS : KOption
{
    public override void ApplyAbility()
    {
        m_ability.m_addSetCount = 1;
    }
}
