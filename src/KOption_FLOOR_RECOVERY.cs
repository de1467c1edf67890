/*
 * Sets the ability's floor recovery to 100, overwriting any earlier value.
 */
using CodeStage.AntiCheat.ObscuredTypes;

public class KOption_FLOOR_RECOVERY : KOption
{
    public override void ApplyAbility()
    {
        m_ability.m_floorRecovery = 100f;
    }
}
