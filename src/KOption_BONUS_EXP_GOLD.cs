using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// 영웅 피버 획득 골드 경험치 보너스 (UT_BONUS_GET_EXP_HERO		= 영웅 피버 획득 경험치 n% 적용 )
/// AIGetExp	= 골드, 경험치를 보너스로 얻는다
/// </summary>
public class KOption_BONUS_EXP_GOLD : KOption
{
    /// <summary>
    /// Needs two values: slot 0 is the experience bonus and slot 1 the gold bonus, and both stack
    /// additively.
    /// </summary>
    public override void ApplyAbility()
    {
        m_ability.m_expBonus += (float)m_values[0];
        m_ability.m_goldBonus += (float)m_values[1];
    }
}
