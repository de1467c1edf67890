/*
 * When the unit is damaged, strikes the attacker back with the REFLECT element. The amount comes
 * from KUtil.GetPercentValue applied to the attacker's own Attack with m_values[0]. The buff has
 * no countdown.
 */
using UnityEngine;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

public class KBuffReflectDamage : KBuff
{
    public KBuffReflectDamage()
    {
    }

    public override void Init(KUnit unit, float durationTime, List<ObscuredFloat> value)
    {
        m_type = eBUFF_TYPE.ReflectDamage;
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

    public override float OnDamage(int ID, int level, float damage)
    {
        // The attacker is looked up by ID. If no unit is found, the reflect is skipped.
        KUnit attacker = KMonoSingletonGeneratable<KActorManager>.Instance.GetUnit(ID);
        if (null != attacker)
        {
            //기획에서 요구하는 것은 무조건 강격이므로 MELEE 로 세팅
            attacker.SetDamage(eELEMENT.REFLECT, KUtil.GetPercentValue(attacker.Ablility.Attack, m_values[0]), m_unit.ID, level, false, eATTAK_TYPE.MELEE);
        }

        // Returns 0, so the damage this unit takes is not changed.
        return 0;
    }
}
