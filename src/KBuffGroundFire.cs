/*
 * Leaves burning ground patches behind the unit as it moves. It drops one every 1.4 units of
 * horizontal travel. The player's champion leaves them only while whirlwinding. Tick has no
 * duration or active check.
 */
using UnityEngine;

public class KBuffGroundFire : KBuff
{
    /// <summary>
    /// This is where the next patch will be placed. Vector3.zero means unset, so the next Tick
    /// takes the current position.
    /// </summary>
    Vector3 m_savePosition = Vector3.zero;

    public override void Init(KUnit unit, float durationTime, System.Collections.Generic.List<CodeStage.AntiCheat.ObscuredTypes.ObscuredFloat> value)
    {
        m_type = eBUFF_TYPE.GroundFire;

        base.Init(unit, durationTime, value);
    }

    public override void OnActive()
    {

    }

    public override void Tick()
    {
        if (KUtil.IsZero(m_savePosition))
        {
            m_savePosition = m_unit.TM.position;
        }

        var savePos = m_savePosition;
        var nowPos = m_unit.TM.position;
        // Height is dropped so that only horizontal movement counts towards the spacing.
        savePos.y = 0;
        nowPos.y = 0;

        // For the player's champion, patches are left only while it whirlwinds; any other unit
        // leaves them whenever it moves far enough.
        if (m_unit == KMonoSingletonGeneratable<KActorManager>.Instance.Chamion)
        { 
            if (KMonoSingletonGeneratable<KActorManager>.Instance.Chamion.IsWhirlwind() && Vector3.Distance(savePos, nowPos) >= 1.4f)
            { 
                CreateFire();
            }
        }
        else
        {
            if (Vector3.Distance(savePos, nowPos) >= 1.4f)
            {
                CreateFire();
            }
        }
    }

    public override void OnDeative()
    {

    }

    public override void OnAction()
    {

    }

    void CreateFire()
    {
        float damage = KUtil.GetPercentValue(m_unit.Ablility.Attack, m_values[0]);
        
        // The patch goes at the old anchor and the anchor moves to the current spot, so patches
        // trail behind the unit at about 1.4 spacing.
        var pos = m_savePosition;
        m_savePosition = m_unit.TM.position;

        var missile = KMonoSingletonGeneratable<KActorManager>.Instance.CreateMissile(pos, Quaternion.LookRotation(m_unit.TM.forward));
        missile.Init();
        missile.Team = m_unit.Team;
        missile.Damage = damage;
        missile.MasterID = m_unit.ID;
        missile.AttackerLevel = (int)m_unit.Ablility.m_level;
        // Zero speed with FIXED_POS keeps the patch in place for its 2-second life.
        missile.Speed = 0;
        missile.Duration = 2.0f;
        missile.Radius = 0.5f;
        missile.IgnoreTarget = true;
        missile.Element = eELEMENT.HELL_FIRE;
        missile.SetUpdate(eMISSILE_TYPE.FIXED_POS);

        var obj = KMonoSingletonGeneratable<KResourceManager>.Instance.GetClone(KString.Format("model/missile/{0}", "mi_ground_fire_0001"));
        KUtil.AttachNodeIdentity(missile.gameObject, obj);
    }
}
