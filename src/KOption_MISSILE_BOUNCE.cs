/*
 * Sets the ability's missile bounce to the first option value without stacking it.
 */
using CodeStage.AntiCheat.ObscuredTypes;

public class KOption_MISSILE_BOUNCE : KOption
{
    public override void ApplyAbility()
    {
        m_ability.m_missileBounce = (float)m_values[0];
    }
}
