using CodeStage.AntiCheat.ObscuredTypes;


/// <summary>
/// AIMissileicicle = 애드온 리스트의 352번359000 옵션이 붙은 유닛.
/// “전자 TT1000타워 발사 확률에 첫 발이 나갈 때 마다. 고드름 6개 발사
/// 두번째 사운드 나기 전에 발사됨 (유도 X)"
/// </summary>
public class KOption_MISSILE_ICICLE : KOption
{
    /// <summary>
    /// Attaches a permanent MissileIcicle buff; the firing chance and icicle count come from these
    /// values.
    /// </summary>
    public override void ApplyAbility(KUnit unit)
    {
        unit.AgentBuff.AddBuff(eBUFF_TYPE.MissileIcicle, unit, -1f,
            m_values);
    }
}
