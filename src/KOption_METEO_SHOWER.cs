/*
 * Adds a MeteoShower buff to the unit through its buff agent, with -1 for time and this option's
 * values.
 */
using CodeStage.AntiCheat.ObscuredTypes;

public class KOption_METEO_SHOWER : KOption
{
    public override void ApplyAbility(KUnit unit)
    {
        unit.AgentBuff.AddBuff(eBUFF_TYPE.MeteoShower, unit, -1f,
            m_values);
    }
}
