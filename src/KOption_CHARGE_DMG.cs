using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// UT_CHARGE_DMG				= 장전사운드(효과음)이 들려올때 또는 장전애니가아니라 발사직전에 대미지 상승 절대값, 홍련&백운일 때 장전이 더 느려짐
/// </summary>
public class KOption_CHARGE_DMG : KOption
{
    /// <summary>
    /// Attaches a permanent ChargeDamage buff; the buff applies the flat damage bonus when a shot
    /// is charged.
    /// </summary>
    public override void ApplyAbility(KUnit unit)
    {
        unit.AgentBuff.AddBuff(eBUFF_TYPE.ChargeDamage, unit, -1f,
            m_values);
    }
}
