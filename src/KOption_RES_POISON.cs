public class KOption_RES_POISON : KOption
{
    /// <summary>
    /// Additive poison resistance in percent; poison damage is cut by it.
    /// </summary>
    public override void ApplyAbility()
    {
        m_ability.m_poisonResist += m_values[0];
    }
}
