/*
 * While the unit is in the SKILL state, fires a short-lived piercing missile about every sixth of
 * a second. Each shot turns 45 degrees further around the unit, so eight shots cover a full
 * circle. m_accumValue holds the current yaw in degrees.
 */
using UnityEngine;

public class KBuffMissileIcicle : KBuff
{
    public override void Init(KUnit unit, float durationTime, System.Collections.Generic.List<CodeStage.AntiCheat.ObscuredTypes.ObscuredFloat> value)
    {
        m_type = eBUFF_TYPE.MissileIcicle;

        base.Init(unit, durationTime, value);
        // The spiral starts facing world yaw 0 each time the buff is initialised.
        m_accumValue = 0.0f;
        m_accumTime = 0;
    }

    public override void OnActive()
    {
    }

    public override void Tick()
    {
        // Time builds up only during the skill state; outside it the timer is frozen, not reset.
        if (m_unit.CurrentState != eUNIT_STATE.SKILL)
        {
            return;
        }

        m_accumTime += KTime.deltaTime;
        if (m_accumTime >= 0.16666f)
        {
            // Subtracting keeps the remainder, giving about six shots per second.
            m_accumTime -= 0.16666f;

            Vector3 pos = m_unit.TM.position;
            // The missile is raised to about chest height above the unit's feet.
            pos.y += 0.6f;
            Quaternion rot = Quaternion.Euler(0, m_accumValue, 0);
            CreateMissle(pos, rot);

            m_accumValue += 45.0f;
            // Wrapping keeps the angle in 0 to 360: 315 plus 45 gives 360, which becomes 0.
            if (m_accumValue >= 360)
            { 
                m_accumValue -= 360;
            }
        }
    }

    public override void OnDeative()
    {
    }

    public override void OnAction()
    {

    }

    void CreateMissle(Vector3 pos, Quaternion rot)
    {
        // m_values[0] is a percentage of Attack: with 150 and an Attack of 200, the damage is 300.
        float percent = (float)m_values[0] * 0.01f;
        float damage = m_unit.Ablility.Attack * percent;

        KMissile missile = KMonoSingletonGeneratable<KActorManager>.Instance.CreateMissile(pos, rot);
        missile.Team = m_unit.Team;
        missile.Damage = damage;
        missile.MasterID = m_unit.ID;
        missile.AttackerLevel = (int)m_unit.Ablility.m_level;
        missile.Speed = 5.0f;
        // Speed 5 over 0.4 seconds means each missile travels about 2 units.
        missile.Duration = 0.4f;
        missile.Radius = 0.5f;
        missile.IgnoreTarget = true;
        missile.SetUpdate(eMISSILE_TYPE.STRAIGHT);

        GameObject obj = KMonoSingletonGeneratable<KResourceManager>.Instance.GetClone(KString.Format("model/missile/{0}", "mi_sonic_0001"));
        KUtil.AttachNodeIdentity(missile.gameObject, obj);

        KMonoSingletonGeneratable<KSoundManager>.Instance.PlaySoundFx("kfx_iceball_0001");
    }
}
