/*
 * Sets only the stun immunity flag on the ability and reads no values.
 */
using CodeStage.AntiCheat.ObscuredTypes;

public class KOption_IMMUNE_STUN : KOption
{
    public override void ApplyAbility()
    {
        m_ability.m_immuneStun = true;
    }
}
