/*
 * Works like the plain ground-fire trail, but each tick first requires the unit, taken as a
 * KChampion, to have the Red Dragon equipped. It drops hell-fire patches every 1.4 units of
 * horizontal travel, and only while whirlwinding for the player's champion.
 */
using UnityEngine;

public class KBuffGroundFireWithRedDragon : KBuff
{
    Vector3 m_savePosition = Vector3.zero;

    public override void Init(KUnit unit, float durationTime, System.Collections.Generic.List<CodeStage.AntiCheat.ObscuredTypes.ObscuredFloat> value)
    {
        m_type = eBUFF_TYPE.GroundFireWithRedDragon;

        base.Init(unit, durationTime, value);
    }

    public override void OnActive()
    {

    }

    public override void Tick()
    {

        // The unit is treated as a champion so its equipment can be checked.
        KChampion champ = (KChampion)m_unit;
        if (null == champ)
        {
            return;
        }

        // This is checked every tick, so unequipping stops the trail at once, and the saved anchor
        // stays as it was.
        if (champ.ChampionInfo.IsEquipRedDragon() == false)
        {
            return;
        }

        // A zero anchor counts as unset and takes the current position.
        if (KUtil.IsZero(m_savePosition))
        {
            m_savePosition = m_unit.TM.position;
        }

        var savePos = m_savePosition;
        var nowPos = m_unit.TM.position;
        // Height is dropped so that only horizontal distance counts.
        savePos.y = 0;
        nowPos.y = 0;

        // For the player's champion, patches are left only during the whirlwind.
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

        // The patch uses the previous anchor before it moves to the current position, so fire
        // trails behind the unit.
        var pos = m_savePosition;
        m_savePosition = m_unit.TM.position;

        var missile = KMonoSingletonGeneratable<KActorManager>.Instance.CreateMissile(pos, Quaternion.LookRotation(m_unit.TM.forward));
        missile.Init();
        missile.Team = m_unit.Team;
        missile.Damage = damage;
        missile.MasterID = m_unit.ID;
        missile.AttackerLevel = (int)m_unit.Ablility.m_level;
        // A stationary FIXED_POS missile lasting 2 seconds with radius 0.5 hits whatever enters
        // it.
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
