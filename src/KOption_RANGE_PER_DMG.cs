using CodeStage.AntiCheat.ObscuredTypes;


/// <summary>
/// UT_RANGE_PER_DMG			= 원거리유닛 데미지상승 공격 사거리내에 적과 가까울수록 %만큼 대미지 증가 
/// UT_RANGE_PER_MINUS_DMG	= 원거리유닛 데미지감쇄 공격 사거리내에 적과 가까울수록 %만큼 대미지 감소
/// </summary>
public class KOption_RANGE_PER_DMG : KOption
{
    /// <summary>
    /// Both fields take the same first value and are assigned, so the last option applied wins.
    /// </summary>
    public override void ApplyAbility()
    {
        m_ability.m_limitRangeDamagePer = (float)m_values[0];
        m_ability.m_limitRangePer = (float)m_values[0];
    }
}
