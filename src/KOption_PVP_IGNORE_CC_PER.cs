/// <summary>
/// Adds the first option value to the PvP CC-ignore percentage, stacking across applies.
/// </summary>
public class KOption_PVP_IGNORE_CC_PER : KOption
{
    public override void ApplyAbility()
    {
        m_ability.m_pvpIgnoreCCPer += (float)m_values[0];
    }
}
