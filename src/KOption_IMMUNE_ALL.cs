/*
 * Sets both the stun and the freeze immunity flags on the ability and reads no values.
 */
using CodeStage.AntiCheat.ObscuredTypes;

public class KOption_IMMUNE_ALL : KOption
{
    public override void ApplyAbility()
    {
        m_ability.m_immuneStun = true;
        m_ability.m_immuneFreez = true;
    }
}
