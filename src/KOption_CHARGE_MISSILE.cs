using CodeStage.AntiCheat.ObscuredTypes;


/// <summary>
/// AIChargeMissile = 애드온 리스트의 12번2000 옵션이 붙은 유닛.
/// “장전사운드일때 미사일 하나를 획득하면 리스트에 저장해놓음 
/// 대미지는 장전 유지한 채 공격속도의 %만큼 추가로 두번째 대미지 중첩 발사
/// 그리고 또 장전 유지한 채 공격속도의 %만큼 세번째 대미지 중첩 발사"
/// </summary>
public class KOption_CHARGE_MISSILE : KOption
{
    /// <summary>
    /// Attaches a permanent ChargeMissile buff; the extra shots it fires are handled by the buff
    /// using these values.
    /// </summary>
    public override void ApplyAbility(KUnit unit)
    {
        unit.AgentBuff.AddBuff(eBUFF_TYPE.ChargeMissile, unit, -1f,
            m_values);
    }
}
