/*
 * On each action of the unit, may fire a straight piercing missile. m_values[0] is the trigger
 * chance in percent and m_values[1] is the damage as a percentage of Attack. Tick does nothing, so
 * only OnAction calls drive this buff.
 */
using UnityEngine;

public class KBuffMissilePiercing : KBuff
{
    public override void Init(KUnit unit, float durationTime, System.Collections.Generic.List<CodeStage.AntiCheat.ObscuredTypes.ObscuredFloat> value)
    {
        m_type = eBUFF_TYPE.MissilePiercing;

        base.Init(unit, durationTime, value);
    }

    public override void OnActive()
    {
    }

    public override void Tick()
    {
    }

    public override void OnDeative()
    {
    }

    public override void OnAction()
    {
        // With m_values[0] at 25, about one action in four fires.
        float per = Random.Range(0f, 100f);
        if (per <= m_values[0])
        {
            // For example, with m_values[1] at 80 and an Attack of 500, the damage is 400.
            float percent = (float)m_values[1] * 0.01f;
            float damage = m_unit.Ablility.Attack * percent;

            KActor targetActor = m_unit.TagetActor;
        
            // With no current target, the nearest enemy is used instead; if there is none, the
            // missile follows the unit's own facing.
            if(null == targetActor)
                 targetActor = KMonoSingletonGeneratable<KActorManager>.Instance.FindNearEnemey(m_unit);
        
            Vector3 pos = m_unit.TM.position;
            pos.y += 0.6f;
        
            Quaternion rot;
            if(null == targetActor)
            {
                rot = m_unit.TM.rotation;
            }
            else
            {
                var tgtPos = targetActor.TM.position;
                var myPos = m_unit.TM.position;
        
                // Flattening both points keeps the missile level even when the target stands
                // higher or lower.
                tgtPos.y = 0;
                myPos.y = 0;
                Vector3 dir = tgtPos - myPos;
                 
                rot = Quaternion.LookRotation(dir);
            }
        
            KMissile missile = KMonoSingletonGeneratable<KActorManager>.Instance.CreateMissile(pos, rot);
            missile.Team = m_unit.Team;
            missile.Damage = damage;
            missile.MasterID = m_unit.ID;
            missile.AttackerLevel = (int)m_unit.Ablility.m_level;
            missile.Speed = 10.0f;
            // Speed 10 for 1 second gives a range of about 10 units.
            missile.Duration = 1.0f;
            missile.Radius = 1.0f;
            missile.IgnoreTarget = true;
            missile.SetUpdate(eMISSILE_TYPE.STRAIGHT);

            GameObject obj = KMonoSingletonGeneratable<KResourceManager>.Instance.GetClone(KString.Format("model/missile/{0}", "mi_sonic_0001"));
            KUtil.AttachNodeIdentity(missile.gameObject, obj);

            KMonoSingletonGeneratable<KSoundManager>.Instance.PlaySoundFx("kfx_sonic_0001");
        }
    }
}
