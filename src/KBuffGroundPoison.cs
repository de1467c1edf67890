/*
 * Leaves poison patches behind the moving unit. m_values[0] sets the horizontal spacing and
 * m_values[1] the damage percentage. The player's champion leaves patches only while whirlwinding.
 * There is no duration handling in Tick.
 */
using UnityEngine;

public class KBuffGroundPoison : KBuff
{
    /// <summary>
    /// This is where the next patch goes. Zero means unset and is replaced on the next Tick.
    /// </summary>
    Vector3 m_savePosition = Vector3.zero;

    public override void Init(KUnit unit, float durationTime, System.Collections.Generic.List<CodeStage.AntiCheat.ObscuredTypes.ObscuredFloat> value)
    {
        m_type = eBUFF_TYPE.GroundPoison;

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
        // Heights are dropped so that only horizontal travel is measured.
        savePos.y = 0;
        nowPos.y = 0;

        if (m_unit == KMonoSingletonGeneratable<KActorManager>.Instance.Chamion)
        { 
            // A spacing of 2 means a patch about every 2 units walked.
            if (KMonoSingletonGeneratable<KActorManager>.Instance.Chamion.IsWhirlwind() && m_values[0] <= Vector3.Distance(savePos, nowPos))
            {
                CreatePoison();
            }
        }
        else
        {
            if (m_values[0] <= Vector3.Distance(savePos, nowPos))
            {
                CreatePoison();
            }
        }
    }

    public override void OnDeative()
    {

    }

    public override void OnAction()
    {

    }

    void CreatePoison()
    { 
        // The damage percentage is m_values[1], because m_values[0] holds the spacing.
        float damage = KUtil.GetPercentValue(m_unit.Ablility.Attack, m_values[1]);
        
        // The patch goes at the old anchor before the anchor moves, so poison trails behind the
        // unit.
        var pos = m_savePosition;
        m_savePosition = m_unit.TM.position;

        var missile = KMonoSingletonGeneratable<KActorManager>.Instance.CreateMissile(pos, Quaternion.LookRotation(m_unit.TM.forward));
        missile.Init();
        missile.Team = m_unit.Team;
        missile.Damage = damage;
        missile.MasterID = m_unit.ID;
        missile.AttackerLevel = (int)m_unit.Ablility.m_level;
        missile.Speed = 0;
        missile.Duration = 2.0f;
        // The poison patch is wider than the fire patch: radius 1.0 against 0.5.
        missile.Radius = 1.0f;
        missile.IgnoreTarget = true;
        missile.Element = eELEMENT.POISON;
        missile.SetUpdate(eMISSILE_TYPE.FIXED_POS);

        var obj = KMonoSingletonGeneratable<KResourceManager>.Instance.GetClone(KString.Format("model/missile/{0}", "mi_ground_poison_0001"));
        KUtil.AttachNodeIdentity(missile.gameObject, obj);
    }
}
