/*
 * Holds timed action entries that a sequence keeps and starts against an actor. Each subclass
 * overrides OnStart to apply one effect: steering the unit, toggling invincibility, creating a hit
 * judge or a missile, or playing sound and visual effects. Most entries cast the actor to KUnit,
 * so they expect a unit. The sound entry and the judge base never cast, and the visual-effect
 * entry casts only when it must register its effect. The entries read their own fields and the
 * unit's ability values, and pass the real work to singleton managers reached through
 * KMonoSingletonGeneratable.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

public class KActionGuided : KActionData
{
    public float m_rotateSpeed;

    public float m_duration;

    public override void OnStart(KActor actor)
    {
        KUnit kUnit = (KUnit)actor;
        // Starts moving along the unit's current forward for m_duration, passing zero as the speed
        // argument. The loader has already turned m_duration from frames into seconds.
        kUnit.SetMoveDirection(kUnit.TM.forward, m_duration, 0f);
    }
}
public class KActionInvincible : KActionData
{
    public bool m_isInvincible;

    public override void OnStart(KActor actor)
    {
        KUnit kUnit = (KUnit)actor;
        // Copies the configured flag onto the unit as is, so true and false entries can both
        // appear in one sequence.
        kUnit.Invincible = m_isInvincible;
    }
}
public class KActionJudge : KActionData
{
    public float m_durationTime;

    public override void OnStart(KActor actor)
    {
    }

    /// <summary>
    /// A judge reports itself finished whenever asked. The base OnStart does nothing, so the
    /// subclasses carry the effect.
    /// </summary>
    public override bool OnFinish()
    {
        return true;
    }
}
public class KActionJudgeCircle : KActionJudge
{
    public bool m_isSkill;

    public float m_radius = 1f;

    public Vector3 m_offsetPosition = Vector3.zero;

    public override void OnStart(KActor actor)
    {
        KUnit kUnit = (KUnit)actor;
        // Builds the judge centre from the actor's own axes. With offset (1, 0, 2), the centre
        // lies 2 units ahead of the actor and 1 unit to its right, at the actor's height.
        Vector3 position = actor.transform.position;
        Vector3 vector = actor.transform.forward * m_offsetPosition.z;
        Vector3 vector2 = actor.transform.right * m_offsetPosition.x;
        Vector3 vector3 = actor.transform.up * m_offsetPosition.y;
        position += vector + vector2 + vector3;
        // A radius of zero means the unit's attack range is used. That range is written back into
        // the field, so later starts of this same entry keep it.
        if (m_radius == 0f)
        {
            m_radius = kUnit.Ablility.m_attackRange;
        }

        KJudge kJudge = KMonoSingletonGeneratable<KJudgeManager>.Instance.CreateJudgeCircle(position, m_radius, m_durationTime);
        kJudge.MasterID = actor.ID;
        kJudge.Team = actor.Team;
        // Skill judges take the skill damage and are flagged as skill. All other judges take the
        // plain attack value.
        if (m_isSkill)
        {
            kJudge.Damage = kUnit.Ablility.SkillDamage;
            kJudge.IsSkill = true;
        }
        else
        {
            kJudge.Damage = kUnit.Ablility.Attack;
        }

        kJudge.ActionPath = m_pathAction;
        kJudge.MissileBounce = kUnit.Ablility.m_missileBounce;
        kUnit.OnBuffAction();
    }
}
public class KActionJudgeNormal : KActionJudge
{
    public override void OnStart(KActor actor)
    {
        // Nothing happens without a target, and that includes the one-shot bonus below. The bonus
        // stays pending until a targeted attack uses it.
        if (null != actor.TagetActor)
        {
            KUnit kUnit = (KUnit)actor;
            KUnit tagetUnit = (KUnit)actor.TagetActor;
            float damage = kUnit.Ablility.Attack;
            // A pending one-shot modifier scales only this attack through KUtil.GetPercentValue.
            // It is then reset to zero so the next attack no longer uses it, and an ATK_DOWN font
            // is shown at the unit.
            if (kUnit.Ablility.m_onceIncreaseDamage != 0f)
            {
                damage = KUtil.GetPercentValue(damage, (float)kUnit.Ablility.m_onceIncreaseDamage);
                kUnit.Ablility.m_onceIncreaseDamage = 0f;
                KMonoSingletonGeneratable<KDamageFontManager>.Instance.AddBuffFont(kUnit.TM.position, eBUFF_FONT.ATK_DOWN);
            }

            KMonoSingletonGeneratable<KAttackManager>.Instance.AddAttack(damage, kUnit, tagetUnit, m_pathAction, false);
            kUnit.OnBuffAction();
        }
    }
}
public class KActionMissile : KActionData
{
    public string m_name;

    public float m_speed;

    public Vector3 m_offsetPosition;

    public float m_duration;

    public string m_destroyVFxName;

    public string m_destroySound;

    public eELEMENT m_element;

    public eMISSILE_TYPE m_type;

    public Vector3 m_dir;

    public float m_waitTime;

    public float m_range;

    public bool m_isTickDamage;

    public string m_soundName;

    public string m_nodeName;

    public bool m_isSkill;

    public float m_randomValue;

    public override void OnStart(KActor actor)
    {
        KUnit kUnit = (KUnit)actor;
        Transform transform = actor.gameObject.transform;
        // The offset is rotated into the actor's facing. If a child node name is given, that
        // node's position replaces this spawn point.
        Vector3 vector = transform.rotation * m_offsetPosition;
        Vector3 position = transform.position + vector;
        if (!string.IsNullOrEmpty(m_nodeName))
        {
            GameObject gameObject = KUtil.FindGameObjectByName(actor.gameObject, m_nodeName, true);
            position = gameObject.transform.position;
        }

        // The flight direction is m_dir in the actor's frame. The loader defaults it to (0, 0, 1),
        // which is the actor's forward.
        Vector3 vector3 = transform.rotation * m_dir;
        Quaternion rotation = Quaternion.LookRotation(vector3);
        // A positive m_randomValue scatters the spawn point around the target, or around the actor
        // when there is no target. For example, with 2 and a target at (10, 0, 5), x falls in
        // 8..12, z in 3..7, and y becomes 1.
        if (m_randomValue > 0f)
        {
            Vector3 vector2;
            if (null != kUnit.TagetActor)
            {
                vector2 = kUnit.TagetActor.transform.position;
            }
            else
            {
                vector2 = transform.position;
            }

            float num = Random.Range(0f - m_randomValue, m_randomValue);
            float num2 = Random.Range(0f - m_randomValue, m_randomValue);
            position.x = vector2.x + num;
            position.z = vector2.z + num2;
            position.y = vector2.y + 1f;
        }

        KMissile kMissile = KMonoSingletonGeneratable<KActorManager>.Instance.CreateMissile(position, rotation);
        kMissile.TagetActor = actor.TagetActor;
        kMissile.MasterID = actor.ID;
        kMissile.Team = actor.Team;
        kMissile.Speed = m_speed;
        if (m_isSkill)
        {
            kMissile.Damage = kUnit.Ablility.SkillDamage;
        }
        else
        {
            kMissile.Damage = kUnit.Ablility.Attack;
        }

        // Critical damage is derived from whichever damage was chosen just above, so it has to
        // follow that choice.
        kMissile.CriticalDamage = kUnit.GetCriticalDamage(kMissile.Damage);
        kMissile.CriticalChance = kUnit.Ablility.CriticalChance;
        if ((Object)KMonoSingletonGeneratable<KActorManager>.Instance.Chamion == (Object)kUnit)
        {
            KMonoSingletonGeneratable<KChattingManager>.Instance.AddDebugMessage(KString.Format("fire = {0}", kUnit.Ablility.SkillDamage));
        }

        kMissile.AttackerLevel = kUnit.Ablility.m_level;
        kMissile.ActionPath = m_pathAction;
        kMissile.Duration = m_duration;
        kMissile.DestoryVFxName = m_destroyVFxName;
        kMissile.DestroySound = m_destroySound;
        kMissile.Element = m_element;
        // A range of zero gives the missile a radius of 1. Any other value is used as the radius
        // directly.
        if (m_range == 0f)
        {
            kMissile.Radius = 1f;
        }
        else
        {
            kMissile.Radius = m_range;
        }

        kMissile.WaitTime = m_waitTime;
        kMissile.IsTickDamage = m_isTickDamage;
        kMissile.SetUpdate(m_type);
        // Straight missiles are told to ignore their target after the update type is set.
        if (m_type == eMISSILE_TYPE.STRAIGHT)
        {
            kMissile.IgnoreTarget = true;
        }

        GameObject clone = KMonoSingletonGeneratable<KResourceManager>.Instance.GetClone(KString.Format("model/missile/{0}", m_name));
        KUtil.AttachNodeIdentity(kMissile.gameObject, clone);
        if (!string.IsNullOrEmpty(m_soundName))
        {
            KMonoSingletonGeneratable<KSoundManager>.Instance.PlaySoundFx(m_soundName, m_duration);
        }

        // Init runs last, once every property, the update type and the attached model are in
        // place.
        kMissile.Init();
    }
}
public class KActionMove : KActionData
{
    public float m_speed;

    public float m_duration;

    public override void OnStart(KActor actor)
    {
        KUnit kUnit = (KUnit)actor;
        // Moves along the current forward at m_speed for m_duration, a duration the loader has
        // already converted from frames.
        kUnit.SetMoveDirection(kUnit.TM.forward, m_duration, m_speed);
    }
}
public class KActionPosition : KActionData
{
    public Vector3 m_position;

    public override void OnStart(KActor actor)
    {
        KUnit kUnit = (KUnit)actor;
        // Passes the absolute position from the entry together with a fixed 0.5 argument.
        kUnit.Avatar.SetPositionEx(m_position, 0.5f);
    }
}
public class KActionSoundFx : KActionData
{
    public string m_name;

    public bool m_loop;

    public override void OnStart(KActor actor)
    {
        // A looping sound is handed to the actor through AddSound only when the manager returns a
        // live object. One-shot sounds are not tracked at all.
        if (m_loop)
        {
            GameObject gameObject = KMonoSingletonGeneratable<KSoundManager>.Instance.PlayLoopSoundFx(m_name);
            if ((bool)gameObject)
            {
                actor.AddSound(gameObject);
            }
        }
        else
        {
            KMonoSingletonGeneratable<KSoundManager>.Instance.PlaySoundFx(m_name);
        }
    }
}
public class KActionVisualFx : KActionData
{
    public string m_pathVFx;

    public string m_attachNodeName;

    public bool m_auto;

    public float m_duration;

    public Vector3 m_offsetPosition = Vector3.zero;

    public Vector3 m_offsetRotation = Vector3.zero;

    public float m_scale = 1f;

    public float m_speed = 1f;

    public bool m_attach = true;

    public override void OnStart(KActor actor)
    {
        GameObject gameObject;
        // A non-zero rotation offset selects the manager call that takes the rotation, and that
        // call gets no m_speed. The other call takes m_speed but no rotation.
        if (!KUtil.IsZero(m_offsetRotation))
        {
            gameObject = KMonoSingletonGeneratable<KVisualFxManager>.Instance.CreateVisualFxNew(actor.gameObject, m_pathVFx, m_attachNodeName, m_offsetPosition, m_offsetRotation, m_attach, m_duration, m_scale);
        }
        else
        {
            gameObject = KMonoSingletonGeneratable<KVisualFxManager>.Instance.CreateVisualFx(actor.gameObject, m_pathVFx, m_attachNodeName, m_offsetPosition, m_scale, m_speed, m_duration, m_attach);
        }

        // With m_auto set, the created effect is registered on the unit through AddVFx. This is
        // the only path where this entry casts to KUnit.
        if (m_auto)
        {
            KUnit kUnit = (KUnit)actor;
            kUnit.AddVFx(gameObject);
        }
    }
}
