/*
 * Item options, one KOption subclass each, that change item stats or the wearer's ability totals.
 * Apply changes the item itself (m_item, read against m_itemData). The parameterless ApplyAbility
 * adds into the shared m_ability totals, and ApplyAbility(KUnit) adds a buff to a unit. Most
 * options add m_values[0] to one m_ability field, so several options stack. Some instead set
 * flags, cap the running total at a DEFINE maximum, or scale by item level through KDataManager
 * performance data. Options that read m_values[1] need at least two values.
 */
using UnityEngine;

/// <summary>
/// Assigns rather than adds, so the result is 2 no matter what m_values holds or how many such
/// options are applied.
/// </summary>
public class KOption_FIXED_ATTACK_SPEED : KOption
{
    public override void ApplyAbility()
    {
        m_ability.m_fixedAttackSpeed = 2f;
    }
}

public class KOption_DELETE_POISON : KOption
{
    public override void ApplyAbility()
    {
        m_ability.m_deletePoison = true;
    }
}

public class KOption_REDUCE_DMG_POISON : KOption
{
    public override void ApplyAbility()
    {
        m_ability.m_poisonResist += m_values[0];
    }
}

public class KOption_REDUCE_DMG_FIRE : KOption
{
    public override void ApplyAbility()
    {
        m_ability.m_firResist += m_values[0];
    }
}

public class KOption_HAVE_PET_ADD_DMG : KOption
{
    public override void ApplyAbility()
    {
        // The equip check runs when ApplyAbility runs; if it fails, the option adds nothing.
        if (KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.IsEquipCat())
        {
            m_ability.m_skillDamage += m_values[0];
        }
    }
}

public class KOption_ADD_DAMAGE_BONE_MONSTER : KOption
{
    public override void ApplyAbility()
    {
        m_ability.m_AddDamageBoneMonster += m_values[0];
    }
}

public class KOption_ADD_DAMAGE_ZOMBIE_MONSTER : KOption
{
    public override void ApplyAbility()
    {
        m_ability.m_AddDamageZombieMonster += m_values[0];
    }
}

public class KOption_ADD_DAMAGE_DEMON_MONSTER : KOption
{
    public override void ApplyAbility()
    {
        m_ability.m_AddDamageDemonMonster += m_values[0];
    }
}

public class KOption_ADD_DAMAGE_ANGEL_MONSTER : KOption
{
    public override void ApplyAbility()
    {
        m_ability.m_AddDamageAngelMonster += m_values[0];
    }
}

public class KOption_ADD_DAMAGE_ANCIENT_MONSTER : KOption
{
    public override void ApplyAbility()
    {
        m_ability.m_AddDamageAcientMonster += m_values[0];
    }
}

public class KOption_ADD_DAMAGE_ALL_MONSTER : KOption
{
    public override void ApplyAbility()
    {
        // Adds the same value to all five monster-type bonuses, so it stacks with a single-type
        // option: 5 here plus a bone option of 5 gives a bone bonus of 10.
        m_ability.m_AddDamageBoneMonster += m_values[0];
        m_ability.m_AddDamageZombieMonster += m_values[0];
        m_ability.m_AddDamageDemonMonster += m_values[0];
        m_ability.m_AddDamageAngelMonster += m_values[0];
        m_ability.m_AddDamageAcientMonster += m_values[0];
    }
}

public class KOption_PVP_DEF_PER : KOption
{
    public override void ApplyAbility()
    {
    }
}

public class KOption_ATK_PER : KOption
{
    public override void Apply()
    {
        // Weapons get the bonus on their own damage range. The amount is taken from
        // m_baseMin/m_baseMax, not from the running damage, so two of these options do not
        // compound.
        if (m_itemData != null && m_itemData.m_type == eITEM_TYPE.WEAPON)
        {
            KWeaponItem weapon = (KWeaponItem)m_item;
            weapon.m_weaponMinDamage += KUtil.GetPercentValue(weapon.m_baseMin, m_values[0]);
            weapon.m_weaponMaxDamage += KUtil.GetPercentValue(weapon.m_baseMax, m_values[0]);
        }
    }

    public override void ApplyAbility()
    {
        // The mirror of Apply: only items without data, or non-weapon items, add to the ability's
        // weapon damage. A weapon's percent is therefore counted once, in Apply.
        if (m_itemData == null)
        {
            m_ability.m_weaponDamage += m_values[0];
        }
        else if (m_itemData.m_type != eITEM_TYPE.WEAPON)
        {
            m_ability.m_weaponDamage += m_values[0];
        }
    }
}

public class KOption_MOBIUS : KOption
{
    public override void ApplyAbility()
    {
        m_ability.m_isMobius = true;
    }
}

public class KOption_EVO_WAPON : KOption
{
    public override void ApplyAbility()
    {
    }
}

public class KOption_CHANGE_INT_TO_ATK : KOption
{
    public override void ApplyAbility()
    {
        m_ability.m_changeIntToDamage += m_values[0];
    }
}

public class KOption_SKILL_DMG_PER : KOption
{
    public override void ApplyAbility()
    {
        m_ability.m_skillDamage += m_values[0];
    }
}

public class KOption_CRI_PER_DMG : KOption
{
    public override void ApplyAbility()
    {
        // Reads two values: m_values[0] is crit chance and m_values[1] is crit damage.
        m_ability.m_criticalChance += m_values[0];
        m_ability.m_criticalDamage += m_values[1];
    }
}

public class KOption_CRITICAL_PER : KOption
{
    public override void ApplyAbility()
    {
        m_ability.m_criticalChance += m_values[0];
    }
}

public class KOption_CRITICAL_DMG : KOption
{
    public override void ApplyAbility()
    {
        m_ability.m_criticalDamage += m_values[0];
    }
}

public class KOption_COLD_DMG : KOption
{
    public override void ApplyAbility()
    {
        m_ability.m_coldDamage += m_values[0];
    }

    public override void ApplyAbility(KUnit unit)
    {
        // Passes the whole m_values array to the buff, not just the first entry. The same pattern
        // is used for lightning, poison and fire.
        unit.AgentBuff.AddBuff(eBUFF_TYPE.ColdDamage, unit, -1f, m_values, false);
    }
}

public class KOption_LIGHTNING_DMG : KOption
{
    public override void ApplyAbility()
    {
        m_ability.m_lightningDamage += m_values[0];
    }

    public override void ApplyAbility(KUnit unit)
    {
        unit.AgentBuff.AddBuff(eBUFF_TYPE.LightningDamage, unit, -1f, m_values, false);
    }
}

public class KOption_POISON_DMG : KOption
{
    public override void ApplyAbility()
    {
        m_ability.m_poisonDamage += m_values[0];
    }

    public override void ApplyAbility(KUnit unit)
    {
        unit.AgentBuff.AddBuff(eBUFF_TYPE.PoisonDamage, unit, -1f, m_values, false);
    }
}

public class KOption_FIRE_DMG : KOption
{
    public override void ApplyAbility()
    {
        m_ability.m_fireDamage += m_values[0];
    }

    public override void ApplyAbility(KUnit unit)
    {
        unit.AgentBuff.AddBuff(eBUFF_TYPE.FireDamage, unit, -1f, m_values, false);
    }
}

public class KOption_DEF_RES_INCREASE : KOption
{
    public override void ApplyAbility()
    {
        m_ability.m_lastDefensePer += m_values[0];
        m_ability.m_lastResistPer += m_values[1];
    }
}

public class KOption_DEF_PER : KOption
{
    public override void ApplyAbility()
    {
        m_ability.m_lastDefensePer += m_values[0];
    }
}

public class KOption_TENACITY : KOption
{
    public override void ApplyAbility()
    {
        m_ability.m_tenacity += m_values[0];
    }
}

public class KOption_RES_ALL : KOption
{
    public override void ApplyAbility()
    {
        m_ability.m_lastResistPer += m_values[0];
    }
}

public class KOption_DODGE_PER : KOption
{
    public override void ApplyAbility()
    {
        m_ability.m_dodgeChance += m_values[0];
        // The cap applies to the running total, which includes earlier contributions, so dodge
        // from options applied before this one can be clipped here too.
        if (DEFINE.ABILITY_MAX_DODGE < m_ability.m_dodgeChance)
        {
            m_ability.m_dodgeChance = DEFINE.ABILITY_MAX_DODGE;
        }
    }
}

public class KOption_UNWEIGHTED : KOption
{
    public override void Apply()
    {
        float rate = m_values[0];
        // Turns a percent into a fraction. For example, 25 on a required level of 40 gives
        // floor(40 × 0.25) = 10, so the requirement becomes 30.
        rate *= 0.01f;
        int reduce = Mathf.FloorToInt(m_itemData.m_requireLevel * rate);
        // Any option lowers the requirement by at least 1: 25% of level 3 floors to 0, which
        // becomes 1, giving 2. The check below keeps the result at 1 or more.
        if (reduce < 1)
        {
            reduce = 1;
        }
        m_item.m_requireLevel = m_itemData.m_requireLevel - reduce;
        if (m_item.m_requireLevel < 1)
        {
            m_item.m_requireLevel = 1;
        }
    }
}

public class KOption_MAX_DMG : KOption
{
    public override void Apply()
    {
        // Requires m_item to be a KWeaponItem, since the cast is not guarded by an item-type
        // check. The cast to int truncates, so a value of 7.9 adds 7.
        KWeaponItem weapon = (KWeaponItem)m_item;
        weapon.m_weaponMaxDamage += (int)(float)m_values[0];
    }
}

public class KOption_IMMUNE_HP : KOption
{
    public override void ApplyAbility()
    {
        // Grants stun immunity and adds HP percent in the same call.
        m_ability.m_immuneStun = true;
        m_ability.m_addHpPer += m_values[0];
    }
}

public class KOption_ADD_HP : KOption
{
    public override void ApplyAbility()
    {
        m_ability.m_addHpPer += m_values[0];
    }
}

public class KOption_ADD_MP : KOption
{
    public override void ApplyAbility()
    {
        m_ability.m_addMpPer += m_values[0];
    }
}

public class KOption_ADD_STR : KOption
{
    public override void ApplyAbility()
    {
        // Clamps the level stored on the item itself, so the lowered level stays on m_item after
        // this call. The same clamp is done for VIT and INT.
        if (m_item.m_level > DEFINE.DUGEON_MAX_FLOOR)
        {
            m_item.m_level = DEFINE.DUGEON_MAX_FLOOR;
        }
        KPerformanceData performance = KMonoSingletonGeneratable<KDataManager>.Instance.GetPerformance(m_item.m_level);
        float value = KUtil.GetPercentValueFloor(performance.m_optionSTR, m_values[0]);
        // The stat is a percent of the level's performance value, not m_values[0] directly. A zero
        // result still grants 1 point.
        if (value == 0f)
        {
            value = 1f;
        }
        m_ability.m_itemSTR += value;
    }
}

public class KOption_ADD_DEX : KOption
{
    public override void ApplyAbility()
    {
        // Unlike STR, VIT and INT, DEX adds the raw value with no level lookup.
        m_ability.m_itemDEX += m_values[0];
    }
}

public class KOption_ADD_VIT : KOption
{
    public override void ApplyAbility()
    {
        if (m_item.m_level > DEFINE.DUGEON_MAX_FLOOR)
        {
            m_item.m_level = DEFINE.DUGEON_MAX_FLOOR;
        }
        KPerformanceData performance = KMonoSingletonGeneratable<KDataManager>.Instance.GetPerformance(m_item.m_level);
        float value = KUtil.GetPercentValueFloor(performance.m_optionVIT, m_values[0]);
        if (value == 0f)
        {
            value = 1f;
        }
        m_ability.m_itemVIT += value;
    }
}

public class KOption_ADD_INT : KOption
{
    public override void ApplyAbility()
    {
        if (m_item.m_level > DEFINE.DUGEON_MAX_FLOOR)
        {
            m_item.m_level = DEFINE.DUGEON_MAX_FLOOR;
        }
        KPerformanceData performance = KMonoSingletonGeneratable<KDataManager>.Instance.GetPerformance(m_item.m_level);
        float value = KUtil.GetPercentValueFloor(performance.m_optionINT, m_values[0]);
        if (value == 0f)
        {
            value = 1f;
        }
        m_ability.m_itemINT += value;
    }
}

public class KOption_REDUCE_DMG : KOption
{
    public override void ApplyAbility()
    {
        m_ability.m_reduceDamage += m_values[0];
        // Capped like dodge: the whole running reduction is clipped to ABILITY_MAX_DMG_REDUCE.
        if (DEFINE.ABILITY_MAX_DMG_REDUCE < m_ability.m_reduceDamage)
        {
            m_ability.m_reduceDamage = DEFINE.ABILITY_MAX_DMG_REDUCE;
        }
    }
}

public class KOption_REGEN_HP : KOption
{
    public override void ApplyAbility()
    {
        m_ability.m_regenerationHP += m_values[0];
    }
}

public class KOption_REGEN_MP : KOption
{
    public override void ApplyAbility()
    {
        m_ability.m_regenerationMP += m_values[0];
    }
}

public class KOption_MOVE_SPEED : KOption
{
    public override void ApplyAbility()
    {
        float rate = m_values[0];
        // Scaled to a fraction, so 10 adds 0.1 to the run-speed rate.
        rate *= 0.01f;
        m_ability.m_runSpeedRate += rate;
    }
}

public class KOption_ATTACK_SPEED : KOption
{
    public override void ApplyAbility()
    {
        // Kept as a percent, not scaled like move speed: 10 adds 10 to m_addAttackPercent.
        float percent = m_values[0];
        m_ability.m_addAttackPercent += percent;
    }
}

public class KOption_DROP_CHANCE_PER : KOption
{
    public override void ApplyAbility()
    {
        m_ability.m_luck += m_values[0];
    }
}
