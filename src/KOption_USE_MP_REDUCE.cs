/*
 * Stacks the first value into the MP use ratio and clamps the total at 100, so 70 plus 40 gives
 * 100.
 */
using CodeStage.AntiCheat.ObscuredTypes;

public class KOption_USE_MP_REDUCE : KOption
{
    public override void ApplyAbility()
    {
        m_ability.m_useMpRatio += (float)m_values[0];

        if (m_ability.m_useMpRatio >= 100.0f)
        {
            m_ability.m_useMpRatio = 100.0f;
        }
    }
}
