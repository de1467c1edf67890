/*
 * Builds a character's combined stats in m_ability, for comparison. Callers fill m_status, call
 * Equip and AddRuneItem, then call Init. Init resets m_ability to defaults and layers options onto
 * it in a fixed order: item-book options, mileage-buff options (only in the GAME scene), then
 * runes, equipped items and set bonuses. Last, it derives the final values from status points.
 * Every option gets m_ability assigned before ApplyAbility, so each writes into this instance
 * rather than another unit's stats.
 */
using System.Collections.Generic;

public class KCompareCharacterInfo
{
    public KUnitAbility m_ability = new KUnitAbility();
    public KHeroStatus m_status = new KHeroStatus();
    /// <summary>
    /// Holds at most one item per slot; a null item may be stored and is skipped when abilities are
    /// applied.
    /// </summary>
    public Dictionary<eITEM_SLOT, KItem> m_equipItems = new Dictionary<eITEM_SLOT, KItem>();
    public List<KRuneItem> m_runePageInfo = new List<KRuneItem>();

    public void AddRuneItem(KRuneItem runeword)
    {
        m_runePageInfo.Add(runeword);
    }

    /// <summary>
    /// Replaces whatever the slot held. Dictionary.Add throws on an existing key, so the Remove
    /// step is what lets a slot be re-equipped.
    /// </summary>
    public void Equip(eITEM_SLOT slot, KItem item)
    {
        KItem findItem = null;
        if (m_equipItems.TryGetValue(slot, out findItem))
        {
            m_equipItems.Remove(slot);
        }

        m_equipItems.Add(slot, item);
    }

    /// <summary>
    /// Returns null for a slot that has never been equipped, because TryGetValue leaves the out
    /// value at its default.
    /// </summary>
    public KItem GetEquipItemBySlot(eITEM_SLOT slot)
    {
        KItem findItem;
        m_equipItems.TryGetValue(slot, out findItem);
        return findItem;
    }

    /// <summary>
    /// The order matters. ApplyItemAbility accumulates m_itemSTR/DEX/VIT/INT and takes the m_save*
    /// snapshots, and ApplyStatus reads both. Running ApplyStatus first would use the zeros and
    /// stale snapshots left by ClearAbility.
    /// </summary>
    public void Init()
    {
        ClearAbility();
        ApplyItemBookAbility();
        ApplyHolyPackageAbility();
        ApplyItemAbility();
        ApplyStatus();
    }
    
    void ClearAbility()
    {
        // Size and movement speeds start from the champion data entry with index 1.
        KChampData champData = KMonoSingletonGeneratable<KDataManager>.Instance.GetChampData(1);
        m_ability.m_itemSTR = m_ability.m_itemDEX = m_ability.m_itemVIT = m_ability.m_itemINT = 0f;
        m_ability.HP = 0;
        m_ability.m_regenerationHP = 0f;
        m_ability.Dizzy = 0f;
        m_ability.m_regenerationMP = 1f;
        m_ability.m_addHpPer = 0f;
        m_ability.m_addMpPer = 0f;
        m_ability.m_skillDamage = 50f;
        m_ability.m_attackMinDamage = 0f;
        m_ability.m_attackMaxDamage = 0f;
        m_ability.m_weaponDamage = 0f;
        m_ability.m_barrierCount = 0;
        m_ability.m_defense = 0f;
        m_ability.m_size = champData.m_size;
        m_ability.m_walkSpeed = champData.m_walkSpeed;
        m_ability.m_runSpeed = champData.m_runSpeed;
        m_ability.m_baseAttackSpeed = 1f;
        m_ability.m_addAttackPercent = 0f;
        m_ability.m_attackSpeed = 1f;
        m_ability.m_attackRange = 0f;
        m_ability.m_limitRangePer = 0f;
        m_ability.m_limitRangeDamagePer = 0f;
        m_ability.m_skillRange = 0f;
        m_ability.m_attackRating = 0f;
        m_ability.m_dodgeChance = 0f;
        m_ability.m_criticalChance = 5f;
        m_ability.m_criticalDamage = 50f;
        m_ability.m_expBonus = 0f;
        m_ability.m_goldBonus = 0f;
        m_ability.m_fireDamage = 0f;
        m_ability.m_coldDamage = 0f;
        m_ability.m_lightningDamage = 0f;
        m_ability.m_poisonDamage = 0f;
        m_ability.m_magicDefense = 0f;
        m_ability.m_tenacity = 0f;
        m_ability.m_reduceDamage = 0f;
        m_ability.m_reduceMissileDamage = 0f;
        m_ability.m_reduceMeleeDamage = 0f;
        m_ability.m_pvpDamageIncrease = 0f;
        m_ability.m_pvpDamageReduce = 0f;
        m_ability.m_pvpIgnoreCCPer = 0f;
        m_ability.m_pvpReduceMissileDamage = 0f;
        m_ability.m_size = 1f;
        m_ability.m_runSpeedRate = 1f;
        m_ability.m_pickupDistance = KMonoSingletonGeneratable<KConfig>.Instance.m_cfgData.m_pickupDistance;
        m_ability.m_luck = 0f;
        m_ability.m_missileBounce = 0f;
        m_ability.m_immuneStun = false;
        m_ability.m_immuneFreez = false;
        m_ability.m_immunePull = false;
        m_ability.m_immuneKnockback = false;
        m_ability.m_ignorePerFear = 0f;
        m_ability.m_criticlaMaxDamage = false;
        m_ability.m_onceIncreaseDamage = 0f;
        m_ability.m_potionRecoveryPer = 30f;
        m_ability.m_coolTimePotionReduce = 0f;
        m_ability.m_maxCoolTimePotion = 0f;
        m_ability.m_coolTimeHpPotion = 0f;
        m_ability.m_coolTimeMpPotion = 0f;
        m_ability.m_buffAddDamagePer = 0f;
        m_ability.m_buffAddDamagePer2 = 0f;
        m_ability.m_buffAddDamagePer3 = 0f;
        m_ability.m_buffChargeDamagePer = 0f;
        m_ability.m_buffCriticalChance = 0f;
        m_ability.m_buffCriticalDamage = 0f;
        m_ability.m_buffDefReducePer1 = 0f;
        m_ability.m_buffDefReducePer2 = 0f;
        m_ability.m_buffDefIncreasePer1 = 0f;
        m_ability.m_buffDefIncreasePer2 = 0f;
        m_ability.m_buffAttackSpeed1 = 0f;
        m_ability.m_buffAttackSpeed2 = 0f;        
        m_ability.m_buffAttackRange = 0f;
        m_ability.m_debuffAttackSpeed1 = 0f;
        m_ability.m_healReduceTime = 0f;
        m_ability.m_healReduce = 0f;
        m_ability.m_useMpRatio = 0f;
        m_ability.m_floorRecovery = 10f;
        m_ability.m_lastDefensePer = 0f;
        m_ability.m_lastResistPer = 0f;
        m_ability.m_packageMultipleExp = 1f;
        m_ability.m_packageMultipleGold = 1f;
        m_ability.m_packageMultipleExpGold = 0f;
        m_ability.m_isMobius = false;
        m_ability.m_skillIndex = 0;
        m_ability.m_furyPoint = 0;
        m_ability.m_changeIntToDamage = 0f;
        m_ability.m_addSetCount = 0;
        m_ability.m_fixedAttackRange = 0f;
        m_ability.m_resurrectionCount = 0;
        m_ability.m_fixedAttackSpeed = 0f;
        m_ability.m_deletePoison = false;
        m_ability.m_poisonResist = 0f;
        m_ability.m_firResist = 0f;
        m_ability.m_ignorePerKnockback = 0f;
        // Set, item book and loyalty options are cleared here, so calling Init again on one
        // instance rebuilds each list once.
        m_ability.m_setOptions.Clear();
        m_ability.m_ItemBookOptions.Clear();
        m_ability.m_mileageBuffOptions.Clear();
    }

    /// <summary>
    /// Each collected book entry in the player's champion info maps to holy item data, then to
    /// option data. Entries with missing data, or whose option type yields no KOption, are skipped
    /// silently.
    /// </summary>
    public void ApplyItemBookAbility()
    {
        for (int i = 0; i < KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_collectedItemBookInfo.Count; ++i)
        {
            var bookInfo = KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_collectedItemBookInfo[i];

            var holyItemData = KMonoSingletonGeneratable<KDataManager>.Instance.GetHolyItemData(bookInfo.m_bookIndex);
            if (holyItemData == null)
                continue;

            var optionData = KMonoSingletonGeneratable<KDataManager>.Instance.GetOptionData(holyItemData.m_optionIndex);
            if (optionData == null)
                continue;

            KOption findOption = null;
            KOptionGenerator.GenerateOption(optionData.m_type, out findOption);
            if (findOption == null)
                continue;

            // Book options always take the m_min values, one value per entry in the option data's
            // list.
            for (int j = 0; j < optionData.m_min.Count; ++j)
            {
                float optionValue = optionData.m_min[j];
                findOption.m_values.Add(optionValue);
            }

            m_ability.m_ItemBookOptions.Add(findOption);
        }

        // Applies every option now in the list; ClearAbility emptied it at the start of Init.
        for (int i = 0; i < m_ability.m_ItemBookOptions.Count; ++i)
        {
            KOption option = m_ability.m_ItemBookOptions[i];
            option.m_ability = m_ability;
            option.ApplyAbility();
        }
    }

    public void ApplyHolyPackageAbility()
    {
        // Outside the GAME scene, no mileage buff is added at all.
        if (KMonoSingletonGeneratable<KSceneManager>.Instance.GetCurrentSceneType() != eSCENE_TYPE.GAME)
            return;

        int increaseValue = 0;
        // increaseValue ends as the row value of the last table row whose m_buffPoint the user's
        // m_vPoint reaches. For rows (100→5, 300→10) and m_vPoint 250, only the first row
        // qualifies, giving 5. The value is truncated to int.
        for (int i = 0; i < KMonoSingletonGeneratable<KDataManager>.Instance.m_mileageBuffTable.Count; ++i)
        {
            KMileageBuffData buffData = KMonoSingletonGeneratable<KDataManager>.Instance.m_mileageBuffTable[i];
            if (KMonoSingletonGeneratable<KMy>.Instance.User.m_vPoint >= buffData.m_buffPoint)
            {
                increaseValue = (int)buffData.m_increaseValue;
            }
        }
        if (increaseValue > 0)
        {
            int optionIndex = 1000009;
            // Builds four options from consecutive option indices, starting at the fixed index
            // above.
            for (int i = 0; i < 4; ++i)
            {
                KOptionData optionData = KMonoSingletonGeneratable<KDataManager>.Instance.GetOptionData(optionIndex++);
                KOption findOption = null;
                KOptionGenerator.GenerateOption(optionData.m_type, out findOption);
                // Every value slot in these options gets increaseValue; m_min is used only for how
                // many values to add.
                for (int j = 0; j < optionData.m_min.Count; ++j)
                {
                    findOption.m_values.Add(increaseValue);
                }

                m_ability.m_mileageBuffOptions.Add(findOption);
            }

            for (int i = 0; i < m_ability.m_mileageBuffOptions.Count; ++i)
            {
                KOption option = m_ability.m_mileageBuffOptions[i];
                option.m_ability = m_ability;
                option.ApplyAbility();
            }
        }        
    }
    
    void ApplyItemAbility()
    {
        // Rune options are applied before equipped items; null runes and null options are skipped.
        for (int i = 0; i < m_runePageInfo.Count; ++i)
        {
            KRuneItem runeword = m_runePageInfo[i];
            if (runeword == null)
                continue;

            for (int j = 0; j < runeword.m_options.Count; ++j)
            {
                KOption option = runeword.m_options[j];
                if (option == null)
                    continue;
                option.m_ability = m_ability;
                option.ApplyAbility();
            }
        }

        Dictionary<int, List<KItem>> findSetCountMap = new Dictionary<int, List<KItem>>();
        Dictionary<eITEM_SLOT, KItem>.Enumerator etr = m_equipItems.GetEnumerator();
        while (etr.MoveNext())
        {
            KItem item = etr.Current.Value;

            if (item == null) continue;

            // Passed by ref, so the item may change or replace the m_ability reference itself.
            item.ApplyAbility(ref m_ability);
            var itemData = KMonoSingletonGeneratable<KDataManager>.Instance.GetItemData(item.m_index);
            if (itemData == null)
                continue;

            // A set index of 0 means the item is not in a set. Other items are grouped by set
            // index to count how many pieces of each set are equipped.
            if (itemData.m_setIndex != 0)
            {
                List<KItem> itemList = null;

                if (findSetCountMap.TryGetValue(itemData.m_setIndex, out itemList))
                {
                    itemList.Add(item);
                }
                else
                {
                    itemList = new List<KItem>();
                    itemList.Add(item);
                    findSetCountMap.Add(itemData.m_setIndex, itemList);
                }
            }
        }        

        {
            Dictionary<int, List<KItem>>.Enumerator e = findSetCountMap.GetEnumerator();
            while (e.MoveNext())
            {
                List<KItem> itemList;
                var pair = e.Current;
                itemList = pair.Value;

                int count = itemList.Count;
                // A set with n equipped pieces (n > 1) applies its first n−1 set options. For
                // example, 3 pieces apply m_setOptions[0] and [1]. Entries equal to 0 are skipped,
                // and option types that yield no KOption are dropped.
                if (count > 1)
                {
                    // The set data is looked up through the first item's m_data.m_setIndex, not
                    // through the itemData key used for grouping.
                    KItemSetData itemSetData = KMonoSingletonGeneratable<KDataManager>.Instance.GetItemSetData(itemList[0].m_data.m_setIndex);

                    for (int i = 0; i < count - 1; ++i)
                    {
                        int optionIndex = itemSetData.m_setOptions[i];

                        if (0 == optionIndex)
                        {
                            continue;
                        }

                        KOptionData optionData = KMonoSingletonGeneratable<KDataManager>.Instance.GetOptionData(optionIndex);
                        KOption findOption = null;
                        KOptionGenerator.GenerateOption(optionData.m_type, out findOption);
                        if (findOption != null)
                        {
                            for (int j = 0; j < optionData.m_min.Count; ++j)
                            {
                                float optionValue = optionData.m_min[j];
                                findOption.m_values.Add(optionValue);
                            }
                            m_ability.m_setOptions.Add(findOption);
                        }
                    }
                }
            }

            for (int i = 0; i < m_ability.m_setOptions.Count; ++i)
            {
                KOption option = m_ability.m_setOptions[i];
                if (option == null)
                    continue;

                option.m_ability = m_ability;
                option.ApplyAbility();
            }

            // A nonzero m_weaponDamage adds KUtil.GetPercentValue of the weapon's base min and
            // max, truncated to int, onto attack damage. This step runs after all item and set
            // options have added to m_weaponDamage.
            if (m_ability.m_weaponDamage != 0)
            {
                KItem weapon = GetEquipItemBySlot(eITEM_SLOT.WEAPON);
                if (weapon != null)
                {
                    KWeaponItem weaponItem = (KWeaponItem)weapon;
                    if (weaponItem != null)
                    {
                        m_ability.m_attackMinDamage += KUtil.GetPercentValue((int)weaponItem.m_baseMin, m_ability.m_weaponDamage);
                        m_ability.m_attackMaxDamage += KUtil.GetPercentValue((int)weaponItem.m_baseMax, m_ability.m_weaponDamage);
                    }
                }
            }

            // These snapshots are what ApplyStatus builds on. Because it reassigns defense, HP and
            // magic defense from them, repeated ApplyStatus calls do not stack stat bonuses.
            m_ability.m_saveMaxHP = m_ability.m_maxHP;
            m_ability.m_saveDefense = m_ability.m_defense;
            m_ability.m_saveCriticalDamage = m_ability.m_criticalDamage;
            m_ability.m_saveMagicDefense = m_ability.m_magicDefense;
        }
    }

    public void ApplyStatus()
    {

        // Base status points are truncated to int before item bonuses are added; 10.7 STR plus 3
        // item STR gives 13.
        float STR = (int)m_status.m_str + m_ability.m_itemSTR;

        float DEX = (int)m_status.m_dex + m_ability.m_itemDEX;


        float VIT = (int)m_status.m_vit + m_ability.m_itemVIT;


        float INT = (int)m_status.m_int + m_ability.m_itemINT;

        m_ability.m_defense = m_ability.m_saveDefense + STR * DEFINE.STR_PER_DEFENSE;
        m_ability.m_realAttackMinDamage = m_ability.m_attackMinDamage + STR * DEFINE.STR_PER_ATTACK;
        m_ability.m_realAttackMaxDamage = m_ability.m_attackMaxDamage + STR * DEFINE.STR_PER_ATTACK;
        // m_changeIntToDamage acts only as a switch here; the full INT total is added regardless
        // of its amount.
        if (m_ability.m_changeIntToDamage > 0)
        {
            m_ability.m_realAttackMinDamage += INT;
            m_ability.m_realAttackMaxDamage += INT;
        }   


        float saveHP = m_ability.m_saveMaxHP + VIT * DEFINE.VIT_PER_HP;
        m_ability.HP = saveHP + KUtil.GetPercentValue(saveHP, m_ability.m_addHpPer);
        m_ability.m_magicDefense = m_ability.m_saveMagicDefense + INT * DEFINE.INT_PER_RESIST;
        // Dizzy is set from DEFINE.BASE_MP raised by the m_addMpPer percentage.
        m_ability.Dizzy = DEFINE.BASE_MP + KUtil.GetPercentValue(DEFINE.BASE_MP, m_ability.m_addMpPer);
        // Attack speed is base × (1 + m_addAttackPercent / 100), capped at 2.0. With base 1 and
        // +30 it is 1.3; with +150 it would be 2.5, so it is clamped to 2.0.
        m_ability.m_attackSpeed = m_ability.m_baseAttackSpeed + ((float)m_ability.m_baseAttackSpeed * (float)m_ability.m_addAttackPercent * 0.01f);
        if((float)m_ability.m_attackSpeed >= 2.0f)
        {
            m_ability.m_attackSpeed = 2.0f;
        }

        // These package multipliers overwrite the defaults set in ClearAbility.
        m_ability.m_packageMultipleExp = KMonoSingletonGeneratable<KPackageManager>.Instance.GetExpBuffValueByGrow();
        m_ability.m_packageMultipleGold = KMonoSingletonGeneratable<KPackageManager>.Instance.GetGoldBuffValueByAdventureKing();
        m_ability.m_packageMultipleExpGold = KMonoSingletonGeneratable<KPackageManager>.Instance.GetBuffValueByClimbingKing();
    }
}
