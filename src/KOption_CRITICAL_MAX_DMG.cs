/// <summary>
/// Turns on the ability's critical max damage flag and reads no option values.
/// </summary>
public class KOption_CRITICAL_MAX_DMG : KOption
{
    public override void ApplyAbility()
    {
        m_ability.m_criticlaMaxDamage = true;
    }
}
