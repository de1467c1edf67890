public class KOption_RES_FIRE : KOption
{
    /// <summary>
    /// Additive fire resistance in percent; fire and hell fire damage is cut by it.
    /// </summary>
    public override void ApplyAbility()
    {
        m_ability.m_firResist += m_values[0];
    }
}
