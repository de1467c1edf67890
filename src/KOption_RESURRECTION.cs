/// <summary>
/// Sets the resurrection count to exactly 1, so repeated applies still give only one.
/// </summary>
public class KOption_RESURRECTION : KOption
{
    public override void ApplyAbility()
    {
        m_ability.m_resurrectionCount = 1;
    }
}
