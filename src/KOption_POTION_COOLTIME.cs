/*
 * Adds the first value to the potion cooldown reduction and clamps the total at
 * LIMIT.COOLTIME_POSION_MAX_REDUCE, so several such options cannot push it past that limit.
 */
using CodeStage.AntiCheat.ObscuredTypes;

public class KOption_POTION_COOLTIME : KOption
{
    public override void ApplyAbility()
    {
        m_ability.m_coolTimePotionReduce += (float)m_values[0];

        if (m_ability.m_coolTimePotionReduce > LIMIT.COOLTIME_POSION_MAX_REDUCE)
        {
            m_ability.m_coolTimePotionReduce = LIMIT.COOLTIME_POSION_MAX_REDUCE;
        }
    }
}
