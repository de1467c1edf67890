using CodeStage.AntiCheat.ObscuredTypes;


/// <summary>
/// AILegendMissile001 = 애드온 리스트의 361번359100 옵션이 붙은 유닛.
/// “미사일 하나가 전진 350m(최대거리450m)남은 HP의 50%피해        
/// 남은 Hp가 높은 우선순위로 적에 적중됨(최대 150마리) 끝나면 소멸"
/// </summary>
public class KOption_LEGEND_MISSILE_001 : KOption
{
    /// <summary>
    /// Uses the MissilePiercing buff type, so the piercing missile's behaviour lives in that buff.
    /// </summary>
    public override void ApplyAbility(KUnit unit)
    {
        unit.AgentBuff.AddBuff(eBUFF_TYPE.MissilePiercing, unit, -1f,
            m_values);
    }
}
