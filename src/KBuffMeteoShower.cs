/*
 * Surrounds the unit with a fire-ring effect and pulses hell-fire damage every 0.5 seconds at each
 * enemy within 2 units. The ring is created in Init, recreated in Tick if missing and destroyed in
 * OnDeative. Each pulse rolls a separate critical for each target and plays one explosion sound if
 * any target was hit.
 */
using UnityEngine;

public class KBuffMeteoShower : KBuff
{
    /// <summary>
    /// This is the ring effect owned by this buff. It is kept so that OnDeative can remove it.
    /// </summary>
    GameObject m_goVFx = null;

    public override void Init(KUnit unit, float durationTime, System.Collections.Generic.List<CodeStage.AntiCheat.ObscuredTypes.ObscuredFloat> value)
    {
        m_type = eBUFF_TYPE.MeteoShower;

        base.Init(unit, durationTime, value);

        m_accumTime = 0;

        if (null == m_goVFx)
        { 
            m_goVFx = KMonoSingletonGeneratable<KVisualFxManager>.Instance.CreateVisualFx(m_unit.gameObject, "vfx/kvfx_fire_ring_001", "root", Vector3.zero, 1, 1, 0, true);
        }
    }

    public override void OnActive()
    {
    }

    public override void Tick()
    {
        // The ring is recreated if it has been destroyed or was never made.
        if (null == m_goVFx)
        { 
            m_goVFx = KMonoSingletonGeneratable<KVisualFxManager>.Instance.CreateVisualFx(m_unit.gameObject, "vfx/kvfx_fire_ring_001", "root", Vector3.zero, 1, 1, 0, true);
        }

        m_accumTime += KTime.deltaTime;
        if (m_accumTime >= 0.5f)
        {
            // Subtracting keeps the leftover time, so pulses stay on a 0.5-second rhythm even with
            // uneven frames.
            m_accumTime -= 0.5f;

            // damage is the shared base for every target in this pulse; a crit raises only the
            // hit on that one target.
            float damage = KUtil.GetPercentValue(m_unit.Ablility.Attack, m_values[0]);

            bool isHit = false;
            for (int i = 0; i < KMonoSingletonGeneratable<KActorManager>.Instance.m_units.Count; i++)
            {
                KUnit unit = KMonoSingletonGeneratable<KActorManager>.Instance.m_units[i];
                // Units that cannot take damage and units of the same team are skipped.
                if (unit.IsPossibleDamage() == false)
                    continue;

                if (unit.Team == m_unit.Team)
                    continue;

                // Distance here includes height, unlike the flattened checks of the ground trails.
                float dist = Vector3.Distance(m_unit.TM.position, unit.TM.position);
                if (dist <= 2.0f)
                {
                    // Roll 0 to 100; a CriticalChance of 30 crits on rolls up to 30.
                    float per = Random.Range(0f, 100f);
                    bool isCritical = false;
                    float hitDamage = damage;
                    if (per <= m_unit.Ablility.CriticalChance)
                    {
                        hitDamage = m_unit.GetCriticalDamage(damage);
                        isCritical = true;
                    }

                    unit.SetDamage(eELEMENT.HELL_FIRE, hitDamage, m_unit.ID, (int)m_unit.Ablility.m_level, isCritical, eATTAK_TYPE.MELEE);
                    KMonoSingletonGeneratable<KVisualFxManager>.Instance.CreateVisualFx(unit.gameObject, "vfx/kvfx_explosion_fire_0001", "detach", new Vector3(0, 0.5f, 0), 1, 1, 0, true);
                    isHit = true;
                }
            }

            // The sound plays at most once per pulse, however many targets were hit.
            if (isHit == true)
            { 
                KMonoSingletonGeneratable<KSoundManager>.Instance.PlaySoundFx("kfx_expolosion_0001");
            }
        }
    }

    public override void OnDeative()
    {
        if (null != m_goVFx)
        { 
            // The reference is not cleared after the destroy.
            NGUITools.Destroy(m_goVFx);
        }
    }

    public override void OnAction()
    {

    }
}
