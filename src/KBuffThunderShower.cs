/*
 * Strikes a random enemy within 2.5 units with light damage every quarter second. The damage comes
 * from m_values[0] and Attack. Groggy targets always take critical damage; others roll against the
 * unit's critical chance.
 */
using UnityEngine;

public class KBuffThunderShower : KBuff
{
    public override void Init(KUnit unit, float durationTime, System.Collections.Generic.List<CodeStage.AntiCheat.ObscuredTypes.ObscuredFloat> value)
    {
        m_type = eBUFF_TYPE.MissileThunder;

        base.Init(unit, durationTime, value);

        m_accumTime = 0;
    }

    public override void OnActive()
    {
    }

    public override void Tick()
    {
        m_accumTime += KTime.deltaTime;
        if (m_accumTime >= 0.25f)
        {
            // Resetting to zero drops any leftover, so over time the real interval is a little
            // longer than 0.25 seconds.
            m_accumTime = 0;

            // A quarter second with no enemy in range is used up with no strike.
            KUnit target = KMonoSingletonGeneratable<KActorManager>.Instance.FindRandomEnemy(m_unit, 2.5f);
            if (target != null)
            {
                float damage = KUtil.GetPercentValue(m_unit.Ablility.Attack, m_values[0]);
                // A groggy target skips the roll and always takes critical damage, flagged as
                // critical.
                if (target.CurrentState == eUNIT_STATE.GROGGY)
                {
                    damage = m_unit.GetCriticalDamage(damage);

                    target.SetDamage(eELEMENT.LIGHT, damage, m_unit.ID, (int)m_unit.Ablility.m_level, true, eATTAK_TYPE.MELEE);
                }
                else 
                { 
                    // Roll 0 to 100; a CriticalChance of 20 crits on rolls up to 20.
                    float per = UnityEngine.Random.Range(0f, 100f);
                    bool isCritical = false;
                    if (per <= m_unit.Ablility.CriticalChance)
                    {
                        damage = m_unit.GetCriticalDamage(damage);
                        isCritical = true;
                    }

                    target.SetDamage(eELEMENT.LIGHT, damage, m_unit.ID, (int)m_unit.Ablility.m_level, isCritical, eATTAK_TYPE.MELEE);
                }

                // The effect and sound play only when a target was found, whether or not the hit
                // was critical.
                KMonoSingletonGeneratable<KVisualFxManager>.Instance.CreateVisualFx(null, "vfx/kvfx_thunderbolt_0001", string.Empty, target.TM.position, 1, 1, 0, true);
                KMonoSingletonGeneratable<KSoundManager>.Instance.PlaySoundFx("kfx_thunder_0001");
            }
        }
    }

    public override void OnDeative()
    {
    }

    public override void OnAction()
    {

    }
}
