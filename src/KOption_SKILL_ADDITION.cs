using CodeStage.AntiCheat.ObscuredTypes;


/// <summary>
/// 스킬 분노 
/// AISkilling		= 스킬 M 발동 ( UT_SKILL_ADDITION			= 스킬이 분노합니다. ) 
/// </summary>
public class KOption_SKILL_ADDITION : KOption
{
    public override void ApplyAbility(KUnit unit)
    {
        // The first value is a skill index stored as a float, truncated to an int, e.g. 3.0 gives
        // skill 3.
        unit.Ablility.m_skillIndex = (ObscuredInt)(int)(float)m_values[0];

        // The same values, including the index in slot 0, are also passed on to the ChargeFury
        // buff.
        unit.AgentBuff.AddBuff(eBUFF_TYPE.ChargeFury, unit, -1f,
            m_values);
    }
}
