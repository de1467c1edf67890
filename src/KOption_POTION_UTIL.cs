/*
 * Stacks values[0] into the potion cooldown reduction, capped like the cooldown option, and
 * overwrites the recovery percentage with values[1], so this option needs two values.
 */
using CodeStage.AntiCheat.ObscuredTypes;
public class KOption_POTION_UTIL : KOption
{
    public override void ApplyAbility()
    {
        m_ability.m_coolTimePotionReduce += (float)m_values[0];

        if (m_ability.m_coolTimePotionReduce > LIMIT.COOLTIME_POSION_MAX_REDUCE)
        {
            m_ability.m_coolTimePotionReduce = LIMIT.COOLTIME_POSION_MAX_REDUCE;
        }

        m_ability.m_potionRecoveryPer = (float)m_values[1];
    }
}
