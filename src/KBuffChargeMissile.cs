/*
 * Counts the hits the unit lands. Once more than 40 have piled up, it fires a burst of homing
 * fireballs, spaced 0.1 to 0.3 seconds apart, until m_values[0] of them have launched. Then the
 * hit counter, the delay and the missile count all reset, and charging starts over. Each missile's
 * damage comes from KUtil.GetPercentValue applied to the unit's Attack with m_values[1].
 */
using UnityEngine;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

public class KBuffChargeMissile : KBuff
{
    /// <summary>
    /// Missiles left in the current burst. It is refilled from m_values[0] at Init and after each
    /// burst.
    /// </summary>
    private int m_missilCount;

    public KBuffChargeMissile()
    {
    }

    public override void Init(KUnit unit, float durationTime, List<ObscuredFloat> value)
    {
        m_type = eBUFF_TYPE.ChargeMissile;
        base.Init(unit, durationTime, value);

        m_missilCount = (int)(float)m_values[0];

        m_accumValue = 0;
    }

    public override void OnActive()
    {        
    }

    public override void Tick()
    {
        // While the counter stays above 40, every tick goes to CreateMeteo, which handles the
        // spacing between shots itself.
        if ((float)m_accumValue > 40)
        {
            CreateMeteo();
        }
    }

    public override void OnDeative()
    {
    }

    public override void OnHit(KUnit unit)
    {
        // Hits keep counting during a burst, but they are wiped when the burst ends.
        m_accumValue += 1;
    }

    private void CreateMeteo()
    {
        // Countdown to the next shot. Nothing fires until it reaches zero or below.
        m_accumTime -= KTime.deltaTime;

        if (m_accumTime > 0)
            return;

        float FinalDamage = KUtil.GetPercentValue(m_unit.Ablility.Attack, m_values[1]);
        // The spawn point is one unit above the unit. The launch direction points at a random spot
        // within 5 units on x and z and 10 units higher, so missiles leave upward before homing.
        Vector3 rand = m_unit.TM.position;
        rand.y += 1;

        Vector3 origin = rand;
        rand.x = UnityEngine.Random.Range(rand.x - 5.0f, rand.x + 5.0f);
        rand.z = UnityEngine.Random.Range(rand.z - 5.0f, rand.z + 5.0f);
        rand.y += 10;
        Vector3 forward = rand - origin;
        forward.Normalize();

        KMissile missile = KMonoSingletonGeneratable<KActorManager>.Instance.CreateMissile(origin, Quaternion.LookRotation(forward));
        missile.Init();
        missile.Team = m_unit.Team;
        missile.Damage = FinalDamage;
        missile.MasterID = m_unit.ID;
        missile.AttackerLevel = (int)m_unit.Ablility.m_level;
        missile.Speed = 8.0f;
        missile.Duration = 5.0f;
        missile.Radius = 1.0f;
        missile.WaitTime = 0.5f;
        missile.IgnoreTarget = true;
        missile.Element = eELEMENT.HELL_FIRE;
        missile.DestoryVFxName = "vfx/kvfx_explosion_fire_0001";
        missile.SetUpdate(eMISSILE_TYPE.GUIDED);
        // The target is a random enemy within 5 units, picked through KActorManager.
        missile.TagetActor = KMonoSingletonGeneratable<KActorManager>.Instance.FindRandomEnemy(m_unit, 5.0f);

        // model setting
        GameObject Model = KMonoSingletonGeneratable <KResourceManager>.Instance.GetClone(KString.Format("model/missile/{0}", "mi_fireball_0002"));
        KUtil.AttachNodeIdentity(missile.gameObject, Model);

        KMonoSingletonGeneratable<KSoundManager>.Instance.PlaySoundFx("kfx_breath_0001");

        // The next shot waits a random 0.1 to 0.3 seconds.
        m_accumTime = UnityEngine.Random.Range(0.1f, 0.3f);
        --m_missilCount;

        // The reset depends on the count reaching exactly zero, so m_values[0] has to be at least
        // 1.
        if (m_missilCount == 0)
        {
            m_accumTime = 0;
            m_accumValue = 0;
            m_missilCount = (int)(float)m_values[0];
        }
    }
}
