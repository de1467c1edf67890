/*
 * Uses an HP potion on the buffed unit whenever the buff is active, the HP potion cooldown has run
 * out, the unit is alive and the game window exists. The trigger is HP falling below a share of
 * max HP taken from the settings manager. Each use heals, updates the HUD, starts a new cooldown
 * and reports the item to the network only when the player holds it. The buff's duration counts
 * down afterwards unless it is infinite.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class KBuffAutoHpPotion : KBuff
{
    public override void Init(KUnit unit, float durationTime, System.Collections.Generic.List<CodeStage.AntiCheat.ObscuredTypes.ObscuredFloat> value)
    {
        m_type = eBUFF_TYPE.AutoHpPotion;

        base.Init(unit, durationTime, value);
    }

    public override void OnActive()
    {
    }

    public override void Tick()
    {
        if (m_active == false)
        {
            return;
        }

        if (m_unit.Ablility.m_coolTimeHpPotion > 0)
        {
            return;
        }

        if (m_unit.Ablility.m_HP <= 0)
        {
            return;
        }

        if (null == KMonoSingletonGeneratable<KGUI>.Instance.GameWindow)
        {
            return;
        }
        
        // This is a trigger threshold, not a new maximum: it comes from the unit's max HP and the
        // settings rate, and the potion fires only while HP is strictly below it.
        float maxHp = KUtil.GetPercentValue(m_unit.Ablility.m_maxHP, KMonoSingletonGeneratable<KSettingManager>.Instance.UseHpPosionRate);

        if (m_unit.Ablility.m_HP < maxHp)
        {
            KItem item = KMonoSingletonGeneratable<KMy>.Instance.User.GetItemByItemIndex(900004);

            // Holding no potion item still allows a use if the auto-use potion package applies; in
            // that case no use is reported to the network below.
            if (item == null)
            {
                if (KMonoSingletonGeneratable<KPackageManager>.Instance.IsApplyPackage((int)eITEM_PACKAGE.AUTO_USE_POTION) == false)
                {
                    return;
                }
            }

            // The heal amount comes from the champion's max HP and potion recovery stat, not from
            // m_unit's own stats.
            float recoveryHP = KUtil.GetPercentValue(KMonoSingletonGeneratable<KActorManager>.Instance.Chamion.Ablility.m_maxHP, KMonoSingletonGeneratable<KActorManager>.Instance.Chamion.Ablility.m_potionRecoveryPer);
            // Rounding up means a fractional heal such as 120.2 restores 121.
            m_unit.SetRecoveryHP(Mathf.CeilToInt(recoveryHP), true);

            KMonoSingletonGeneratable<KSoundManager>.Instance.PlaySoundFx("kfx_potion_0001");
            KMonoSingletonGeneratable<KGUI>.Instance.GameWindow.UpdateHP();
            KMonoSingletonGeneratable<KGUI>.Instance.GameWindow.UpdateHpPotionCount();
            // The early return guarantees the current cooldown is zero or below here, so adding it
            // to the new maximum carries over any overshoot: a maximum of 10 and a cooldown of
            // -0.05 give 9.95.
            m_unit.Ablility.m_maxCoolTimePotion = KUtil.GetReduceValueByPercent(DEFINE.COOLTIME_POTION, m_unit.Ablility.m_coolTimePotionReduce);

            //쿨타임 최대 점을 찍어준다.
            m_unit.Ablility.m_coolTimeHpPotion = m_unit.Ablility.m_maxCoolTimePotion + m_unit.Ablility.m_coolTimeHpPotion;

            if(null != m_unit.AgentBuff)
                m_unit.AgentBuff.OnEvent();

            if (null != item)
            {
                KMonoSingletonGeneratable<KNetwork>.Instance.SND_USE_ITEM(item.m_ID, 900004);
            }
        }

        // This countdown sits outside the HP check, so duration is spent on every active tick,
        // whether or not a potion was used.
        if (m_infinity == false)
        {
            m_durationTime -= KTime.deltaTime;

            if (0 >= m_durationTime)
            {
                m_active = false;
            }
        }
    }

    public override void OnDeative()
    {
    }
}
