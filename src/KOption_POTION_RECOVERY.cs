/*
 * Replaces the potion recovery percentage with the first value, so a later apply overwrites an
 * earlier one.
 */
using CodeStage.AntiCheat.ObscuredTypes;
public class KOption_POTION_RECOVERY : KOption
{
    public override void ApplyAbility()
    {
        m_ability.m_potionRecoveryPer = (float)m_values[0];
    }
}
