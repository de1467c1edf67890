/*
 * Every m_values[0] seconds, strikes one random enemy within 4 units with lightning. The damage
 * comes from m_values[1] and Attack. Tick has no duration or active check.
 */
using UnityEngine;

public class KBuffMissileThunder : KBuff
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
        if (m_accumTime >= m_values[0])
        {
            // The leftover is kept so the strike rhythm holds across uneven frames.
            m_accumTime -= m_values[0];

            // An interval with no enemy in range is still used up; the next try waits a full
            // interval.
            KUnit target = KMonoSingletonGeneratable<KActorManager>.Instance.FindRandomEnemy(m_unit, 4.0f);
            if (target != null)
            {
                float damage = KUtil.GetPercentValue(m_unit.Ablility.Attack, m_values[1]);

                // Strikes are never flagged as critical.
                target.SetDamage(eELEMENT.LIGHTNING, damage, m_unit.ID, (int)m_unit.Ablility.m_level, false, eATTAK_TYPE.MELEE);
                // The thunderbolt effect is placed at the target's position without being attached
                // to it.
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
