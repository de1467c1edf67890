/*
 * Refills the buffed unit's MP when it drops below the amount the whirlwind needs. It uses the
 * same gates as the HP auto-potion: active buff, cooldown at zero or below, unit alive and game
 * window present. Then it updates the avatar bar and HUD, and reports the item use only when the
 * item is held.
 */
using UnityEngine;

public class KBuffAutoMpPotion : KBuff
{
    public override void Init(KUnit unit, float durationTime, System.Collections.Generic.List<CodeStage.AntiCheat.ObscuredTypes.ObscuredFloat> value)
    {
        m_type = eBUFF_TYPE.AutoMpPotion;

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

        if (m_unit.Ablility.m_coolTimeMpPotion > 0)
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
        
        // The trigger is a fixed MP amount, not a percentage of max MP.
        if (m_unit.Ablility.m_MP < DEFINE.REQUIRE_WHIRLWIND_MP)
        {
            KItem item = KMonoSingletonGeneratable<KMy>.Instance.User.GetItemByItemIndex(900006);

            // Without the item, the auto-use package must apply; otherwise nothing happens this
            // tick, though the duration still counts down.
            if (item == null)
            {
                if (KMonoSingletonGeneratable<KPackageManager>.Instance.IsApplyPackage((int)eITEM_PACKAGE.AUTO_USE_POTION) == false)
                {
                    return;
                }
            }       
        
            // MP is refilled to full instead of by a recovery percentage.
            m_unit.Ablility.m_MP = m_unit.Ablility.m_maxMP;

            KMonoSingletonGeneratable<KSoundManager>.Instance.PlaySoundFx("kfx_potion_0001");

            // The bar reads MpRate, so it must be updated after MP is changed.
            m_unit.Avatar.SetMpbarValue(m_unit.Ablility.MpRate);

            KMonoSingletonGeneratable<KGUI>.Instance.GameWindow.UpdateMP();
            KMonoSingletonGeneratable<KGUI>.Instance.GameWindow.UpdateMpPotionCount();

            // The cooldown is a fixed constant with no reduction, and any overshoot below zero is
            // dropped.
            m_unit.Ablility.m_coolTimeMpPotion = DEFINE.MP_POTION_COOLTIME;

            if (null != item)
            {
                KMonoSingletonGeneratable<KNetwork>.Instance.SND_USE_ITEM(item.m_ID, 900006);
            }
        }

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
