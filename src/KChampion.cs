/*
 * Drives the player-controlled champion. It rebuilds the unit's ability block from equipment,
 * collections and account-wide buffs, and runs a set of ENTER/UPDATE/EXIT methods per state for
 * idling, chasing, attacking, the whirlwind skill, portal return, death and resurrection.
 * InitAbility is the entry point for stats and runs ClearAbility, the three Apply*Ability steps
 * and ApplyStatus in that order, because ApplyItemAbility snapshots the save fields that
 * ApplyStatus derives final values from. State changes are requested through SetNextState and
 * committed in ChangeUpdate, which calls the old EXIT, rebinds the delegates and calls the new
 * ENTER. Several coroutines are started and stopped by name, so their string names and method
 * names must stay in step.
 */
using UnityEngine;
using System.Collections;
using CodeStage.AntiCheat.ObscuredTypes;
using System.Collections.Generic;
using Pathfinding;

public class KChampion : KUnit 
{
    /// <summary>
    /// Every stat step reads equipment, status and collections from here, and InitAbility
    /// dereferences it without a null check, so it must be assigned before InitAbility runs.
    /// </summary>
    [SerializeField] protected KChampionInfo       m_champInfo;
    /// <summary>
    /// Costume-supplied whirlwind effect name. When it is empty or null, SKILL_ENTER falls back to
    /// its default effect.
    /// </summary>
    private string m_skillVFxFilename;

    public KChampionInfo ChampionInfo 
    {
        get { return m_champInfo; }
        set { m_champInfo = value; }
    }

    /// <summary>
    /// Runs the base init first, then makes sure a path smoothing modifier from the Pathfinding
    /// library exists. Its values are set only when this method adds it, so a modifier already on
    /// the object keeps its own settings. The unit then asks for READY, which raises the avatar and
    /// hides the shadow.
    /// </summary>
    public override bool Init() 
    {
        base.Init();
        
        SimpleSmoothModifier ssm = gameObject.GetComponent<SimpleSmoothModifier>();
        if( null == ssm)
        {
            ssm = gameObject.AddComponent<SimpleSmoothModifier>();
            ssm.maxSegmentLength = 1.5f;
            ssm.iterations = 4;
            ssm.strength = 0.5f;
        }
        
        SetNextState(eUNIT_STATE.READY);
        NGUITools.Destroy(m_goWhirlwind);
        
        return true;
    }
    
    /// <summary>
    /// Picks the action set and rebuilds all stats. If the equipped weapon's table action index is
    /// above 1, m_index becomes that index plus one, and a skin offset is added to the weapon's
    /// index: weapon 3 with no skin gives 4 and 4, and weapon 3 with skin 5 gives m_index 4 and
    /// m_actionIndex 8. Otherwise the passed index is used, and a non-zero skin index replaces it
    /// outright.
    /// </summary>
    public override void InitAbility(int index)
    {
        // Created lazily, so the same ability object is reused and cleared on later calls.
        if( null == m_ability ) m_ability = new KUnitAbility();
        
        KItem weaponItem = m_champInfo.GetEquipWeaponItem();
        if( null != weaponItem )
        {
            // The cast assumes the table entry for an equipped weapon is weapon data.
            KWeaponItemData weaponItemData = (KWeaponItemData)KMonoSingletonGeneratable<KDataManager>.Instance.GetItemData( weaponItem.m_index );
            if(weaponItemData.m_actionIndex > 1)
            {
                m_index = weaponItemData.m_actionIndex + 1;

                if(m_skinActionIndex != 0)
                    m_actionIndex = weaponItemData.m_actionIndex + m_skinActionIndex;
                else
                    m_actionIndex = m_index;
            }
            else
            {
                m_index = index;

                if(m_skinActionIndex != 0)
                    m_actionIndex = m_skinActionIndex;
                else
                    m_actionIndex = index;
                
            }
        }
        else
        {
            m_index = index;

            if(m_skinActionIndex != 0)
                m_actionIndex = m_skinActionIndex;
            else
                m_actionIndex = index;
       
        }
        
        // Order matters here. ClearAbility resets everything, and the three Apply steps add
        // bonuses. ApplyItemAbility ends by copying max HP, defense, critical damage and magic
        // defense into the save fields, and ApplyStatus adds attribute points to those.
        // ClearAbility does not touch the save fields, so running ApplyStatus alone after a clear
        // would read values left from the previous rebuild.
        ClearAbility();
        ApplyItemBookAbility();
        ApplyHolyPackageAbility();
        ApplyItemAbility();
        ApplyStatus();
    }
    
    /// <summary>
    /// Puts the ability block back to base values so the Apply steps can add on top of them;
    /// running the Apply steps without this first would append options and add bonuses a second
    /// time. Speeds come from champion data row 1 and pickup distance from config. The non-zero
    /// defaults are fixed here: 5 critical chance, 50 critical damage, 50 skill damage, 30 potion
    /// recovery, 10 floor recovery and 1 MP regeneration.
    /// </summary>
    public virtual void ClearAbility()
    {
        KChampData data = KMonoSingletonGeneratable<KDataManager>.Instance.GetChampData( 1 );
        
        m_ability.m_level                                   = m_champInfo.m_level;
        m_ability.m_itemSTR                                 = m_ability.m_itemDEX                           = m_ability.m_itemVIT     = m_ability.m_itemINT = 0;
        m_ability.HP                                     = 0;
        
        m_ability.m_regenerationHP                          = 0;
        m_ability.Dizzy                                      = 0;
        m_ability.m_regenerationMP                          = 1;

        m_ability.m_addHpPer                                = 0;
        m_ability.m_addMpPer                                = 0;
        m_ability.m_skillDamage                             = 50;
        m_ability.m_attackMinDamage                         = 0;
        m_ability.m_attackMaxDamage                         = 0;
        m_ability.m_weaponDamage                            = 0;
        m_ability.m_barrierCount                            = 0;
        m_ability.m_defense                                 = 0;
        m_ability.m_size                                    = data.m_size;
        m_ability.m_walkSpeed                               = data.m_walkSpeed;
        m_ability.m_runSpeed                                = data.m_runSpeed;
        m_ability.m_baseAttackSpeed                         = 1f;
        m_ability.m_addAttackPercent                        = 0f;
        m_ability.m_attackSpeed                             = 1;
        m_ability.m_attackRange                             = 0;
        m_ability.m_limitRangePer                           = 0;
        m_ability.m_limitRangeDamagePer                     = 0;
        m_ability.m_skillRange                              = 0;
        m_ability.m_attackRating                            = 0;
        m_ability.m_dodgeChance                             = 0;
        m_ability.m_criticalChance                          = 5;
        m_ability.m_criticalDamage                          = 50;
        m_ability.m_expBonus                                = 0;
        m_ability.m_goldBonus                               = 0;
        m_ability.m_fireDamage                              = 0;
        m_ability.m_coldDamage                              = 0;
        m_ability.m_lightningDamage                         = 0;
        m_ability.m_poisonDamage                            = 0;
        m_ability.m_magicDefense                            = 0;
        m_ability.m_tenacity                                = 0;
        m_ability.m_reduceDamage                            = 0;
        m_ability.m_reduceMissileDamage                     = 0;
        m_ability.m_reduceMeleeDamage                       = 0;
        m_ability.m_pvpDamageIncrease                       = 0;
        m_ability.m_pvpDamageReduce                         = 0;
        m_ability.m_pvpIgnoreCCPer                          = 0;
        m_ability.m_pvpReduceMissileDamage                  = 0;
        m_ability.m_size                                    = 1;
        m_ability.m_runSpeedRate                            = 1;
        m_ability.m_pickupDistance                          = KMonoSingletonGeneratable<KConfig>.Instance.m_cfgData.m_pickupDistance;
        m_ability.m_luck                                    = 0;
        m_ability.m_missileBounce                           = 0;
        m_ability.m_immuneStun                              = false;
        m_ability.m_immuneFreez                             = false;
        m_ability.m_immunePull                              = false;
        m_ability.m_immuneKnockback                         = false;
        m_ability.m_ignorePerFear                           = 0;
        m_ability.m_criticlaMaxDamage                       = false;
        m_ability.m_onceIncreaseDamage                      = 0;
        m_ability.m_potionRecoveryPer                       = 30;
        m_ability.m_coolTimePotionReduce                    = 0;
        m_ability.m_maxCoolTimePotion                       = 0;
        m_ability.m_coolTimeHpPotion                        = 0;
        m_ability.m_coolTimeMpPotion                        = 0;
        m_ability.m_buffAddDamagePer                        = 0;
        m_ability.m_buffAddDamagePer2                       = 0;
        m_ability.m_buffAddDamagePer3                       = 0;
        m_ability.m_buffChargeDamagePer                     = 0;
        m_ability.m_buffCriticalChance                      = 0;
        m_ability.m_buffCriticalDamage                      = 0;
        m_ability.m_buffDefReducePer1                       = 0;
        m_ability.m_buffDefReducePer2                       = 0;
        m_ability.m_buffDefIncreasePer1                     = 0;
        m_ability.m_buffDefIncreasePer2                     = 0;
        m_ability.m_buffAttackSpeed1                        = 0;
        m_ability.m_buffAttackSpeed2                        = 0;
        m_ability.m_buffAttackRange                         = 0;
        m_ability.m_debuffAttackSpeed1                      = 0;
        m_ability.m_healReduceTime                          = 0;
        m_ability.m_healReduce                              = 0;
        m_ability.m_useMpRatio                              = 0;
        m_ability.m_floorRecovery                           = 10;
        m_ability.m_lastDefensePer                          = 0;
        m_ability.m_lastResistPer                           = 0;
        // These start at 1, 1 and 0, but ApplyStatus overwrites all three from the package
        // manager.
        m_ability.m_packageMultipleExp                      = 1;
        m_ability.m_packageMultipleGold                     = 1;
        m_ability.m_packageMultipleExpGold                  = 0;
        m_ability.m_isMobius                                = false;
        m_ability.m_skillIndex                              = 0;
        m_ability.m_furyPoint                               = 0;
        m_ability.m_changeIntToDamage                       = 0;
        m_ability.m_addSetCount                             = 0;
        m_ability.m_fixedAttackRange                        = 0;
        m_ability.m_resurrectionCount                       = 0;
        m_ability.m_fixedAttackSpeed                        = 0;
        m_ability.m_deletePoison                            = false;
        m_ability.m_poisonResist                            = 0;
        m_ability.m_firResist                               = 0;
        m_ability.m_ignorePerKnockback                      = 0;
        m_ability.m_AddDamageBoneMonster                    = 0;
        m_ability.m_AddDamageZombieMonster                  = 0;
        m_ability.m_AddDamageDemonMonster                   = 0;        
        m_ability.m_AddDamageAngelMonster                   = 0;        
        m_ability.m_AddDamageAcientMonster                  = 0;        
        
        // The Apply steps append to these option lists, so they are emptied here to stop options
        // piling up across rebuilds.
        m_ability.m_setOptions.Clear();
        m_ability.m_ItemBookOptions.Clear();
        m_ability.m_mileageBuffOptions.Clear();

        // A rebuild wipes every buff and debuff. The auto-potion buffs are then re-added from the
        // current settings, so toggling a setting takes effect on the next rebuild.
        if( null != m_buffAgent )
        {
            m_buffAgent.ReleaseAllBuff();
            m_buffAgent.ReleaseAllDebuff();
            
            if( KMonoSingletonGeneratable<KSettingManager>.Instance.AutoHpPotion )
            {
                m_buffAgent.AddBuff( eBUFF_TYPE.AutoHpPotion, this, -1f ); 
            }

            if( KMonoSingletonGeneratable<KSettingManager>.Instance.AutoMpPotion )
            {
                m_buffAgent.AddBuff( eBUFF_TYPE.AutoMpPotion, this, -1f ); 
            }       
        }

        // The visual effects of the released buffs are removed as well.
        RemoveAllBuffVFx();
    }

    /// <summary>
    /// Turns each collected item book into an option. Books whose holy data or option data is
    /// missing are skipped. Every value is taken from the option's min list, so book bonuses are
    /// fixed rather than rolled. Application is two-pass: all options first apply to the ability
    /// block, then all apply to the unit.
    /// </summary>
    public virtual void ApplyItemBookAbility()
    {
        for( int i=0; i<ChampionInfo.m_collectedItemBookInfo.Count; ++i )
        {
            TypeDefine.W2CollectedItemBookInfo holyInfo = ChampionInfo.m_collectedItemBookInfo[i];
            
            KHolyItemData holyData = KMonoSingletonGeneratable<KDataManager>.Instance.GetHolyItemData( holyInfo.m_bookIndex );
            if( null == holyData ) continue;
            
            KOptionData optionData = KMonoSingletonGeneratable<KDataManager>.Instance.GetOptionData( holyData.m_optionIndex );
            if( null == optionData ) continue;
            
            KOption option = null;
            KOptionGenerator.GenerateOption( optionData.m_type, out option );
            if( null != option )
            {
                for( int j=0; j<optionData.m_min.Count; ++j )
                {
                    float value = optionData.m_min[j];
                    option.m_values.Add( value );
                }
                m_ability.m_ItemBookOptions.Add( option );
            }
        }
        
        // First pass: attach the shared ability block and apply the stat changes for every option.
        for( int i=0; i<m_ability.m_ItemBookOptions.Count; ++i )
        {
            KOption option = m_ability.m_ItemBookOptions[i];
            option.m_ability = m_ability;
            option.ApplyAbility();
        }

        // The second pass runs only after every option has changed the ability block.
        for( int i=0; i<m_ability.m_ItemBookOptions.Count; ++i )
        {
            KOption option = m_ability.m_ItemBookOptions[i];
            option.ApplyAbility( this );
        }
    }

    /// <summary>
    /// Account mileage bonus, applied only in the GAME scene. buffValue ends as the increase value
    /// of the last row, in table order, whose point threshold the user's vPoint reaches. With rows
    /// 100→5 and 300→10, 350 points give 10, 150 give 5, and anything below 100 gives nothing. The
    /// int cast truncates, so 7.9 becomes 7.
    /// </summary>
    public virtual void ApplyHolyPackageAbility()
    {   
        if( KMonoSingletonGeneratable<KSceneManager>.Instance.GetCurrentSceneType() != eSCENE_TYPE.GAME )
        {
            return;
        }
        int buffValue = 0;
        for( int i = 0; i < KMonoSingletonGeneratable<KDataManager>.Instance.m_mileageBuffTable.Count; i++ )
        {
            KMileageBuffData data = KMonoSingletonGeneratable<KDataManager>.Instance.m_mileageBuffTable[ i ];
            if (KMonoSingletonGeneratable<KMy>.Instance.User.m_vPoint >= data.m_buffPoint)
            {
                buffValue = ( int )data.m_increaseValue;
            }
        }
       
        // A zero value, or no row reached, skips the whole bonus. Otherwise four option rows with
        // consecutive ids from the fixed start id are built. Every value slot is filled with
        // buffValue, whatever that row's own min values are.
        if ( 0 < buffValue )
        {
            int ListStartIndex = 1000009;
            for( int i = 0; i < 4; i++ )
            {
                KOptionData temp = KMonoSingletonGeneratable<KDataManager>.Instance.GetOptionData(ListStartIndex++);
                KOption option = null;
                KOptionGenerator.GenerateOption( temp.m_type, out option );
                for(int j = 0; j < temp.m_min.Count; j++)
                {
                    option.m_values.Add( buffValue );
                }
                m_ability.m_mileageBuffOptions.Add( option );
            }           

            // Same two-pass order as the item book options.
            for( int i=0; i< m_ability.m_mileageBuffOptions.Count; ++i )
            {
                KOption option = m_ability.m_mileageBuffOptions[i];
                option.m_ability = m_ability;
                option.ApplyAbility();
            }

            for( int i=0; i< m_ability.m_mileageBuffOptions.Count; ++i )
            {
                KOption option = m_ability.m_mileageBuffOptions[i];
                option.ApplyAbility( this );
            }
        }
    }

    /// <summary>
    /// Applies runes, equipped items, set bonuses, package and guild buffs, and the weapon-damage
    /// percent, then snapshots the results for ApplyStatus.
    /// </summary>
    public virtual void ApplyItemAbility()
    {
        
        // Holds the rune buff indices already used. Only the first equipped rune with a given
        // index contributes its options; later runes sharing that index are ignored. Unlike the
        // other option sources, each rune option applies to the ability block and then to the unit
        // immediately.
        var exceptRuneBuffs = new List<int>();
        for (var i=0; i < ChampionInfo.m_equipRuneItems.Count; ++i)
        {
            KRuneItem item = (KRuneItem)ChampionInfo.m_equipRuneItems[i];
            KRuneItemData itemData = (KRuneItemData)KMonoSingletonGeneratable<KDataManager>.Instance.GetItemData(item.m_index);
           
            bool duplicate = false;
            for (var j = 0; j < exceptRuneBuffs.Count; ++j)
            {
                if (exceptRuneBuffs[j] == itemData.m_runeBuffIndex)
                {
                    duplicate = true;
                    break;
                }
            }

            if (!duplicate)
            {
                for (var j=0; j<item.m_options.Count; ++j)
                {
                    KOption option = item.m_options[j];
                    option.m_ability = m_ability;
                    option.ApplyAbility();
                    option.ApplyAbility(this);
                }

                exceptRuneBuffs.Add(itemData.m_runeBuffIndex);
            }
        }
        
        // Groups equipped items by set index for the set bonus pass. Items with set index 0 belong
        // to no set.
        Dictionary<int, List<KItem>> itemSetter = new Dictionary<int, List<KItem>>();

        var it = m_champInfo.CurrentEquipItems.GetEnumerator();
        while (it.MoveNext())
        {
            KeyValuePair<eITEM_SLOT, KItem> e = it.Current;
            KItem item = e.Value;
            KItemData itemData = KMonoSingletonGeneratable<KDataManager>.Instance.GetItemData((int)item.m_index);
            // Each item is re-initialised from table data before its stats are added, both to the
            // ability block by reference and to the unit.
            item.InitItem(itemData);
            item.ApplyAbility(ref m_ability);
            item.ApplyAbilityEx(this);
            
            if (itemData.m_setIndex != 0)
            {
                List<KItem> items = null;
    
                if (itemSetter.TryGetValue(itemData.m_setIndex, out items))
                {
                    items.Add(item);   
                }
                else
                {
                    items = new List<KItem>();
                    items.Add(item);
                    itemSetter.Add(itemData.m_setIndex, items);
                }
            }
        }

        // A set needs at least two equipped pieces. m_addSetCount is added only after that check,
        // so it never activates a single piece. The total is capped at 8, and options 0 to count-2
        // are taken: 3 pieces with an add count of 1 give count 4 and options 0, 1 and 2. Zero
        // entries in the set table are skipped.
        var it2 = itemSetter.GetEnumerator();
        while (it2.MoveNext())
        {
            List<KItem> items;
            
            KeyValuePair<int, List<KItem>> e = it2.Current;
            
            items = e.Value;
            int count = items.Count;
            if (count > 1)
            {
                count = count + (int)m_ability.m_addSetCount;
                if (count > 8)
                    count = 8;

                // Set data is looked up from the first grouped item; every item in the group
                // shares that set index.
                KItemSetData setData = KMonoSingletonGeneratable<KDataManager>.Instance.GetItemSetData(items[0].m_data.m_setIndex);
                
                for (int j=0; j < count - 1; ++j)
                {
                    int optionIndex = setData.m_setOptions[j];
                    if (optionIndex == 0)
                        continue;
                    
                    KOptionData optionData = KMonoSingletonGeneratable<KDataManager>.Instance.GetOptionData(optionIndex);
                    
                    KOption option = null;
                    KOptionGenerator.GenerateOption(optionData.m_type, out option);
                    if (option != null)
                    {
                        for (int k=0; k<optionData.m_min.Count; ++k)
                        {
                            var value = (float)optionData.m_min[k];
                            option.m_values.Add(value);
                        }
                        
                        m_ability.m_setOptions.Add(option);
                    }
                }
            }
        }
        
        // Set options use the same two-pass order as the book options.
        for (var i=0; i<m_ability.m_setOptions.Count; ++i)
        {
            KOption option = m_ability.m_setOptions[i];
            option.m_ability = m_ability;
            option.ApplyAbility();
        }

        for (int i=0; i<m_ability.m_setOptions.Count; ++i)
        {
            KOption option = m_ability.m_setOptions[i];
            option.ApplyAbility(this);
        }

        // Must run before the weapon damage step, since it can raise m_weaponDamage by 100 and add
        // guild bonuses to it.
        ApplyPackageBuff();

        // Turns the equipped weapon's base min and max into extra attack damage through
        // KUtil.GetPercentValue with m_weaponDamage. A value of zero skips this step.
        if( 0 != m_ability.m_weaponDamage )
        {
            KWeaponItem weapon = (KWeaponItem)m_champInfo.GetEquipWeaponItem();
            if( null != weapon )
            {
                m_ability.m_attackMinDamage = m_ability.m_attackMinDamage + KUtil.GetPercentValue( weapon.m_baseMin, m_ability.m_weaponDamage );
                m_ability.m_attackMaxDamage = m_ability.m_attackMaxDamage + KUtil.GetPercentValue( weapon.m_baseMax, m_ability.m_weaponDamage );
            }
        }

        // Snapshot of the equipment-level values. ApplyStatus starts from these, so calling
        // ApplyStatus again does not stack attribute bonuses onto defense, attack, HP or magic
        // defense.
        m_ability.m_saveMaxHP = m_ability.m_maxHP;
        m_ability.m_saveDefense = m_ability.m_defense;
        m_ability.m_saveCriticalDamage = m_ability.m_criticalDamage;
        m_ability.m_saveMagicDefense = m_ability.m_magicDefense;
    }
    /// <summary>
    /// Adds account-wide bonuses. When the climbing package value is above 1, it adds a flat 100 to
    /// weapon damage, last defense and last resist. Guild holy items 1 to 4 add to weapon damage,
    /// last defense, HP percent and last resist. Items 5 and 6 add experience and gold bonus, but
    /// only in the GAME scene. Each item's accumulated piece count picks the value from the data
    /// manager, and a missing item adds nothing.
    /// </summary>
    public void ApplyPackageBuff() 
    {
        if (1f < KMonoSingletonGeneratable<KPackageManager>.Instance.GetBuffValueByClimbingKing())
        {
            m_ability.m_weaponDamage = m_ability.m_weaponDamage + 100f;
            m_ability.m_lastDefensePer = m_ability.m_lastDefensePer + 100f;
            m_ability.m_lastResistPer = m_ability.m_lastResistPer + 100f;
        }

        KGuildHolyItem guildHolyItem = null;
        ulong accumPieceCount; 

        guildHolyItem = KMonoSingletonGeneratable<KMy>.Instance.GetGuildHolyItem( 1 );
        if( null != guildHolyItem )
        {
            // The piece count is a ulong and is cast to int for the lookup.
            accumPieceCount = guildHolyItem.m_accumPieceCount;
            m_ability.m_weaponDamage += KMonoSingletonGeneratable<KDataManager>.Instance.GetGuildHolyItemBuffValue( (int) accumPieceCount );
        }  
        
        guildHolyItem = KMonoSingletonGeneratable<KMy>.Instance.GetGuildHolyItem( 2 );
        if( null != guildHolyItem )
        {
            accumPieceCount = guildHolyItem.m_accumPieceCount;
            m_ability.m_lastDefensePer += KMonoSingletonGeneratable<KDataManager>.Instance.GetGuildHolyItemBuffValue( (int) accumPieceCount );
        }  
        
        guildHolyItem = KMonoSingletonGeneratable<KMy>.Instance.GetGuildHolyItem( 3 );
        if( null != guildHolyItem )
        {
            accumPieceCount = guildHolyItem.m_accumPieceCount;
            m_ability.m_addHpPer += KMonoSingletonGeneratable<KDataManager>.Instance.GetGuildHolyItemBuffValue( (int) accumPieceCount );
        }  
        
        guildHolyItem = KMonoSingletonGeneratable<KMy>.Instance.GetGuildHolyItem( 4 );
        if( null != guildHolyItem )
        {
            accumPieceCount = guildHolyItem.m_accumPieceCount;
            m_ability.m_lastResistPer += KMonoSingletonGeneratable<KDataManager>.Instance.GetGuildHolyItemBuffValue( (int) accumPieceCount );
        }  

        if( KMonoSingletonGeneratable<KSceneManager>.Instance.GetCurrentSceneType() == eSCENE_TYPE.GAME )
        {
            guildHolyItem = KMonoSingletonGeneratable<KMy>.Instance.GetGuildHolyItem( 5 );
            if( null != guildHolyItem )
            {
                accumPieceCount = guildHolyItem.m_accumPieceCount;
                m_ability.m_expBonus += KMonoSingletonGeneratable<KDataManager>.Instance.GetGuildHolyItemBuffValue( (int) accumPieceCount );
            }  
            
            guildHolyItem = KMonoSingletonGeneratable<KMy>.Instance.GetGuildHolyItem( 6 );
            if( null != guildHolyItem )
            {
                accumPieceCount = guildHolyItem.m_accumPieceCount;
                m_ability.m_goldBonus += KMonoSingletonGeneratable<KDataManager>.Instance.GetGuildHolyItemBuffValue( (int) accumPieceCount );
            }
        }      
    }
    /// <summary>
    /// Derives final combat values from base attributes plus item attribute bonuses. Defense and
    /// attack add strength times their DEFINE rates to the snapshot values. A positive
    /// m_changeIntToDamage adds the full intelligence total to both ends of the attack range. HP is
    /// the vit-adjusted saved max HP plus m_addHpPer percent of that total.
    /// </summary>
    public void ApplyStatus() 
    {
        float f_str = (int)m_champInfo.m_status.m_str + m_ability.m_itemSTR;
        float f_dex = (int)m_champInfo.m_status.m_dex + m_ability.m_itemDEX;
        float f_vit = (int)m_champInfo.m_status.m_vit + m_ability.m_itemVIT;
        float f_int = (int)m_champInfo.m_status.m_int + m_ability.m_itemINT;
        
        m_ability.m_defense = m_ability.m_saveDefense + f_str * DEFINE.STR_PER_DEFENSE;
        m_ability.m_realAttackMinDamage    = m_ability.m_attackMinDamage                  + f_str * DEFINE.STR_PER_ATTACK;
        m_ability.m_realAttackMaxDamage    = m_ability.m_attackMaxDamage                  + f_str * DEFINE.STR_PER_ATTACK;

        if( 0 < m_ability.m_changeIntToDamage )
        {
            m_ability.m_realAttackMinDamage = m_ability.m_realAttackMinDamage + f_int;
            m_ability.m_realAttackMaxDamage = m_ability.m_realAttackMaxDamage + f_int;
        }

        var baseHp = m_ability.m_saveMaxHP + f_vit * DEFINE.VIT_PER_HP;
        m_ability.HP = baseHp + KUtil.GetPercentValue(baseHp, m_ability.m_addHpPer);
        m_ability.m_magicDefense = m_ability.m_saveMagicDefense + f_int * DEFINE.INT_PER_RESIST;
        
        m_ability.Dizzy                                      = DEFINE.BASE_MP + KUtil.GetPercentValue( DEFINE.BASE_MP, m_ability.m_addMpPer);
        // Attack speed is base times (1 + percent/100), capped at 2. Base 1 with 30 percent gives
        // 1.3; with 150 percent it gives 2.5, which is cut to 2.
        m_ability.m_attackSpeed                             = (m_ability.m_baseAttackSpeed + (m_ability.m_baseAttackSpeed * m_ability.m_addAttackPercent * 0.01f));
        
        if (2f <= m_ability.m_attackSpeed)
        {
            m_ability.m_attackSpeed = 2f;
        }

        // These overwrite the package multipliers rather than add to them.
        m_ability.m_packageMultipleExp    = KMonoSingletonGeneratable<KPackageManager>.Instance.GetExpBuffValueByGrow();
        m_ability.m_packageMultipleGold   = KMonoSingletonGeneratable<KPackageManager>.Instance.GetGoldBuffValueByAdventureKing();
        m_ability.m_packageMultipleExpGold = KMonoSingletonGeneratable<KPackageManager>.Instance.GetBuffValueByClimbingKing();

        // The skin bonus is added on top of m_expBonus, so this relies on ClearAbility having
        // reset it earlier in the same rebuild. Each owned skin adds SKIN_ADD_EXP.
        if( 0 < KMonoSingletonGeneratable<KMy>.Instance.User.GetHaveSkinCount() )
        {
            m_ability.m_expBonus += DEFINE.SKIN_ADD_EXP * KMonoSingletonGeneratable<KMy>.Instance.User.GetHaveSkinCount();
        }
    }
    
    /// <summary>
    /// Refills HP and MP to max and refreshes the head bars. The game window is refreshed only when
    /// it exists.
    /// </summary>
    public override void Reset()
    {
        m_ability.m_HP = m_ability.m_maxHP;
        m_ability.m_MP = m_ability.m_maxMP;
        
        Avatar.SetHpbarValue(m_ability.HpRate);
        Avatar.SetMpbarValue(m_ability.MpRate);

        if( null != KMonoSingletonGeneratable<KGUI>.Instance.GameWindow )
        {
            KMonoSingletonGeneratable<KGUI>.Instance.GameWindow.UpdateHP();
            KMonoSingletonGeneratable<KGUI>.Instance.GameWindow.UpdateMP();
        }
    }
    
    /// <summary>
    /// While set, this transform's position is copied onto the unit every tick; null stops
    /// following.
    /// </summary>
    protected Transform m_tmFollow = null;
    public void SetFollow( Transform tm )
    {
        m_tmFollow = tm;
    }
    private void UpdateFollow()
    {
        if( null == m_tmFollow ) return;
        TM.position = m_tmFollow.position;
    }
    
    /// <summary>
    /// Counts attacks so ProcessAttack can alternate attack_0 and attack_1.
    /// </summary>
    private int          m_attackIndex                                   = 0;                
    /// <summary>
    /// The action loop count last seen in SKILL; each change costs another whirlwind MP charge.
    /// </summary>
    private int          m_loopCount                                     = 0;
    /// <summary>
    /// The whirlwind effect is created on the first non-gun SKILL_ENTER and reused afterwards;
    /// SKILL_EXIT only stops its particles.
    /// </summary>
    private GameObject   m_goWhirlwind                                   = null;
    /// <summary>
    /// Handle of the running CoAutoSkill. While it is non-null, SKILL_UPDATE does not start another
    /// one and CancelSkill does nothing.
    /// </summary>
    private Coroutine    m_coroutine                                     = null;
    /// <summary>
    /// Seconds until TRACE_UPDATE looks for a nearer enemy.
    /// </summary>
    private float        m_targetChangeTime                              = 1f;   
    /// <summary>
    /// Runs the base tick first, then follow, pickup search, potion cooldowns and the fury display,
    /// once each per tick.
    /// </summary>
    public override void Tick()
    {
        base.Tick();

        UpdateFollow();
        UpdatePickup();
        UpdateCoolTime();
        UpdateFuryPoint();
    }
    
    /// <summary>
    /// Commits the state requested by SetNextState. A pending DIE with resurrection charges left
    /// uses up one charge and becomes RESURRECTION instead. m_currentState is updated before the
    /// old EXIT delegate runs, so EXIT handlers see the new state. The delegates are then rebound
    /// to the new state's handlers, with Ktl.DoNothing as the fallback, and the new ENTER runs.
    /// </summary>
    public override void ChangeUpdate()
    {
        if (m_nextState == m_currentState)
        {
            return;
        }
        
        if (m_nextState == eUNIT_STATE.DIE && 0 < m_ability.m_resurrectionCount )
        {
            m_ability.m_resurrectionCount--;
            m_nextState = (eUNIT_STATE.RESURRECTION);
        }

        m_currentState = m_nextState;
        // Still bound to the previous state here; calling it after rebinding would run the new
        // state's EXIT instead.
        DoFsmExit();
        
        DoFsmEnter      = Ktl.ConfigureDelegate<System.Action, KUnit, eUNIT_STATE>( "ENTER", this, Ktl.DoNothing, m_currentState );
        DoFsmUpdate     = Ktl.ConfigureDelegate<System.Action, KUnit, eUNIT_STATE>( "UPDATE", this, Ktl.DoNothing, m_currentState );
        DoFsmExit       = Ktl.ConfigureDelegate<System.Action, KUnit, eUNIT_STATE>( "EXIT", this, Ktl.DoNothing, m_currentState );

        DoFsmEnter();
    }
    
    /// <summary>
    /// Control is refused in the listed disabled states, while a death is pending, and while the
    /// tick scale is zero or negative.
    /// </summary>
    public bool IsPossibleControl()
    {
        if( m_currentState == eUNIT_STATE.FEAR || 
            m_currentState == eUNIT_STATE.KNOCKBACK || 
            m_currentState == eUNIT_STATE.STUN || 
            m_currentState == eUNIT_STATE.GROGGY || 
            m_currentState == eUNIT_STATE.FREEZE || 
            m_currentState == eUNIT_STATE.DIE || 
            m_currentState == eUNIT_STATE.RESURRECTION || 
            m_nextState == eUNIT_STATE.DIE )
        {
            return false;            
        }
        
        if( m_tickScale <= 0f )
        {
            return false;
        }

        return true;
    }
    
    /// <summary>
    /// Refills MP only, then refreshes MP in the game window and on the head bar.
    /// </summary>
    public void Restore() 
    {
        m_ability.m_MP = m_ability.m_maxMP;
        KMonoSingletonGeneratable<KGUI>.Instance.GameWindow.UpdateMP();
        m_avatar.SetMpbarValue( m_ability.MpRate );
    }
    
    /// <summary>
    /// Every 5 seconds of accumulated time adds one regeneration amount, clamped to max. The timer
    /// only advances while the stat is below max, and for HP only while alive. It keeps the
    /// remainder, so 5.02 seconds heals once and carries 0.02, and it pays out at most once per
    /// call. Nothing regenerates in DIE, STUN or RETURN, and MP does not regenerate during the
    /// SKILL state.
    /// </summary>
    protected override void UpdateRegeneration()
    {
        if ( m_currentState == eUNIT_STATE.DIE || m_currentState == eUNIT_STATE.STUN || m_currentState == eUNIT_STATE.RETURN)
        {
            return;
        }
        
        if( null == m_ability )
        {
            return;
        }

        if ( 0.0f < m_ability.m_regenerationHP && 0.0f < m_ability.m_HP && m_ability.m_HP < m_ability.m_maxHP )
        {
            m_regenerationHpTime += KTime.deltaTime;

            if ( 5f <= m_regenerationHpTime )
            {
                m_regenerationHpTime -= 5f;
                m_ability.m_HP += m_ability.m_regenerationHP;
                if (m_ability.m_HP >= m_ability.m_maxHP)
                {
                    m_ability.m_HP = m_ability.m_maxHP;
                }

                m_avatar.SetHpbarValue( m_ability.HpRate );

                KMonoSingletonGeneratable<KGUI>.Instance.GameWindow.UpdateHP();
            }
        }
        
        if ( 0.0f < m_ability.m_regenerationMP && false == IsWhirlwind() && m_ability.m_MP < m_ability.m_maxMP )
        {
            m_regenerationMpTime += KTime.deltaTime;

            if ( 5f <= m_regenerationMpTime )
            {
                m_regenerationMpTime -= 5f;
                m_ability.m_MP += m_ability.m_regenerationMP;
                if (m_ability.m_MP >= m_ability.m_maxMP)
                {
                    m_ability.m_MP = m_ability.m_maxMP;
                }

                m_avatar.SetMpbarValue( m_ability.MpRate );

                KMonoSingletonGeneratable<KGUI>.Instance.GameWindow.UpdateMP();
            }
        }
    }
    
    /// <summary>
    /// The check is on the SKILL state alone, so this is also true during the gun skill.
    /// </summary>
    public bool IsWhirlwind()
    {
        if( m_currentState == eUNIT_STATE.SKILL )
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Also refreshes the HP display in the game window after healing.
    /// </summary>
    public override void SetRecoveryHP( float heal, bool useVFX = true )
    {
        base.SetRecoveryHP( heal, useVFX );
        KMonoSingletonGeneratable<KGUI>.Instance.GameWindow.UpdateHP();
    }

    private void AddDamage( int attackerID, float damage ) {}
    /// <summary>
    /// Every path returns 0; the amount taken is only recorded through AddDamageInfo. Reflected
    /// damage skips dodge and barrier. For other damage, a roll from 0 to 100 at or below
    /// m_dodgeChance dodges the hit. Failing that, a remaining barrier charge absorbs it, and the
    /// barrier effect is removed when the last charge goes.
    /// </summary>
    public override float SetDamage( eELEMENT element, float damage, int attackerID, int level, bool critical, eATTAK_TYPE type = eATTAK_TYPE.MELEE )
    {
        if ( false == IsPossibleHit() )
        {
            return 0;
        }

        if( element != eELEMENT.REFLECT )
        {
            var random = Random.Range( 0f, 100f );
            if( random <= m_ability.m_dodgeChance )
            {
                KMonoSingletonGeneratable<KDamageFontManager>.Instance.AddBuffFont( TM.position, eBUFF_FONT.DODGE );
                return 0;
            }
            
            if( 0 < m_ability.m_barrierCount )
            {
                KMonoSingletonGeneratable<KSoundManager>.Instance.PlaySoundFx("kfx_barrier_0001");
                
                m_ability.m_barrierCount--;

                if( 0 == m_ability.m_barrierCount  )
                {
                    RemoveBuffVFx( eBUFF_TYPE.Barrier );
                }
                return 0;
            }
        }

        // In the CHALLENGE and LEVELDUNGEON scenes, damage goes through the PvP path instead of
        // element and level revision, with the same death and RETURN handling afterwards.
        if (KMonoSingletonGeneratable<KSceneManager>.Instance.GetCurrentSceneType() == eSCENE_TYPE.CHALLENGE || KMonoSingletonGeneratable<KSceneManager>.Instance.GetCurrentSceneType() == eSCENE_TYPE.LEVELDUNGEON)
        {
            SetDamagePvP(element, damage, attackerID, level, critical, type);
            KMonoSingletonGeneratable<KGUI>.Instance.GameWindow.UpdateHP();
            if( m_ability.m_HP <= 0 )
            {
                SetNextState( eUNIT_STATE.DIE );
                if( null != DoDie )
                {
                    DoDie();
                }
            }
            else 
            {
                if( m_currentState == eUNIT_STATE.RETURN )
                {
                    SetNextState( eUNIT_STATE.STAND );
                }
            }
            return 0;
        }

        // Element and level adjustments are applied before the base unit applies the damage.
        damage = CalculationElement(element, damage, attackerID, level, critical);
        damage = CalculationLevelRevision(element, damage, attackerID, level, critical);
        KUnit attacker = KMonoSingletonGeneratable<KActorManager>.Instance.GetUnit(attackerID);

        float applyDamage = base.SetDamage( element, damage, attackerID, level, critical, type );
        ChampionInfo.AddDamageInfo( element, attackerID, applyDamage);
        
        KMonoSingletonGeneratable<KGUI>.Instance.GameWindow.UpdateHP();
      
        // Death requests DIE before calling DoDie, and ChangeUpdate may still turn it into
        // RESURRECTION. Surviving a hit while returning cancels the portal cast by switching to
        // STAND; RETURN_EXIT then stops the portal coroutines.
        if( m_ability.m_HP <= 0 )
        {
            SetNextState( eUNIT_STATE.DIE );
            if( null != DoDie )
            {
                DoDie();
            }
        }
        else 
        {
            if( m_currentState == eUNIT_STATE.RETURN )
            {
                SetNextState( eUNIT_STATE.STAND );
            }
        }
        return 0;
    }
    /// <summary>
    /// Pushes fury points to the game window only when a special skill is set.
    /// </summary>
    private void UpdateFuryPoint()
    {
        if (0 == m_ability.m_skillIndex)
            return;

        if ( null != KMonoSingletonGeneratable<KGUI>.Instance.GameWindow )
            KMonoSingletonGeneratable<KGUI>.Instance.GameWindow.SetFuryPoint(m_ability.m_furyPoint);        
    }
    
    /// <summary>
    /// Counts potion cooldowns down by frame time. The HP timer is clamped to 0 only for display,
    /// while the MP timer itself is clamped. Either one stops updating once it is no longer
    /// positive. HP progress is divided by m_maxCoolTimePotion, and MP progress by the fixed DEFINE
    /// cooldown.
    /// </summary>
    private void UpdateCoolTime() 
    {
        if( 0 < m_ability.m_coolTimeHpPotion )
        {
            m_ability.m_coolTimeHpPotion -= KTime.deltaTime;
            var time = m_ability.m_coolTimeHpPotion;
            if( time <= 0 ) 
            {
                time = 0;
            }
            if( KMonoSingletonGeneratable<KGUI>.Instance.GameWindow )
            {
                KMonoSingletonGeneratable<KGUI>.Instance.GameWindow.SetCoolTimeHpPotion( time / (float)m_ability.m_maxCoolTimePotion, time );
            }
        }

        if( 0 < m_ability.m_coolTimeMpPotion )
        {
            m_ability.m_coolTimeMpPotion -= KTime.deltaTime;
            if( m_ability.m_coolTimeMpPotion <= 0 ) 
            {
                m_ability.m_coolTimeMpPotion = 0;
            }
            if( KMonoSingletonGeneratable<KGUI>.Instance.GameWindow )
            {
                KMonoSingletonGeneratable<KGUI>.Instance.GameWindow.SetCoolTimeMpPotion( m_ability.m_coolTimeMpPotion/ DEFINE.MP_POTION_COOLTIME, m_ability.m_coolTimeMpPotion );
            }
        }
    }
    
    /// <summary>
    /// A dead champion picks up nothing. Money is always searched. The item search is skipped when
    /// a cat is equipped or item pickup is not possible, and it is limited to the remaining bag
    /// slots. These checks read the KMy champion info, not m_champInfo.
    /// </summary>
    public override void UpdatePickup()
    {
        if ( true == IsDie() )
        {
            return;
        }

        KMonoSingletonGeneratable<KActorManager>.Instance.FindPossiblePickupMoney( this );

        if( true == KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.IsEquipCat() )
        {
            return;
        } 

        if (KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.IsPossiblePickupItem())
        {
            int remainCount = KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.GetBagSlotRemainCount();
            KMonoSingletonGeneratable<KActorManager>.Instance.FindPossiblePickupItem(this, m_ability.m_pickupDistance, remainCount);
        }
    }
    /// <summary>
    /// Records the next state for ChangeUpdate. A request equal to the current state is ignored.
    /// Outside the lobby, a dead or dying champion accepts only RESURRECTION. Each accepted request
    /// removes all registered VFX, including the portal aura added in RETURN_ENTER.
    /// </summary>
    public override void SetNextState( eUNIT_STATE state )
    {
        if( m_currentState == state )
        {
            return;
        }

        if(  KMonoSingletonGeneratable<KSceneManager>.Instance.GetCurrentSceneType() != eSCENE_TYPE.LOBBY )
        {
            if( m_currentState == eUNIT_STATE.DIE || m_nextState == eUNIT_STATE.DIE )
            {
                if( state != eUNIT_STATE.RESURRECTION )
                {
                    return;
                }            
            }
        }
        
        m_nextState = state;
        
        RemoveAllVFx();
    }
    /// <summary>
    /// Swaps the avatar model for a costume. Index 0 only clears the skin action index and skill
    /// effect name and leaves the model as it is. For any other index, the old avatar and hp object
    /// are destroyed before the costume data is looked up. The skin model is then cloned and given
    /// a new avatar with HP and Dizzy bars, and the weapon and wings are reattached.
    /// </summary>
    public void UpdateCostume( int costumeIdx )
    {
        if( 0 == costumeIdx )
        {
            m_skinActionIndex = 0;
            m_skillVFxFilename = string.Empty;
            return;
        }  

        KAvatar avatar = gameObject.GetComponentInChildren<KAvatar>();
        NGUITools.Destroy(  avatar.gameObject );

        GameObject goHP = KUtil.FindGameObjectByName( this.gameObject, "hp", true);
        if( null != goHP )
        {
            NGUITools.Destroy( goHP );
        }
        
        KCostumeItemData costumeData = KMonoSingletonGeneratable<KDataManager>.Instance.GetCostumeData( costumeIdx );
        if( null == costumeData )
        {
            return;
        }

        GameObject goModel = KMonoSingletonGeneratable<KResourceManager>.Instance.GetClone( string.Format("model/skin/{0}", costumeData.m_fileName) );
        KUtil.AttachNodeIdentity( gameObject, goModel );
        
        KAvatar newAvatar = goModel.AddComponent<KAvatar>();
        
        newAvatar.Init( this );
        // The HP bar height comes from the costume data; the Dizzy bar takes no height argument.
        newAvatar.CreateHPbar( KUtil.ConvertColor( 255, 197, 26 ), costumeData.m_headupHeight );
        newAvatar.CreateDizzyBar( KUtil.ConvertColor( 26, 141, 255 ) );
        
        SetModel(newAvatar);
        
        // With no weapon equipped, the model's own weapon is shown.
        KItem weaponItem = m_champInfo.GetEquipWeaponItem();
        if( null != weaponItem )
        {
            KWeaponItemData weaponItemData = (KWeaponItemData)KMonoSingletonGeneratable<KDataManager>.Instance.GetItemData( weaponItem.m_index );
            Avatar.ChangeWeapon( weaponItemData.m_index );
        }
        else
        {
            Avatar.SetActiveOriginalWeapon( true );
        }

        // The wing item is read from the KMy champion info. body_dummy is emptied first, so only
        // the new wing model is attached there.
        KItem wingItem = KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.GetEquipWingItem();
        if( null != wingItem )
        {
            GameObject goBody_Dummy = KUtil.FindGameObjectByName( gameObject, "body_dummy", true);
            if( null != goBody_Dummy )
            {
                KItemData wingItemData = KMonoSingletonGeneratable<KDataManager>.Instance.GetItemData( wingItem.m_index );
                NGUITools.DestroyChildren( goBody_Dummy.transform );

                string path = string.Format( "model/item/{0}", wingItemData.m_fileName );
                GameObject goWingEquip = KMonoSingletonGeneratable<KResourceManager>.Instance.GetClone( path );
                KUtil.AttachNodeIdentity( goBody_Dummy, goWingEquip );
            }
        }

        // Runs after the wing item so the lawWing model survives the DestroyChildren above. Any
        // older lawWing is detached and destroyed, and the new one is named so the next call can
        // find it.
        if( 0 < m_champInfo.m_lawMakerIndex )
        {
            GameObject goBody_Dummy = KUtil.FindGameObjectByName( this.gameObject, "body_dummy", true );
            if( null != goBody_Dummy )
            {    
                GameObject goOldWing = KUtil.FindGameObjectByName( goBody_Dummy, "lawWing", true );
                if( null != goOldWing )
                {
                    goOldWing.transform.parent = null;
                    NGUITools.Destroy( goOldWing );
                }
                    
                GameObject goWingEquip = KMonoSingletonGeneratable<KResourceManager>.Instance.GetClone( "model/wing/wing_001" );
                goWingEquip.name = "lawWing";
                KUtil.AttachNodeIdentity( goBody_Dummy, goWingEquip );
            }           
        }
        
        // Later InitAbility calls either add this skin action index to the weapon's action index
        // or use it in place of the passed index.
        m_actionIndex = m_skinActionIndex = costumeData.m_actionIdx;  
        m_skillVFxFilename                = costumeData.m_skillVFxFilename;
    }

    /// <summary>
    /// Clears the skin fields after the base release, so the next InitAbility uses weapon or
    /// default actions.
    /// </summary>
    public override void ReleaseCostume()
    {
        base.ReleaseCostume();
        m_skinActionIndex = 0;  
        m_skillVFxFilename = string.Empty;
    }

    /// <summary>
    /// Idle: plays stand, drops the avatar back to local origin (READY raises it) and shows the
    /// shadow.
    /// </summary>
    protected override void WAIT_ENTER()
    {
        m_actionCtrl.Load( m_actionIndex, "stand", 1f );
        
        Avatar.gameObject.transform.localPosition = new Vector3(0f, 0f, 0f);
        m_shadow.gameObject.SetActive(true);         
    }
    /// <summary>
    /// Searches for the nearest enemy every frame and starts chasing once the target is valid.
    /// </summary>
    protected override void WAIT_UPDATE()
    {
        m_targetActor = KMonoSingletonGeneratable<KActorManager>.Instance.FindNearEnemey(this);
        if( true == IsValidTarget() ) SetNextState( eUNIT_STATE.TRACE );
    }
    protected override void WAIT_EXIT()
    {
    }
    /// <summary>
    /// Jump-down entry. Hides weapon and shadow, sets a landing height 4 units below, stops the
    /// champion from following anything and starts CoGo.
    /// </summary>
    protected void GO_ENTER()
    {
        Avatar.SetAnimation("jump", true, 1f, 0.08f, false);
        Avatar.SetVisibleWeapon(false);
        Shadow.gameObject.SetActive(false);
        m_groundH = TM.position.y - 4.0f;
        KMonoSingletonGeneratable<KActorManager>.Instance.Chamion.SetFollow( null );
        StartCoroutine(CoGo());
    }
    /// <summary>
    /// Moves vertically by v = 0.12 - 0.2·t units per frame, plus 2 units per second forward, until
    /// at or below the landing height. At t = 0 it rises 0.12 per frame, peaks at t = 0.6 s, then
    /// falls. Landing is clamped to m_groundH, which ends the loop.
    /// </summary>
    private IEnumerator CoGo()
    {
        float accumTime = 0f;
        while(TM.position.y > m_groundH)
        {
            accumTime += KTime.deltaTime;
            Vector3 pos = TM.position;
            float g = 0.2f;
            float v0 = 0.12f;
            float v = v0 - g*accumTime;
            pos.y += v;
            if (pos.y <= m_groundH)
            {
                pos.y = m_groundH;
                accumTime = 0f;
            }
        
            Vector3 dir = TM.forward * 2 * KTime.deltaTime;
            TM.position = pos + dir;
            
            yield return null;
        }

    }
    /// <summary>
    /// Portal spawn. Hides the bars and tweens the avatar to the unit's position over 0.1 s. On
    /// completion, iTween calls RecoveryHpMp on this object, which starts CoGen. Also plays the
    /// portal effect and sound and shows the avatar.
    /// </summary>
    protected override void GEN_ENTER()
    {
        Avatar.SetVisibleHpBar( false );
        Avatar.SetVisibelMpBar( false );

        var intervalTime = 0.1f;
        
        iTween.MoveTo(Avatar.gameObject, iTween.Hash("position", TM.position, "time", intervalTime, "easetype", iTween.EaseType.easeInOutQuart
                                                     , "oncomplete", "RecoveryHpMp", "oncompletetarget", gameObject));
        
        KMonoSingletonGeneratable<KVisualFxManager>.Instance.CreateVisualFx( gameObject, "vfx/kvfx_portal_appear", "",  TM.position, 1f, 1f, 0f );
        
        KMonoSingletonGeneratable<KSoundManager>.Instance.PlaySoundFx( "kfx_portal" );
        
        SetVisibleAvatar( true );

        m_actionCtrl.Load( m_actionIndex, "stand", 1f );
    }
    protected override void GEN_UPDATE()
    {
    }
    /// <summary>
    /// The bars come back showing the current HP and MP rates.
    /// </summary>
    protected override void GEN_EXIT()
    {
        Avatar.SetVisibleHpBar( true );
        Avatar.SetVisibelMpBar( true );

        Avatar.SetHpbarValue( Ablility.HpRate );
        Avatar.SetMpbarValue( Ablility.MpRate );
    }
    
    /// <summary>
    /// Tween completion callback, called by name from GEN_ENTER, so renaming it breaks the spawn
    /// sequence.
    /// </summary>
    public void RecoveryHpMp()
    {
        StartCoroutine("CoGen");
    }
    
    /// <summary>
    /// After 1 s, chooses the next state. In the GAME scene with auto portal on, a champion that
    /// cannot pick up items while on floor 0 starts RETURN; every other case goes to STAND. Two
    /// frames later it heals 10 percent of max HP rounded up (a max of 1234 gives 124), or full HP
    /// when m_floorRecovery is above the ClearAbility default of 10. MP follows the same rule two
    /// frames after that, and nothing is healed if already full.
    /// </summary>
    private IEnumerator CoGen()
    {
        yield return new WaitForSeconds( 1f );
        if( KMonoSingletonGeneratable<KSceneManager>.Instance.GetCurrentSceneType() == eSCENE_TYPE.GAME )
        {
            if( KMonoSingletonGeneratable<KSettingManager>.Instance.AutoPortal )
            { 
                if( false == KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.IsPossiblePickupItem() && 0 == (int)KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_currentFloor )
                {
                    KMonoSingletonGeneratable<KActorManager>.Instance.Chamion.SetNextState( eUNIT_STATE.RETURN );
                }
                else
                {
                    SetNextState( eUNIT_STATE.STAND );
                }
            }
            else
            {
                SetNextState( eUNIT_STATE.STAND );
            }
        }
        else
        {
            SetNextState( eUNIT_STATE.STAND );
        }

        // The two-frame gaps put the state change, the HP heal and the MP heal on separate frames.
        yield return null;
        yield return null;

        if( m_ability.m_maxHP > m_ability.m_HP )
        {
            float value = KUtil.GetPercentValue( m_ability.m_maxHP, 10f );
            if( 10f < (float)m_ability.m_floorRecovery )
            {
                value = m_ability.m_maxHP;
            }
            SetRecoveryHP( Mathf.CeilToInt( value ) );
            KMonoSingletonGeneratable<KSoundManager>.Instance.PlaySoundFx( "kfx_potion_0001" );
        }       
        
        yield return null;
        yield return null;

        if( m_ability.m_maxMP > m_ability.m_MP )
        {
            float value = KUtil.GetPercentValue( m_ability.m_maxMP, 10f );
            if( 10f < (float)m_ability.m_floorRecovery )
            {
                value = m_ability.m_maxMP;
            }

            SetRecoveryMP( Mathf.CeilToInt( value ) );
            KMonoSingletonGeneratable<KSoundManager>.Instance.PlaySoundFx( "kfx_potion_0001" );
        }
    }

    /// <summary>
    /// Pre-spawn pose: stand animation with the avatar raised 50 units and no shadow. Init enters
    /// this state.
    /// </summary>
    protected override void READY_ENTER()
    {
        m_actionCtrl.Load( m_actionIndex, "stand", 1f );
        
        Avatar.gameObject.transform.localPosition = new Vector3(0f, 50f, 0f);
        Shadow.gameObject.SetActive(false);    
    }
    protected override void READY_UPDATE()
    {
    }
    /// <summary>
    /// Waits 1 s, then asks for STAND.
    /// </summary>
    private IEnumerator CoReady()
    {
        yield return new WaitForSeconds( 1f );
        SetNextState( eUNIT_STATE.STAND );
    }
    
    /// <summary>
    /// Also reactivates the buff agent and resets the avatar's local position.
    /// </summary>
    protected override void STAND_ENTER()
    {
        m_actionCtrl.Load( m_actionIndex, "stand", 1f );
        Avatar.gameObject.transform.localPosition = new Vector3(0f, 0f, 0f);
        m_shadow.gameObject.SetActive(true);   
        
        AgentBuff.Active = true;
        
        Avatar.ResetLocalPostion();
    }
    /// <summary>
    /// Auto-action decision tree. With a valid target in attack range, auto-skill picks ATTACK for
    /// guns, SKILL with at least 1 MP, and ATTACK otherwise. Manual play attacks only when
    /// IsPossibleAttack allows it and otherwise keeps standing. A valid target out of range is
    /// chased. Without a target, the nearest enemy is chased if one is found; otherwise the unit
    /// patrols to a non-zero end position or waits.
    /// </summary>
    protected override void STAND_UPDATE()
    {
        if (false == m_autoAction)
        {
            return;
        }
        
        if( true == IsValidTarget() )
        {
            if( IsInsideAttackRange() )
            {
                if( m_autoSkill )
                {
                    if(  IsUsedGun() )
                    {
                        SetNextState( eUNIT_STATE.ATTACK );
                        return;
                    }
         
                    if( m_ability.m_MP >= 1 )
                    {
                        SetNextState( eUNIT_STATE.SKILL );
                    }
                    else
                    {
                        SetNextState( eUNIT_STATE.ATTACK );
                    }
                    
                    return;
                }
                else 
                {
                    if( IsInsideAttackRange() )
                    {
                        if( IsPossibleAttack() )
                        {
                            SetNextState( eUNIT_STATE.ATTACK );
                        }
                        return;
                    }
                } 
            }
            else
            {
                SetNextState( eUNIT_STATE.TRACE );
                return;
            }
        }
        m_targetActor = KMonoSingletonGeneratable<KActorManager>.Instance.FindNearEnemey( this );
        if( true == IsValidTarget() ) SetNextState( eUNIT_STATE.TRACE );
        else if( false == KUtil.IsZero( m_endPos ) ) SetNextState( eUNIT_STATE.PATROL );
        else SetNextState( eUNIT_STATE.WAIT );
    }
    /// <summary>
    /// Starts running toward the current target and resets the retarget timer to 1 s.
    /// </summary>
    protected override void TRACE_ENTER()
    {
        m_actionCtrl.Load( m_actionIndex, "run", Ablility.RunActionSpeed );
        m_pathFinder.SetSpeed( Ablility.RunSpeed );

        if( null != m_targetActor )
        {
            m_pathFinder.SetMoveTarget( m_targetActor.transform );
        }
        
        m_targetChangeTime = 1.0f;
    }
    /// <summary>
    /// Each frame: give up to STAND on losing the target, step the path, then choose an action. In
    /// skill range, auto-skill picks ATTACK for guns, SKILL with at least 1 MP, and ATTACK
    /// otherwise. Manual play, or being outside skill range, attacks only once inside attack range.
    /// The auto-skill branch does not return, so the rest of the method still runs this frame.
    /// </summary>
    protected override void TRACE_UPDATE()
    {
        m_actionCtrl.SetSequcenceSpeed(Ablility.RunActionSpeed);

        if( false == IsValidTarget() )
        {
            SetNextState( eUNIT_STATE.STAND );
            return;
        }
        
        m_pathFinder.Tick();
        
        if( IsInsideSkillRange() )
        {
            if( m_autoSkill )
            {
                if( IsUsedGun() )
                {
                    SetNextState( eUNIT_STATE.ATTACK );
                }
                else if( m_ability.m_MP >= 1 )
                {
                    SetNextState( eUNIT_STATE.SKILL );
                }
                else
                {
                    SetNextState( eUNIT_STATE.ATTACK );
                }
            }
            else 
            {
                if( IsInsideAttackRange() )
                {
                    SetNextState( eUNIT_STATE.ATTACK );
                    return;
                }
            }        
        }
        else 
        {
            if( IsInsideAttackRange() )
            {
                SetNextState( eUNIT_STATE.ATTACK );
                return;
            }
        }        

        // Every second the nearest enemy is picked again. If none is found, the timer is not
        // reset.
        m_targetChangeTime -= KTime.deltaTime;
        if( m_targetChangeTime <= 0f )
        {
            m_targetActor = KMonoSingletonGeneratable<KActorManager>.Instance.FindNearEnemey(this);
            if( null != m_targetActor )
            {
                m_pathFinder.SetMoveTarget( m_targetActor.transform );
                m_targetChangeTime = 1.0f;
            }
        }

        // Speeds are reapplied every frame, so buffs that change run speed take effect mid-chase.
        m_actionCtrl.SetSequcenceSpeed( Ablility.RunActionSpeed );
        m_pathFinder.SetSpeed( Ablility.RunSpeed );
    }

    /// <summary>
    /// Advances the map and heads for the new zone's end gate through PATROL. With no agent zone,
    /// the unit stays in this state.
    /// </summary>
    protected override void PARKOUR_ENTER()
    {
        m_actionCtrl.Load( m_actionIndex, "stand", 1f );
        
        KMonoSingletonGeneratable<KMapManager>.Instance.Next();
        
        KAgentZone agentZone = KMonoSingletonGeneratable<KMapManager>.Instance.GetCurrentAgentZone();
        if( null != agentZone )
        {
            GameObject goEndGate = agentZone.GetEndGate();
            SetEndPosition( goEndGate.transform.position );
            SetNextState( eUNIT_STATE.PATROL );
        }                
    }
    protected override void PARKOUR_UPDATE()
    {
    }
    protected override void PARKOUR_EXIT()
    {
        
    }

    /// <summary>
    /// Hides the bars, stops moving and plays the success animation. The state never leaves on its
    /// own.
    /// </summary>
    protected override void SUCCESS_ENTER()
    {
        Avatar.SetVisibleHpBar( false );
        Avatar.SetVisibelMpBar( false );
        
        m_pathFinder.Stop();
        m_actionCtrl.Load( m_actionIndex, "success", 1f );
    }
    protected override void SUCCESS_UPDATE()
    {
    }
    protected override void SUCCESS_EXIT()
    {    
    }

    /// <summary>
    /// Runs to m_endPos, which SetEndPosition sets.
    /// </summary>
    protected override void PATROL_ENTER()
    {
        m_actionCtrl.Load( m_actionIndex, "run", Ablility.RunActionSpeed );
        m_pathFinder.SetSpeed( Ablility.RunSpeed );
        m_pathFinder.SetMove( m_endPos );
    }
    /// <summary>
    /// Getting within 0.5 units of the end leads to SUCCESS; otherwise any valid nearby enemy
    /// interrupts the patrol.
    /// </summary>
    protected override void PATROL_UPDATE()
    {
        m_pathFinder.Tick();
        if( true == m_pathFinder.IsReachedByDistance( 0.5f ) )
        {
            SetNextState( eUNIT_STATE.SUCCESS );
        }
        else 
        {
            m_targetActor = KMonoSingletonGeneratable<KActorManager>.Instance.FindNearEnemey(this);
            if( true == IsValidTarget() )
            {
                SetNextState( eUNIT_STATE.TRACE );
            }
        }
        
        m_actionCtrl.SetSequcenceSpeed(Ablility.RunActionSpeed);
        m_pathFinder.SetSpeed( Ablility.RunSpeed );
    }

    /// <summary>
    /// Distance check against the path finder's current destination.
    /// </summary>
    public bool IsInsidePortal( float dist )
    {
        return m_pathFinder.IsReachedByDistance( dist );
    }
   
    public void SetActiveSlowDistance( bool active )
    {
        m_pathFinder.SetActiveSlowDownDistance( active );
    }
    
    /// <summary>
    /// With no valid target, no attack starts here; ATTACK_UPDATE then finds the action inactive
    /// and searches again.
    /// </summary>
    protected override void ATTACK_ENTER()
    {
        if( false == IsValidTarget() )
        {
            return;
        }
        ProcessAttack();
    }
    /// <summary>
    /// When the current action finishes, a lost target is replaced by the nearest enemy, which is
    /// attacked only if within range; otherwise the unit goes to STAND. A still-valid target is
    /// attacked again without a range check. While an action is playing, one that is not an attack
    /// sequence sends the unit to STAND.
    /// </summary>
    protected override void ATTACK_UPDATE()
    {
        if( false == m_actionCtrl.IsActive() )
        {
            if( false == IsValidTarget() )
            {
                m_targetActor = KMonoSingletonGeneratable<KActorManager>.Instance.FindNearEnemey( this );
                if( IsValidTarget() && IsInsideAttackRange() )
                {
                    ProcessAttack();
                }
                else
                {
                    SetNextState( eUNIT_STATE.STAND );
                }
            }
            else
            {
                ProcessAttack();
            }
        }
        else if( false == m_actionCtrl.IsContainSeq( "attack" ) )
        {
            SetNextState( eUNIT_STATE.STAND );
        }
    }

    /// <summary>
    /// Starts one attack, alternating attack_0 and attack_1. Gun users with at least 1 MP fire an
    /// alternating attack at half SkillActionSpeed and pay the whirlwind MP cost; without MP they
    /// use the plain attack. Non-gun auto-skill with MP switches to SKILL instead. The delay is the
    /// inverse of attack action speed, so 1.25 gives 0.8 s. Both callers check IsValidTarget before
    /// calling, since the final rotation reads the target.
    /// </summary>
    private void ProcessAttack()
    {
        int curAttackIndex = m_attackIndex % 2;       
        eITEM_SUBTYPE subType = GetEquipedWeaponType();
        
        if (subType == eITEM_SUBTYPE.GUN)
        {
            if( m_ability.m_MP >= 1 )
            {
                m_actionCtrl.Load( m_actionIndex, string.Format( "attack_{0}" , curAttackIndex ), Ablility.SkillActionSpeed * 0.5f );
                m_attackDelayTime = 1f / Ablility.AttackActionSpeed;
                ConsumeMP( DEFINE.REQUIRE_WHIRLWIND_MP );
            }
            else
            {
                m_actionCtrl.Load( m_actionIndex, "attack", Ablility.AttackActionSpeed );
                m_attackDelayTime = 1f / Ablility.AttackActionSpeed;
            }
        }
        else if( m_autoSkill )
        {                
            if( m_ability.m_MP >= 1 )
            {
                SetNextState( eUNIT_STATE.SKILL );
            }
            else
            {
                m_actionCtrl.Load( m_actionIndex, string.Format( "attack_{0}" , curAttackIndex ), Ablility.AttackActionSpeed );
                m_attackDelayTime = 1f / Ablility.AttackActionSpeed;
            }
        }
        else
        {
            m_actionCtrl.Load( m_actionIndex, string.Format( "attack_{0}" , curAttackIndex ), Ablility.AttackActionSpeed );
            m_attackDelayTime = 1f / Ablility.AttackActionSpeed;
        }
        m_attackIndex++;
        
        transform.rotation = KUtil.GetRotationY( m_targetActor.transform.position, transform.position );
    }

    /// <summary>
    /// Special skill: resets fury to 0, faces the nearest enemy when there is one, stops the path
    /// and plays s_action from the m_skillIndex action set rather than m_actionIndex.
    /// </summary>
    protected override void SPECIAL_ACTION_ENTER()
    {    
        m_ability.m_furyPoint = 0;
        m_targetActor = KMonoSingletonGeneratable<KActorManager>.Instance.FindNearEnemey( this );
        if( null != m_targetActor )
        {
            transform.rotation = KUtil.GetRotationY( m_targetActor.transform.position, transform.position );
        }

        m_actionCtrl.Load( m_ability.m_skillIndex, "s_action", 1f );
        m_pathFinder.Stop();
    }
    /// <summary>
    /// Returns to STAND when the special action ends.
    /// </summary>
    protected override void SPECIAL_ACTION_UPDATE()
    {
        if( false == m_actionCtrl.IsActive() )
        {
            SetNextState( eUNIT_STATE.STAND );
        }
    }
    protected override void SPECIAL_ACTION_EXIT()
    {
    }

    /// <summary>
    /// Cancels only when no auto-skill coroutine handle is held; during auto-skill movement this
    /// call has no effect.
    /// </summary>
    public void CancelSkill()
    {      
        if( null == m_coroutine )
        {            
            m_actionCtrl.Cancel();
            m_skillMoveDirection = Vector3.zero;
        }
    }
    
    /// <summary>
    /// Returns melee when there is no champion info or no weapon; otherwise returns the weapon
    /// data's subtype.
    /// </summary>
    public eITEM_SUBTYPE GetEquipedWeaponType() 
    {
        if (m_champInfo == null)
            return eITEM_SUBTYPE.MELEE;
        KItem item = m_champInfo.GetEquipWeaponItem();
        if (item == null)
            return eITEM_SUBTYPE.MELEE;
        return item.m_data.m_subType;
    }
    
    private bool IsUsedGun()
    {
        if (m_champInfo == null)
            return false;
        KItem item = m_champInfo.GetEquipWeaponItem();
        if (item == null)
            return false;
        if (item.m_data.m_subType == eITEM_SUBTYPE.GUN)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// The coroutine was started by name, and Unity's StopCoroutine(string) only stops coroutines
    /// started that way, so the name must match.
    /// </summary>
    public void CancelAutoSkill()
    {
        m_coroutine = null;
        StopCoroutine("CoAutoSkill");
        
        m_skillMoveDirection = Vector3.zero;
    }
    
    /// <summary>
    /// Gun skill: plays skill01 at run action speed with the path stopped, and leaves the layer
    /// unchanged. Whirlwind: switches to the IGNORE layer, plays skill01, drops any old auto-skill
    /// coroutine, records the loop count, charges MP once up front, and plays the whirlwind effect
    /// scaled to half the attack range (range 3 gives 1.5). A costume's effect name replaces the
    /// default only when the effect is first created.
    /// </summary>
    protected override void SKILL_ENTER()
    {
        if (IsUsedGun())
        {
            m_actionCtrl.Load( m_actionIndex, "skill01", Ablility.RunActionSpeed );
            m_pathFinder.SetSpeed( Ablility.RunSpeed );
            m_pathFinder.Stop();
        }
        else
        {
            KUtil.SetLayer( gameObject, LayerMask.NameToLayer( "IGNORE" ), true );
            
            m_actionCtrl.Load( m_actionIndex, "skill01", Ablility.SkillActionSpeed );
            StopCoroutine("CoAutoSkill");
            m_coroutine = null;
            m_loopCount = m_actionCtrl.GetLoopCount();
            
            m_pathFinder.Stop();
            
            UpdateUseMP();
            if( null == m_goWhirlwind )
            {
                string filename = "kvfx_whirlwind_0004";
                if(!string.IsNullOrEmpty(m_skillVFxFilename)) {
                    filename = m_skillVFxFilename;
                }
                m_goWhirlwind = KMonoSingletonGeneratable<KVisualFxManager>.Instance.CreateVisualFx( gameObject, string.Format( "vfx/{0}", filename ), "root", Vector3.zero, 1f, 1f, -1f );
                KParticle kParticle = m_goWhirlwind.GetComponent<KParticle>();
                if( null == kParticle )
                {
                    kParticle = m_goWhirlwind.AddComponent<KParticle>();
                }
                float scale = Ablility.AttackRange / 2;
                kParticle.Play( scale );   
            }
            else
            {
                KParticle kParticle = m_goWhirlwind.GetComponent<KParticle>();
                float scale = Ablility.AttackRange / 2;
                kParticle.Play( scale ); 
            }
        }
    }
    /// <summary>
    /// Gun: leaves on cancel; otherwise faces and moves along m_skillMoveDirection at run speed
    /// times the offset. Whirlwind: ends when MP runs short of the whirlwind cost or the action
    /// stops. Each new action loop charges MP again, so the cost grows with spin time. Auto-skill
    /// without manual control starts CoAutoSkill once the direction is zero and no coroutine is
    /// held. Manual control scales speed by m_skillMoveOffset.
    /// </summary>
    protected override void SKILL_UPDATE()
    {
        if (IsUsedGun())
        {
            if (m_actionCtrl.lsCancel())
            {
                SetNextState( eUNIT_STATE.STAND );
            }
            else
            {
                gameObject.transform.rotation = Quaternion.LookRotation( m_skillMoveDirection );
                SetMove( m_skillMoveDirection, Ablility.RunSpeed * m_skillMoveOffset );
            }
        }
        else if( m_ability.m_MP < DEFINE.REQUIRE_WHIRLWIND_MP )
        {
            SetNextState( eUNIT_STATE.STAND );
        }
        else if( false == m_actionCtrl.IsActive() )
        {
            SetNextState( eUNIT_STATE.STAND );
        }
        else 
        {
            if( m_loopCount != m_actionCtrl.GetLoopCount() )
            {
                m_loopCount = m_actionCtrl.GetLoopCount();
                UpdateUseMP();
            }
        
            m_actionCtrl.SetSequcenceSpeed(Ablility.SkillActionSpeed);
            
            if( ( true == m_autoSkill && false == m_isManualControl ) && null == m_coroutine && true == KUtil.IsZero( m_skillMoveDirection )) 
            {
                m_coroutine = StartCoroutine("CoAutoSkill");
            }
            
            gameObject.transform.rotation = Quaternion.LookRotation( m_skillMoveDirection );

            if( m_isManualControl )
            {
                SetMove( m_skillMoveDirection, Ablility.RunSpeed * m_skillMoveOffset );
            }
            else
            {
                SetMove( m_skillMoveDirection, Ablility.RunSpeed );
            }
        }
    }
    /// <summary>
    /// Both branches clear movement, retarget and return to the UNIT layer. The whirlwind branch
    /// also stops CoAutoSkill and the effect's particles, keeping the effect object for reuse.
    /// </summary>
    protected override void SKILL_EXIT()
    {
        if (IsUsedGun())
        {
            m_skillMoveDirection = Vector3.zero;
            
            m_targetActor = KMonoSingletonGeneratable<KActorManager>.Instance.FindNearEnemey( this );
            KUtil.SetLayer( gameObject, LayerMask.NameToLayer( "UNIT" ), true );
        }
        else
        {
            m_coroutine = null;
            StopCoroutine("CoAutoSkill");
            
            m_skillMoveDirection = Vector3.zero;
            
            m_targetActor = KMonoSingletonGeneratable<KActorManager>.Instance.FindNearEnemey( this );
            KUtil.SetLayer( gameObject, LayerMask.NameToLayer( "UNIT" ), true );
            
            if( null != m_goWhirlwind )
            {
                KParticle kParticle = m_goWhirlwind.GetComponent<KParticle>();
                kParticle.Stop();
            }
        }
    }
    
    /// <summary>
    /// In the CHALLENGE scene MP is never consumed. Elsewhere the base deduction runs, and MP is
    /// refreshed in the game window if it exists.
    /// </summary>
    public override void ConsumeMP( float mp )
    {
        if( KMonoSingletonGeneratable<KSceneManager>.Instance.GetCurrentSceneType() == eSCENE_TYPE.CHALLENGE )
        {
            return;
        }
        base.ConsumeMP( mp );

        if( null != KMonoSingletonGeneratable<KGUI>.Instance.GameWindow )
        {
            KMonoSingletonGeneratable<KGUI>.Instance.GameWindow.UpdateMP();
        }
    }
 
    private void UpdateUseMP()
    {
        ConsumeMP( DEFINE.REQUIRE_WHIRLWIND_MP );
    }
    /// <summary>
    /// Steers the auto-whirlwind. For 0.75 s (0.5 s in CHALLENGE) it points m_skillMoveDirection at
    /// the target on the ground plane, rewriting it every frame, then asks for STAND. With no
    /// target at all it ends at once without changing state, and the handle stays set until
    /// SKILL_EXIT or CancelAutoSkill clears it.
    /// </summary>
    private IEnumerator CoAutoSkill()
    {
        if( null == m_targetActor )
        {
            m_targetActor = KMonoSingletonGeneratable<KActorManager>.Instance.FindNearEnemey( this );
            if( null == m_targetActor )
            {
                yield break;
            }
        }

        Vector3 pos1 = TM.position;
        Vector3 pos2 = m_targetActor.TM.position;
        
        // Flattening Y keeps the spin horizontal even when the target stands higher or lower.
        pos1.y = 0; 
        pos2.y = 0;

        var dir = pos2 - pos1;
        dir.Normalize();
        
        var time = 0.75f;

        if( KMonoSingletonGeneratable<KSceneManager>.Instance.GetCurrentSceneType() == eSCENE_TYPE.CHALLENGE )
        {
            time = 0.5f;
        }

        while( time > 0)
        {
            time -= KTime.deltaTime;
            m_skillMoveDirection = dir;
            
            yield return null;
        }
        
        SetNextState( eUNIT_STATE.STAND );
    }
 
    /// <summary>
    /// Plays stun and shows a stun text. GROGGY has no exit of its own.
    /// </summary>
    protected override void GROGGY_ENTER()

    {
        m_actionCtrl.Load( m_actionIndex, "stun", 1f );
        KMonoSingletonGeneratable<KDamageFontManager>.Instance.AddBuffFont( TM.position, eBUFF_FONT.STUN );
    }
    protected override void GROGGY_UPDATE()
    {
    }
    protected override void GROGGY_EXIT()
    {
    }
    
    /// <summary>
    /// Ends only when MP equals its max. UpdateRegeneration skips STUN, so MP has to be filled by
    /// other calls such as Restore.
    /// </summary>
    protected override void STUN_ENTER()
    {
        m_actionCtrl.Load( m_actionIndex, "stun", 1f );
    }
    protected override void STUN_UPDATE()
    {
        if( m_ability.m_MP == m_ability.m_maxMP )
        {
            SetNextState( eUNIT_STATE.STAND );
        }
    }
    protected override void STUN_EXIT()
    {
    }
    
    /// <summary>
    /// Stops the buff agent, clears debuffs, moves to the IGNORE layer, plays die and clears all
    /// pickup targets.
    /// </summary>
    protected override void DIE_ENTER()
    {
        base.DIE_ENTER();

        m_buffAgent.Active = false;
        m_buffAgent.ReleaseAllDebuff();
        
        KUtil.SetLayer( gameObject, LayerMask.NameToLayer( "IGNORE" ), true );
        m_actionCtrl.Load( m_actionIndex, "die", 1f );

        KMonoSingletonGeneratable<KActorManager>.Instance.PickupUnitAllClear();
    }
    protected override void DIE_UPDATE()
    {
    }
    /// <summary>
    /// Reactivates buffs on leaving DIE, for example into resurrection.
    /// </summary>
    protected override void DIE_EXIT()
    {
        m_buffAgent.Active = true;
    }
        
    /// <summary>
    /// Portal cast. Plays casting and attaches an aura effect timed to the configured portal time,
    /// registering it with AddVFx so any state change removes it. Hides the weapon and bars, shows
    /// the gauge, and starts CoPortal by name so RETURN_EXIT can stop it.
    /// </summary>
    protected override void RETURN_ENTER()
    {
        m_castingTime = 0f;
        m_groundH = transform.position.y - 4.0f;
        m_actionCtrl.Load( m_actionIndex , "casting", 1f);
        {
            GameObject go = KMonoSingletonGeneratable<KVisualFxManager>.Instance.CreateVisualFx(gameObject, "vfx/kvfx_aura_0002", "root", new Vector3(0f, -1.17f, 0.34f), 1f, 1f, KMonoSingletonGeneratable<KConfig>.Instance.m_cfgData.m_portalTime);
            AddVFx(go);
            
            Avatar.SetVisibleWeapon(false);
            Avatar.SetVisibleHpBar( false );
            Avatar.SetVisibelMpBar( false );
            
            KMonoSingletonGeneratable<KGUI>.Instance.GameWindow.SetVisiblePortalGauge( true );
            StartCoroutine("CoPortal");            
        }
    }

    protected override void RETURN_UPDATE()
    {
    }
       
    /// <summary>
    /// Undoes RETURN_ENTER and stops both portal coroutines, so leaving RETURN before CoPortal
    /// finishes never sends the portal request.
    /// </summary>
    protected override void RETURN_EXIT()
    {
        Avatar.SetVisibleWeapon(true);
        StopCoroutine("CoPortal");
        StopCoroutine("CoEnterPortal");
        KMonoSingletonGeneratable<KGUI>.Instance.GameWindow.SetVisiblePortalGauge( false );
        
        Avatar.SetVisibleHpBar( true );
        Avatar.SetVisibelMpBar( true );
        Invincible = false;
    }

    /// <summary>
    /// Seconds spent casting the portal; reset on RETURN_ENTER.
    /// </summary>
    private float m_castingTime = 0f;
    /// <summary>
    /// Height 4 units below the position when GO or RETURN began.
    /// </summary>
    private float m_groundH     = 0f;
    /// <summary>
    /// Fills the gauge with casting time over the configured portal time, so 1.5 of 3 s shows 0.5.
    /// When time is up, it hides the gauge, makes the champion invincible, hides the shadow, waits
    /// for CoEnterPortal to finish, and only then sends the portal request.
    /// </summary>
    private IEnumerator CoPortal()
    {
        while( true )
        {
            m_castingTime += KTime.deltaTime;

            if( m_castingTime >= KMonoSingletonGeneratable<KConfig>.Instance.m_cfgData.m_portalTime )
            {
                break;
            }
            KMonoSingletonGeneratable<KGUI>.Instance.GameWindow.SetPortalGauge( m_castingTime / KMonoSingletonGeneratable<KConfig>.Instance.m_cfgData.m_portalTime );
            yield return null;
        }
        
        KMonoSingletonGeneratable<KGUI>.Instance.GameWindow.SetVisiblePortalGauge( false );
        Invincible = true;
        Shadow.gameObject.SetActive(false);
        
        yield return StartCoroutine( "CoEnterPortal" );

        KMonoSingletonGeneratable<KNetwork>.Instance.REQ_PORTAL();
    }
    /// <summary>
    /// Disables input, sends every mercenary to SUCCESS, plays return and hides the champion two
    /// frames later.
    /// </summary>
    private IEnumerator CoEnterPortal()
    {
        KMonoSingletonGeneratable<KInputSystem>.Instance.SetActive(false);
 
        for( int i=0; i<KMonoSingletonGeneratable<KActorManager>.Instance.m_mercenarys.Count; i++)
        {
            KUnit actorUnit = KMonoSingletonGeneratable<KActorManager>.Instance.m_mercenarys[i];
            actorUnit.SetNextState( eUNIT_STATE.SUCCESS );
        }
        m_actionCtrl.Load( m_actionIndex , "return", 1f);

        yield return null;
        yield return null;

        KMonoSingletonGeneratable<KActorManager>.Instance.Chamion.SetVisibleAvatar( false );
    }

    /// <summary>
    /// Refills HP and MP, clears debuffs and stays invincible while the resurrection animation
    /// plays. ChangeUpdate enters this state in place of DIE.
    /// </summary>
    protected override void RESURRECTION_ENTER()
    {
        Reset();
        m_buffAgent.ReleaseAllDebuff();
        Invincible = true;
            
        m_actionCtrl.Load( m_actionIndex , "resurrection", 1f);
    }
    protected override void RESURRECTION_UPDATE()
    {
        if( false == m_actionCtrl.IsActive() )
        {
            SetNextState( eUNIT_STATE.STAND );
        }
    }
    /// <summary>
    /// Puts the game back into floor play and keeps invincibility for one more second through
    /// CoInvincible.
    /// </summary>
    protected override void RESURRECTION_EXIT()
    {
        KMonoSingletonGeneratable<TalreLorManager>.Instance.SetNextState( eGAME_STATE.FLOOR_PLAY );
        StartCoroutine( "CoInvincible" );
    }   
    private IEnumerator CoInvincible()
    {
        yield return new WaitForSeconds( 1f );
        Invincible = false;
    }
}
