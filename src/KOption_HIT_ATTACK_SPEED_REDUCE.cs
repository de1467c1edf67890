/*
 * Adds a HitAttackSpeedReduce buff to the unit through its buff agent, with -1 for time and this
 * option's values.
 */
using CodeStage.AntiCheat.ObscuredTypes;

public class KOption_HIT_ATTACK_SPEED_REDUCE : KOption
{
    public override void ApplyAbility(KUnit unit)
    {
        unit.AgentBuff.AddBuff(eBUFF_TYPE.HitAttackSpeedReduce, unit, -1f,
            m_values);
    }
}
