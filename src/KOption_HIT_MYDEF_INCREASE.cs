using CodeStage.AntiCheat.ObscuredTypes;


/// <summary>
/// UT_HIT_MYDEF_INCREASE		= 유닛 맞을 때 적은 데미지 n% UT_HIT_ATTACK_SPEED		= 유닛 맞을 때 공격속도 감소
/// </summary>
public class KOption_HIT_MYDEF_INCREASE : KOption
{
    /// <summary>
    /// Attaches a permanent HitDefenseIncrease buff; how the values apply when the unit is hit is
    /// decided by the buff.
    /// </summary>
    public override void ApplyAbility(KUnit unit)
    {
        unit.AgentBuff.AddBuff(eBUFF_TYPE.HitDefenseIncrease, unit, -1f,
            m_values);
    }
}
