/*
 * Drops volleys of five meteors near the unit. Once m_accumTime reaches m_values[0], Tick calls
 * CreateMeteo every frame. CreateMeteo spaces the meteors with a random 0.2 to 0.5 second delay.
 * After the fifth meteor it resets both counters, so the wait restarts from the end of each
 * volley.
 */
using UnityEngine;

public class KBuffMeteo : KBuff
{
    /// <summary>
    /// This counts the meteors left in the current volley, from 5 down to 0.
    /// </summary>
    int m_meteoCount = 0;
    /// <summary>
    /// This is the delay until the next meteor of the volley. It starts at 0, so the first meteor
    /// falls on the first call.
    /// </summary>
    float m_meteoTime = 0;

    public override void Init(KUnit unit, float durationTime, System.Collections.Generic.List<CodeStage.AntiCheat.ObscuredTypes.ObscuredFloat> value)
    {
        m_type = eBUFF_TYPE.Meteo;

        base.Init(unit, durationTime, value);

        m_accumTime = 0;
        m_meteoCount = 5;
        m_meteoTime = 0;
    }

    public override void OnActive()
    {
    }

    public override void Tick()
    {
        m_accumTime += KTime.deltaTime;

        // Once past the threshold this stays true each frame until the volley resets m_accumTime.
        if (m_accumTime >= m_values[0])
        {
            CreateMeteo();
        }
    }

    public override void OnDeative()
    {
    }

    public override void OnAction()
    {

    }

    void CreateMeteo()
    {
        // The delay counts down only during a volley, because Tick calls this method only then.
        m_meteoTime -= KTime.deltaTime;
        if (m_meteoTime > 0)
        {
            return;
        }

        float damage = KUtil.GetPercentValue(m_unit.Ablility.Attack, m_values[1]);
        
        Vector3 pos = m_unit.TM.position;
        // The meteor spawns within 3 units on x and z and 10 units above the unit.
        pos.x = UnityEngine.Random.Range(pos.x - 3, pos.x + 3);
        pos.z = UnityEngine.Random.Range(pos.z - 3, pos.z + 3);
        pos.y += 10;

        Vector3 forward = m_unit.TM.forward;
        // A forward vector with a y of -5, once normalized, gives a steep downward dive in the
        // unit's facing direction.
        forward.y = -5;
        forward.Normalize();
        KMissile missile = KMonoSingletonGeneratable<KActorManager>.Instance.CreateMissile(pos, Quaternion.LookRotation(forward));
        missile.Init();
        missile.Team = m_unit.Team;
        missile.Damage = damage;
        missile.MasterID = m_unit.ID;
        missile.AttackerLevel = (int)m_unit.Ablility.m_level;
        missile.Speed = 20;
        missile.Duration = 5;
        missile.Radius = 1.0f;
        missile.IgnoreTarget = true;
        missile.Element = eELEMENT.HELL_FIRE;
        missile.DestoryVFxName = "vfx/kvfx_explosion_fire_0001";
        missile.SetUpdate(eMISSILE_TYPE.STRAIGHT);

        GameObject obj = KMonoSingletonGeneratable<KResourceManager>.Instance.GetClone(KString.Format("model/missile/{0}", "mi_meteor_001"));
        KUtil.AttachNodeIdentity(missile.gameObject, obj);
        KUtil.SetLayer(missile.gameObject, LayerMask.NameToLayer("UNIT"), true);

        // A rigidbody without gravity plus a trigger collider lets the meteor register trigger
        // contacts without falling under physics.
        var rigidbody = missile.gameObject.AddComponent<Rigidbody>();
        rigidbody.useGravity = false;

        var boxcollider = missile.gameObject.AddComponent<BoxCollider>();
        boxcollider.isTrigger = true;

        KMonoSingletonGeneratable<KSoundManager>.Instance.PlaySoundFx("kfx_breath_0001");

        m_meteoTime = UnityEngine.Random.Range(0.2f, 0.5f);
        m_meteoCount--;
        // For example, with m_values[0] at 8, a volley starts 8 seconds in, lasts about 1 to 2.5
        // seconds, and the next one starts 8 seconds after that.
        if (m_meteoCount == 0)
        { 
            m_accumTime = 0;
            m_meteoCount = 5;
        }


    }
}
