/*
 * Holds one champion's client-side state and keeps it in step with item records coming from the
 * server: equipped presets, bag inventory, warehouse, runes, mercenaries, experience, damage
 * statistics and kill counts. The Upsert methods turn a TypeDefine.W2Item into a KItem subclass,
 * rebuild its options from KDataManager data, call InitItem, then route it to a preset through
 * Equip, to the bag through AddInventory, to the warehouse through KMy's User, or to the rune
 * list. Equipped items live in m_presets, keyed by preset index; CurrentEquipItems and
 * DefenceEquipItems look up the entries picked by m_selectedPresetIndex and m_challegeDefPreset
 * and cache them in private fields. Several methods read or write KMy's ChampInfo singleton rather
 * than this instance.
 */
using System;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

public class KChampionInfo 
{
    /// <summary>
    /// Obscured so the value is held encoded in memory; it is copied into m_champID of equipped
    /// items in UpsertEquipItem.
    /// </summary>
    public ObscuredULong	m_ID;									// 챔피언 아이디
    
    public int				m_index;								// Resource Index
    public int				m_animationIndex;
    public int				m_level;								// 챔피언 레벨
    /// <summary>
    /// Only AddExp and the EXP setter change this; AddExp compares it with the KDataManager level
    /// table to decide level-ups.
    /// </summary>
    public ObscuredLong		m_totalExp;								// 누적 경험치
    /// <summary>
    /// AddExp adds to it alongside m_totalExp; nothing in this class resets it.
    /// </summary>
    public ObscuredLong		m_floorGainExp;							// 층당 얻은 경험치
    public ObscuredInt		m_gainGold;
    public int				m_remainStatCount;						// 남은 능력치 포인트
    public int				m_usedStatCount;						// 사용한 능력치 포인트
    public int				m_difficulty;							// 난이도

    public KHeroStatus		m_status = new KHeroStatus();			// 능력치( 힘/체력/지능)

    /// <summary>
    /// A category with no entry reads as level 1 through GetEnchantLevel.
    /// </summary>
    public Dictionary<eITEM_CATEGORY, ObscuredLong>							m_enchantLevels = new Dictionary<eITEM_CATEGORY, ObscuredLong>();				// 카테고리 별 마법 강화 레벨

    public ObscuredInt		    m_maxBagCount;
    /// <summary>
    /// AddBag and IsPossiblePickupItem read this as the bag capacity, and MaxSupplyGold derives the
    /// gold cap from it; set it through BagSlotCount so m_maxBagCount stays in step.
    /// </summary>
    public ObscuredInt			m_bagSlotCount;					// 가방 슬롯 갯수
    /// <summary>
    /// PickupGold adds to this and clamps it at MaxSupplyGold.
    /// </summary>
    public ObscuredInt			m_pickupGold;					// 픽업골드
    
    /// <summary>
    /// The outer key is the preset index: InitPreset creates keys 1 to PRESET_MAX_COUNT, and Equip
    /// adds any other key it meets. The inner dictionary holds at most one item per slot.
    /// </summary>
    public Dictionary<int, Dictionary<eITEM_SLOT, KItem>>	
                              m_presets =new Dictionary<int, Dictionary<eITEM_SLOT, KItem>>();			// <장착중인 아이템/ 해당 아이템 거리>
    /// <summary>
    /// Lookups by ID and index search only this list, not m_stackItems; AddInventory keeps item IDs
    /// unique here, while AddBag appends without checking.
    /// </summary>
    public List<KItem>		  m_inventory = new List<KItem>();										// 인벤토리의 실제 아이템 정렬하여 표시한다
    /// <summary>
    /// Filled by AddFloorAcquireItem with single-count copies and emptied by ClearFloorAcquireItem.
    /// </summary>
    public List<KItem>        m_floorInventory = new List<KItem>();									// 현재 층에서 습득한 아이템
    public List<KItem>        m_stackItems = new List<KItem>();										// 인벤토리의 중첩된 아이템

    public List<KItem>		  m_pickupItems = new List<KItem>();									// 최근 픽업한 아이템
    public int				  m_actIndex;															// 현재 액트넘버
    public int				  m_levelDugeon;														// 레벨던전 넘버
    public List<KItem>		  m_equipRuneItems = new List<KItem>();									// 착용한 룬아이템
    public Dictionary<int, int>
                              m_equipPets = new Dictionary<int, int>();								// < 0은 펫 1은 크로스 보우 , 1002는 드래곤 , value 1이면 출전 필드에 출전 , value 0이면 대기 필드에 있음>			

    public ObscuredInt		  m_portalFloor;														// 마을포탈이 생성된 던젼 층수
    public ObscuredInt		  m_floorNumber;														// 현재 던젼 층수
    public ObscuredInt		  m_clearFloorNumber;													// 던젼의 총 클리어 층수

    public ObscuredInt        m_currentFloor;                                                       // 현재 방 층
    public ObscuredInt        m_challengeTowerFloor;                                                //  챌린지 타워 층 
    public ObscuredInt        m_challengeTowerRewardFloor;                                          // 챌린지 타워 보상 층 

    public bool               m_autoUseBlessingStone;                                               // 가호의돌 자동 사용 여부
    public bool               m_currentFloorBlessing;                                               // 현재 층에서 가호의돌 사용 하였는지

    /// <summary>
    /// ClearMonsterKillInfo zeroes its four counters, and KillMonster and KillBoss add to them.
    /// </summary>
    public TypeDefine.MonsterKillInfo					    m_monsterKillInfo = new TypeDefine.MonsterKillInfo();					// 몬스터 죽인수/보스를 죽인수
    public int								    m_presetCount;// 프리셋 개수												    
    public int                                  m_selectedPresetIndex;// 현재 프레셋 인덱스
    public int                                  m_challegeAtkPreset;                                 // 챌린지 모드 공격 프리셋 인덱스 
    public int                                  m_challegeDefPreset;                                 // 챌린지 모드 방어 프리셋 인덱스 

    public int                  m_towerPoint;                                                       // 챌린지 모드 내기 중인 타워 포인트  
    public int                  m_getTowerPoint;                                                    // 챌린지 모드 받은 타워 포인트    

    /// <summary>
    /// While true, AddBag reports success without storing the item.
    /// </summary>
    public bool				                      m_isLockBag;// 가방 잠금상태 여부

    /// <summary>
    /// Raised at the end of a successful, unlocked AddBag, after the item is in m_inventory.
    /// </summary>
    public Action DoAddBag;// 아이템 가방에 담을시 이벤트

    /// <summary>
    /// A cache written by the CurrentEquipItems getter and the PresetIndex setter; it becomes null
    /// when the selected preset key is missing.
    /// </summary>
    private Dictionary<eITEM_SLOT, KItem> m_currentEquipItems;
    /// <summary>
    /// A cache written only by the DefenceEquipItems getter, keyed by m_challegeDefPreset.
    /// </summary>
    private Dictionary<eITEM_SLOT, KItem> m_defenceEquipItems;

    public	List<TypeDefine.W2MercenaryInfo>				m_mercenarys = new List<TypeDefine.W2MercenaryInfo>();						// 용병 정보

    /// <summary>
    /// Holds one row per actor from AddEnermyInfo, plus one row per (actor, element) pair that
    /// AddDamageInfo creates.
    /// </summary>
    public List<KDamageData> m_demageList = new List<KDamageData>();				    // 몬스터 데미지 정보 

    public List<TypeDefine.W2CollectedItemBookInfo> m_collectedItemBookInfo = new List<TypeDefine.W2CollectedItemBookInfo>();				// 수집한 아이템 목록 정보
    public List<KItem> m_collectedItemDetailInfo = new List<KItem>();					// 수집한 아이템 정보
	public int m_equipedSkinIndex;

    public int m_lawMakerIndex;
    
    /// <summary>
    /// True from DEFINE.HEAVENLY_DUGEON_FLOOR upward, so the boundary floor itself counts.
    /// </summary>
    public bool				                      IsHeavenlyDungeon()
    {
        if (m_floorNumber >= DEFINE.HEAVENLY_DUGEON_FLOOR)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Same test as IsHeavenlyDungeon, but on the cleared floor count rather than the current
    /// floor.
    /// </summary>
    public bool				                      IsHeavenlyDungeonClear()
    {
        if (m_clearFloorNumber >= DEFINE.HEAVENLY_DUGEON_FLOOR)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Creates or refreshes an equipped item in the preset named by the record; index 0 means there
    /// is nothing to apply.
    /// </summary>
    public void UpsertEquipItem(TypeDefine.W2Item w2Item)
    {
        int itemIndex = (int)w2Item.m_itemBase.m_itemIndex;

        if (itemIndex == 0)
            return ;

        var data = KMonoSingletonGeneratable<KDataManager>.Instance.GetItemData(itemIndex);

        // When the item already sits in the preset it is changed in place, and the slot step at
        // the end is skipped so it is not equipped a second time.
        bool isUpdate = true;
        var item = GetPresetItem(w2Item.m_presetIndex, w2Item.m_itemBase.m_itemId);

        if ( item == null)
        {
            isUpdate = false;

            // A new item's class comes from the data table category; only weapon, wear and
            // accessory are handled here.
            switch (data.m_category)
            {
                case eITEM_CATEGORY.WEAPON:		item = new KWeaponItem();		break;
                case eITEM_CATEGORY.WEAR:		item = new KArmorItem();		break;
                case eITEM_CATEGORY.ACCESSORY:	item = new KAccessoryItem();	break;
            }
        }

        item.m_ID = w2Item.m_itemBase.m_itemId;	
        item.m_type = (eITEM_TYPE)w2Item.m_itemBase.m_itemType;
        item.m_class = (eITEM_CLASS)w2Item.m_itemBase.m_itemClass;
        item.m_champID = m_ID;	
        item.m_index = itemIndex;	
        item.m_count = w2Item.m_itemBase.m_itemCount;	
        item.m_equiped = true;	
        item.m_identify = true;	
        // Effective level is the base origin level plus the upgrade level. For example, origin 10
        // and level 3 give 13.
        item.m_level = w2Item.m_itemBase.m_itemOrigen + w2Item.m_itemLevel;
        item.m_performanceValue = w2Item.m_itemPerformance;
        item.m_performanceValue2 = w2Item.m_itemPerformance2;
        item.m_isLock = (1 == w2Item.m_isLocked);
        item.m_presetIndex = w2Item.m_presetIndex;
        item.m_isAncient = (int)w2Item.m_isAncient;
        item.m_killedMonsterCount = w2Item.m_killedMonsterCount;

        // Options are cleared first, so repeated upserts of the same item do not pile up duplicate
        // options.
        item.m_options.Clear();

        for (int i = 0; i < w2Item.m_options.Count; ++i)
        {
            TypeDefine.ItemOption op = w2Item.m_options[i];
            
            KOption option = null;
            var optionData = KMonoSingletonGeneratable<KDataManager>.Instance.GetOptionData((int)op.m_optionIndex);

            // GenerateOption picks the KOption subclass from the option data type, and both values
            // are appended in order before Init links the option to the item data and the item.
            KOptionGenerator.GenerateOption(optionData.m_type, out option);

            option.m_index = optionData.m_index;
            option.m_values.Add(op.m_optionValue);
            option.m_values.Add(op.m_optionValue2);
            option.Init(null, data, item);

            item.m_options.Add(option);
        }

        // Runs after the options are in place, so InitItem sees the rebuilt option list.
        item.InitItem(data);

        if ( !isUpdate )
        {
            // The incoming slot number is shifted down by one before the cast, so slot 1 maps to
            // eITEM_SLOT value 0.
            var slot = (eITEM_SLOT)(w2Item.m_equipSlot - 1);
            // m_slotIndex is set to the numeric item type, not to the equip slot.
            item.m_slotIndex = (ushort)item.m_type;
            Equip(slot, item);

            
        }

    }

    /// <summary>
    /// Mirrors a bag item from the server into KMy's ChampInfo rather than into this instance.
    /// </summary>
    public void UpsertTravelBagItem(TypeDefine.W2Item w2Item)
    {
        KItem item = null;

        int itemIndex = (int)w2Item.m_itemBase.m_itemIndex;

        // A count of zero means the item is gone, so it is removed by ID and nothing is built.
        if (w2Item.m_itemBase.m_itemCount == 0)
        {
            KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.RemoveInventory(w2Item.m_itemBase.m_itemId);
            return;
        }


        // Item index 0 is handled as an unidentified item: the class comes from the item type, and
        // no data lookup or InitItem happens.
        if (itemIndex == 0)
        {
            eITEM_TYPE itemType = (eITEM_TYPE)(w2Item.m_itemBase.m_itemType);

            switch (itemType)
            {
                case eITEM_TYPE.WEAPON: item = new KWeaponItem(); break;

                case eITEM_TYPE.ARMOR:
                case eITEM_TYPE.HELMET:
                case eITEM_TYPE.BOOTS:
                case eITEM_TYPE.GLOVES:
                case eITEM_TYPE.WING: item = new KArmorItem(); break;
    
                case eITEM_TYPE.NECKLACE:
                case eITEM_TYPE.EARRING:
                case eITEM_TYPE.RING: item = new KAccessoryItem(); break;

                case eITEM_TYPE.CONSUMABLE: item = new KConsumableItem(); break;

                case eITEM_TYPE.RUNE:
                    item = new KRuneItem();
                    // Runes keep their rune slot from the record.
                    item.m_slotIndex = w2Item.m_runeSlot;
                    break;
            }
            

            item.m_ID = w2Item.m_itemBase.m_itemId;
            item.m_type = itemType;
            item.m_class = (eITEM_CLASS)w2Item.m_itemBase.m_itemClass;
            item.m_identify = false;
            item.m_equiped = false;
            item.m_isLock = false;
            KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.AddInventory(item);
        }
        else
        {
            // For an identified item the class comes from the data table category, and InitItem
            // fills the rest from that data.
            var data = KMonoSingletonGeneratable<KDataManager>.Instance.GetItemData(itemIndex);

            // item was declared null above, so this branch always runs and a new object is built
            // every time; AddInventory then replaces any stored entry with the same ID.
            if (item == null)
            {
                switch (data.m_category)
                {
                    case eITEM_CATEGORY.WEAPON:				item = new KWeaponItem();		break;
                    case eITEM_CATEGORY.WEAR:				item = new KArmorItem();		break;
                    case eITEM_CATEGORY.ACCESSORY:			item = new KAccessoryItem();	break;
                    case eITEM_CATEGORY.CONSUMABLE:			item = new KConsumableItem();	break;
                }
            }


            eITEM_TYPE itemType = (eITEM_TYPE)w2Item.m_itemBase.m_itemType;

            item.m_ID = w2Item.m_itemBase.m_itemId;	
            item.m_type = itemType;
            item.m_class = (eITEM_CLASS)w2Item.m_itemBase.m_itemClass;
            item.m_champID = 0;	
            item.m_index = itemIndex;	
            item.m_count = w2Item.m_itemBase.m_itemCount;	
            item.m_equiped = false;	
            item.m_identify = true;	
            item.m_isLock = false;
            item.InitItem(data);

            KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.AddInventory(item);

        }

    }

    /// <summary>
    /// Mirrors a warehouse item into KMy's User. Unidentified items are rebuilt from their type
    /// each call; identified items are updated in place when an entry with the same ID and type
    /// already exists.
    /// </summary>
    public void UpSertStorageItem( TypeDefine.W2Item w2Item )
    {
        KItem item = null;

        int itemIndex = (int)w2Item.m_itemBase.m_itemIndex;

        // 0 marks an unidentified record, which is built from its item type without data-table
        // options.
        if (w2Item.m_itemBase.m_isIdentifyed == 0)
        {
            eITEM_TYPE itemType = (eITEM_TYPE)w2Item.m_itemBase.m_itemType;
            switch (itemType)
            {
                case eITEM_TYPE.WEAPON:	item = new KWeaponItem();		break;
                    
    
                    
                case eITEM_TYPE.ARMOR:    
                case eITEM_TYPE.HELMET:    
                case eITEM_TYPE.BOOTS:    
                case eITEM_TYPE.GLOVES:    
                case eITEM_TYPE.WING: item = new KArmorItem();		break;
                    
    
    
                case eITEM_TYPE.NECKLACE:    
                case eITEM_TYPE.EARRING:    
                case eITEM_TYPE.RING: item = new KAccessoryItem();	break;
                    
    
    
                case eITEM_TYPE.CONSUMABLE: item = new KConsumableItem();	break;

                case eITEM_TYPE.RUNE:
                    item = new KRuneItem();
                    item.m_slotIndex = w2Item.m_runeSlot;
                    break;

                // Item types not listed above are dropped without any change to the warehouse.
                default:
                    return;
            }

            item.m_ID = w2Item.m_itemBase.m_itemId;	
            item.m_index = (int)w2Item.m_itemBase.m_itemIndex;

            item.m_type = itemType;
            item.m_class = (eITEM_CLASS)w2Item.m_itemBase.m_itemClass;
            item.m_identify = false;
            item.m_equiped = false;
            item.m_isLock = (1 == w2Item.m_isLocked);
            item.m_isAncient = (int)w2Item.m_isAncient;
            item.m_killedMonsterCount = w2Item.m_killedMonsterCount;
            item.m_count = w2Item.m_itemBase.m_itemCount;

            KMonoSingletonGeneratable<KMy>.Instance.User.AddWarehouse(item);
        }
        else
        {
            if (w2Item.m_itemBase.m_itemIndex == 0 )
            {
                // Shows a generic error text with the method name in the detail line instead of
                // storing the item.
                KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(eMASSEGE_TYPE.OK, KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(200), KString.Format("{0}, item index = 0", System.Reflection.MethodBase.GetCurrentMethod().Name), null, null);
                return;
            }


            var data = KMonoSingletonGeneratable<KDataManager>.Instance.GetItemData(itemIndex);

            item = KMonoSingletonGeneratable<KMy>.Instance.User.GetItemByItemID(w2Item.m_itemBase.m_itemId);

            // An existing entry with the same ID but a different type is removed, so a fresh
            // object of the right class is built below.
            if ( item != null && (int)item.m_type != w2Item.m_itemBase.m_itemType )
            {
                KMonoSingletonGeneratable<KMy>.Instance.User.RemoveWarehouseByItemID(w2Item.m_itemBase.m_itemId);
                item = null;
            }

            // isUpdate stays true when the stored object is reused; it is then already in the
            // warehouse and must not be added again.
            bool isUpdate = true;

            if (item == null)
            {
                isUpdate = false;
                switch (data.m_category)
                {
                    case eITEM_CATEGORY.WEAPON:				item = new KWeaponItem();		break;
                    case eITEM_CATEGORY.WEAR:				item = new KArmorItem();		break;
                    case eITEM_CATEGORY.ACCESSORY:			item = new KAccessoryItem();	break;
                    case eITEM_CATEGORY.CONSUMABLE:			item = new KConsumableItem();	break;
                    case eITEM_CATEGORY.RUNE_ITEM:
                        item = new KRuneItem();
                        item.m_slotIndex = w2Item.m_runeSlot;
                        break;
                    case eITEM_CATEGORY.COSTUME:
                        item = new KCostumeItem();
                        item.m_costumeFlag = (1 == w2Item.m_costumeFlag);
                        break;
                }
            }

            // The type comes from the data table, not from the record's type field.
            eITEM_TYPE itemType = data.m_type;

            item.m_ID = w2Item.m_itemBase.m_itemId;		
            item.m_type = itemType;
            item.m_class = (eITEM_CLASS)w2Item.m_itemBase.m_itemClass;
            item.m_champID = 0;	
            item.m_index = itemIndex;	
            item.m_count = w2Item.m_itemBase.m_itemCount;	
            item.m_equiped = false;	
            item.m_identify = true;	
            item.m_level = w2Item.m_itemBase.m_itemOrigen + w2Item.m_itemLevel;	
            item.m_isLock = (1 == w2Item.m_isLocked);	

            item.m_options.Clear();

            item.m_performanceValue = w2Item.m_itemPerformance;
            item.m_performanceValue2 = w2Item.m_itemPerformance2;
            item.m_isAncient = (int)w2Item.m_isAncient;
            item.m_killedMonsterCount = w2Item.m_killedMonsterCount;


            item.m_options.Clear();

            for (int i = 0; i < w2Item.m_options.Count; ++i)
            {
                TypeDefine.ItemOption op = w2Item.m_options[i];

                KOption option = null;
                var optionData = KMonoSingletonGeneratable<KDataManager>.Instance.GetOptionData((int)op.m_optionIndex);

                KOptionGenerator.GenerateOption(optionData.m_type, out option);

                option.m_index = optionData.m_index;
                option.m_values.Add(op.m_optionValue);
                option.m_values.Add(op.m_optionValue2);
                option.Init(null, data, item);

                item.m_options.Add(option);
            }

            item.InitItem(data);

            // As in UpsertEquipItem, the slot index is the numeric item type.
            item.m_slotIndex = (ushort)item.m_type;
            if (!isUpdate)
            {
                KMonoSingletonGeneratable<KMy>.Instance.User.AddWarehouse(item);
            }
        }
    }

    /// <summary>
    /// Builds a new rune object on every call and stores it in m_equipRuneItems, where
    /// AddEquipRuneItem replaces any entry with the same ID.
    /// </summary>
    public void UpSertEquipRuneItem( TypeDefine.W2Item w2Item )
    {
        var itemData = KMonoSingletonGeneratable<KDataManager>.Instance.GetItemData((int)w2Item.m_itemBase.m_itemIndex);
        // An unknown item index leaves the rune list untouched.
        if (itemData == null)
            return;


        KItem item = new KRuneItem();
        item.m_ID = w2Item.m_itemBase.m_itemId;
        item.m_type = (eITEM_TYPE)w2Item.m_itemBase.m_itemType;
        item.m_class = (eITEM_CLASS)w2Item.m_itemBase.m_itemClass;
        item.m_champID = 0;
        item.m_index = (int)w2Item.m_itemBase.m_itemIndex;
        // The count is forced to 1 whatever the record carries.
        item.m_count = 1;
        item.m_equiped = true;
        item.m_identify = true;
        item.m_isLock = (1 == w2Item.m_isLocked);
        item.m_slotIndex = w2Item.m_runeSlot;


        item.m_options.Clear();
        for (int i = 0; i < w2Item.m_options.Count; ++i)
        {
            TypeDefine.ItemOption op = w2Item.m_options[i];

            KOption option = null;
            var optionData = KMonoSingletonGeneratable<KDataManager>.Instance.GetOptionData((int)op.m_optionIndex);

            KOptionGenerator.GenerateOption(optionData.m_type, out option);

            option.m_index = optionData.m_index;
            option.m_values.Add(op.m_optionValue);
            option.m_values.Add(op.m_optionValue2);
            option.Init(null, itemData, item);

            item.m_options.Add(option);
        }

        item.InitItem(itemData);

        AddEquipRuneItem(item);

    }

    /// <summary>
    /// Copies all four base stats, including dex, which LevelUp does not touch.
    /// </summary>
    public void SetStatus(TypeDefine.HeroStatus stat)
    {
        m_status.m_str	= stat.m_str;
        m_status.m_vit = stat.m_vit;
        m_status.m_dex = stat.m_dex;
        m_status.m_int = stat.m_int;
    }

    /// <summary>
    /// Linear search by item ID; returns null when there is no match.
    /// </summary>
    public KItem GetCollectedItemDetailInfo(ulong ItemId)
    {
        for (int i = 0; i < m_collectedItemDetailInfo.Count; ++i)
        {
            KItem opItem = m_collectedItemDetailInfo[i];
            if (opItem.m_ID == ItemId)
                return opItem;
        }

        return null;
    }

    /// <summary>
    /// Deduplicates by m_itemID; when a duplicate arrives, the entry already stored is kept.
    /// </summary>
    public void AddCollectedItemBookInfo(TypeDefine.W2CollectedItemBookInfo info)
    {
        for (int i = 0; i < m_collectedItemBookInfo.Count; ++i)
        {
            TypeDefine.W2CollectedItemBookInfo bookInfo = m_collectedItemBookInfo[i];
            if (bookInfo.m_itemID == info.m_itemID)
                return;
        }

        m_collectedItemBookInfo.Add(info);
    }

    /// <summary>
    /// The record is converted first, then dropped if its ID is already present, so the first
    /// stored version wins.
    /// </summary>
    public void AddCollectedItemDetailInfo(TypeDefine.W2Item w2Item)
    {
        KItem item = KUtil.W2ItemToKItem(w2Item);

        for (int i = 0; i < m_collectedItemDetailInfo.Count; ++i)
        {
            KItem opItem = m_collectedItemDetailInfo[i];
            if (opItem.m_ID == item.m_ID)
                return;
        }

        m_collectedItemDetailInfo.Add(item);
    }

    /// <summary>
    /// Registers an actor row with the default element and no damage; AddDamageInfo copies the
    /// monster index and name from this row.
    /// </summary>
    public void AddEnermyInfo(int actorId, int monsterIndex, string Name)
    {
        KDamageData damageData = new KDamageData();
        damageData.actorId = actorId;
        damageData.monsterIndex = monsterIndex;
        damageData.ActorName = Name;
        m_demageList.Add(damageData);
    }

    /// <summary>
    /// Adds to the row matching both actor and element; otherwise it makes a new row from the
    /// actor's first row. Damage for an actor never registered with AddEnermyInfo is ignored.
    /// </summary>
    public void AddDamageInfo(eELEMENT element, int actorId, float damage)
    {
        int actorDataIndex = -1;

        for (int i = 0; i < m_demageList.Count; ++i)
        {
            KDamageData damageData = m_demageList[i];
            if (damageData.actorId != actorId)
                continue;

            if (damageData.elementType == element)
            {
                damageData.damage += damage;
                damageData.count++;
                return;
            }

            // Remembers the first row for this actor as the template for a new element row.
            if (actorDataIndex < 0)
                actorDataIndex = i;
        }

        if (actorDataIndex < 0)
            return;

        // For example, actor 7 is registered with the default element and hit with another
        // element: no row matches, so a new row with count 1 and that damage is added, and the
        // next hit of that element adds to it.
        KDamageData actorData = m_demageList[actorDataIndex];

        KDamageData newData = new KDamageData();
        newData.actorId = actorId;
        newData.elementType = element;
        newData.monsterIndex = actorData.monsterIndex;
        newData.ActorName = actorData.ActorName;
        newData.damage = damage;
        newData.count = 1;
        m_demageList.Add(newData);
    }

    /// <summary>
    /// Returns the live list, so callers see later changes and can change it.
    /// </summary>
    public List<KDamageData> GetDamageList()
    {
        return m_demageList;
    }

    public void ClearDamageList()
    {
        m_demageList.Clear();
    }

    /// <summary>
    /// Looks up the selected preset on each read and caches it; a missing key makes TryGetValue
    /// write null, so the property returns null.
    /// </summary>
    public Dictionary<eITEM_SLOT, KItem> CurrentEquipItems
    {
        get
        {
            m_presets.TryGetValue(m_selectedPresetIndex, out m_currentEquipItems);
            return m_currentEquipItems;
        }
    }

    /// <summary>
    /// Resolves the challenge defence preset the same way, returning null when that key is missing.
    /// </summary>
    public Dictionary<eITEM_SLOT, KItem> DefenceEquipItems
    {
        get
        {
            m_presets.TryGetValue(m_challegeDefPreset, out m_defenceEquipItems);
            return m_defenceEquipItems;
        }
    }

    public int PresetIndex
    {
        get
        {
            return m_selectedPresetIndex;
        }
        // Setting the index refreshes the cached current preset at once, so the cache never points
        // at the previous preset.
        set
        {
            m_selectedPresetIndex = value;
            m_presets.TryGetValue(m_selectedPresetIndex, out m_currentEquipItems);
        }
    }

    /// <summary>
    /// Starts at 100000 for 12 slots and adds 150000 per slot above 12. For example, 14 slots gives
    /// 100000 + 50000 × 2 × 3 = 400000.
    /// </summary>
    public int MaxSupplyGold
    {
        get
        {
            int extraSlotCount = m_bagSlotCount - 12;
            int maxGold = 100000 + 50000 * extraSlotCount * 3;
            return maxGold;
        }
    }

    public int BagSlotCount
    {
        set
        {
            m_bagSlotCount = value;
            // Bag count is slots divided by the per-bag maximum, rounded up. For example, with 30
            // slots and a maximum of 12, 2.5 rounds up to 3.
            m_maxBagCount = Mathf.CeilToInt((float)(int)m_bagSlotCount / (float)DEFINE.BAG_SLOT_MAX_COUNT);
        }
    }

    /// <summary>
    /// Empties every preset but keeps its key, then clears inventory and stack items; the floor
    /// list, runes and warehouse are left alone.
    /// </summary>
    public void ClearAllItem()
    {
        var enumerater = m_presets.GetEnumerator();

        while ( enumerater.MoveNext())
        {
            enumerater.Current.Value.Clear();
        }

        ClearInventory();
    }

    /// <summary>
    /// Creates empty presets 1 to PRESET_MAX_COUNT, so preset indices start at 1; presets that
    /// already exist keep their items.
    /// </summary>
    public void InitPreset()
    {
        for ( int i = 0; i < DEFINE.PRESET_MAX_COUNT; ++i )
        {
            var index = i + 1;
            if (!m_presets.ContainsKey(index))
                m_presets.Add(index, new Dictionary<eITEM_SLOT, KItem>());
        }
    }

    /// <summary>
    /// The cap is read from KMy's ChampInfo. For example, with a cap of 100000, holding 95000 and
    /// picking up 10000 gives 105000, which is clamped to 100000.
    /// </summary>
    public void PickupGold(int money)
    {
        m_pickupGold += money;
        if (m_pickupGold >= KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.MaxSupplyGold)
        {
            m_pickupGold = KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.MaxSupplyGold;
        }
    }

    public void SetLockBag(bool isLock)
    {
        m_isLockBag = isLock;
    }

    /// <summary>
    /// Overwrites the total without recomputing the level or touching m_floorGainExp.
    /// </summary>
    public long EXP
    {
        set
        {
            m_totalExp =value;
        }
    }

    /// <summary>
    /// m_floorInventory is not cleared here; ClearFloorAcquireItem does that.
    /// </summary>
    public void ClearInventory()
    {
        m_inventory.Clear();
        m_stackItems.Clear();
    }

    /// <summary>
    /// Removes only the first entry with that ID, and does nothing when the ID is absent.
    /// </summary>
    public void RemoveInventory(ulong itemID)
    {
        for (int index = 0; index < m_inventory.Count; ++index)
        {
            if ( m_inventory[index].m_ID == itemID)
            {
                m_inventory.Remove(m_inventory[index]);
                break;
            }
        }
    }

    // 같은 인덱스의 아이템 검색
    public KItem GetItemByItemIndex(int index)
    {
        // Returns the first match in bag order.
        for (int idx = 0; idx < m_inventory.Count; ++idx)
        {
            if ( m_inventory[idx].m_index == index)
                return m_inventory[idx];
        }
        return null;
    }

    public KItem GetItemByItemID(ulong ID)
    {
        for (int idx = 0; idx < m_inventory.Count; ++idx)
        {
            if (m_inventory[idx].m_ID == ID)
                return m_inventory[idx];
        }
        return null;
    }

    /// <summary>
    /// Counts only m_inventory against the slot count; stack items take no slots here.
    /// </summary>
    public int GetBagSlotRemainCount()
    {
        return m_bagSlotCount - m_inventory.Count;
    }

    public List<KItem> GetInventoryStackItem()
    {
        return m_stackItems;
    }

    /// <summary>
    /// Uses the same capacity test as the start of AddBag.
    /// </summary>
    public bool IsPossiblePickupItem()
    {
        if (m_inventory.Count >= m_bagSlotCount)
        {
            return false;
        }

        return true;
    }

    public void ClearFloorAcquireItem()
    {
        m_floorInventory.Clear();
    }

    // 현재 강화 레벨 얻기
    public long GetEnchantLevel(eITEM_CATEGORY category)
    {
        // A category with no stored level reports 1, not 0.
        ObscuredLong level = 0;

        if ( m_enchantLevels.TryGetValue(category, out level) == true )
        {
            return level;
        }
        return 1;
    }

    // 강화 레벨 적용
    public void SetEnchantLevel(eITEM_CATEGORY category, long level)
    {
        // Remove then Add just overwrites an existing entry; the old value is not used.
        ObscuredLong current_level = 0;
        if (m_enchantLevels.TryGetValue(category, out current_level) == true)
        {
            m_enchantLevels.Remove(category);
            m_enchantLevels.Add(category, level);
        }
        else
        {
            m_enchantLevels.Add(category, level);
        }
    }

    /// <summary>
    /// Sets the count to 1 on the copy, not on the item passed in.
    /// </summary>
    public void AddFloorAcquireItem(KItem originItem)
    {
        KItem _item = (KItem) originItem.ShallowCopy();
        _item.m_count =	1;
        m_floorInventory.Add(_item);
    }

    public void AddInventory(KItem item)
    {
        // Items whose id is already present replace the stored entry instead of being added a
        // second time. Equipped is always cleared.
        if (item == null)
            return;

        item.m_equiped = false;

        var find = GetItemByItemID(item.m_ID);

        if (find == null)
            m_inventory.Add(item);
        else
            m_inventory[m_inventory.IndexOf(find)] = item;

    }

    /// <summary>
    /// Returns false only when the bag is full; a locked bag returns true even though nothing is
    /// stored.
    /// </summary>
    public bool AddBag(KItem item)
    {
        if (m_inventory.Count >= m_bagSlotCount)
        {
            return false;
        }

        // 잠금모드 상태에서 줍기만 했을 경우
        if ( m_isLockBag)
        {
            return true;
        }

        // The floor record is made before the identify flag and count below are changed.
        AddFloorAcquireItem(item);

        if ( item.m_type == eITEM_TYPE.CONSUMABLE)
        {
            item.m_identify = true;
        }

        // Unlike AddInventory, this appends without checking for an existing ID.
        item.m_count = 1;
        m_inventory.Add(item);

        // The warning fires only on the pickup that makes the bag exactly full.
        if ( m_inventory.Count == m_bagSlotCount )
        {
            KMonoSingletonGeneratable<KGUI>.Instance.AddSimpleMessage(string.Empty, KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(150));
        }

        if ( item.m_index == DEFINE.DRAGON_EGG_ITEM_INDEX )
        {
            var msg = KString.Format(KMonoSingletonGeneratable<KLanguageManager>.Instance.GetUiText(3036), KMonoSingletonGeneratable<KMy>.Instance.User.m_name);
            KMonoSingletonGeneratable<KChattingManager>.Instance.AddChatMessage(eCHATTING_TYPE.CHANNEL, 0, "System", msg, KChattingManager.GetLocalTimeStamp());
        }

        if (null != DoAddBag)
            DoAddBag();

        
         return true;
    }

    /// <summary>
    /// Searches only the preset named by the item's own m_presetIndex and matches by ID, not by
    /// reference.
    /// </summary>
    public void Unequip(KItem item)
    {
        Dictionary<eITEM_SLOT, KItem> presetItem;
        if (!m_presets.TryGetValue(item.m_presetIndex, out presetItem))
            return;

        var enumerater = presetItem.GetEnumerator();

        while( enumerater.MoveNext())
        {
            if (enumerater.Current.Value.m_ID == item.m_ID)
            {
                // Leaving the loop right after Remove matters: calling MoveNext on a dictionary
                // enumerator after the dictionary changes throws.
                presetItem.Remove(enumerater.Current.Key);
                break;
            }
        }
    }

    /// <summary>
    /// Creates the preset if it does not exist yet and replaces whatever was in the slot. Returns
    /// the replaced item, or null when the slot was empty.
    /// </summary>
    public KItem Equip(eITEM_SLOT slot, KItem item)
    {
        Dictionary<eITEM_SLOT, KItem> presetItem;

        if (!m_presets.TryGetValue(item.m_presetIndex, out presetItem))
        {
            presetItem = new Dictionary<eITEM_SLOT, KItem>();
            m_presets.Add(item.m_presetIndex, presetItem);
        }

        KItem prevItem = null;
        if ( presetItem.TryGetValue(slot, out prevItem))
        {
            presetItem.Remove(slot);
        }

        presetItem.Add(slot, item);

        return prevItem;
    }

    /// <summary>
    /// Checks only the currently selected preset; entries that are null or have no m_data never
    /// count as equipped.
    /// </summary>
    public bool IsEquipedItem(ulong itemID)
    {
        var enumerater = CurrentEquipItems.GetEnumerator();

        while ( enumerater.MoveNext())
        {
            KItem opItem = enumerater.Current.Value;
            if (opItem == null)
                continue;

            if (opItem.m_data == null)
                continue;

            if ( opItem.m_ID == itemID)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Returns false for any ID; IsEquipRune is the check that searches m_equipRuneItems.
    /// </summary>
    public bool IsEquipRuneItem(ulong itemID)
    {
        return false;
    }

    /// <summary>
    /// Returns null when the current preset has no weapon slot entry.
    /// </summary>
    public KItem GetEquipWeaponItem()
    {
        KItem weaponItem;
        CurrentEquipItems.TryGetValue(eITEM_SLOT.WEAPON, out weaponItem);
        return weaponItem;
    }

    public KItem GetEquipWingItem()
    {
        KItem wingItem;
        CurrentEquipItems.TryGetValue(eITEM_SLOT.WING, out wingItem);
        return wingItem;
    }

    /// <summary>
    /// Returns null when the preset is missing or holds no item with that ID.
    /// </summary>
    public KItem GetPresetItem(int presetIdx, ulong itemID)
    {
        Dictionary<eITEM_SLOT, KItem> preset;

        if (m_presets.TryGetValue(presetIdx, out preset))
        {
            var enumerater = preset.GetEnumerator();

            while( enumerater.MoveNext())
            {
                KItem opItem = enumerater.Current.Value;
                if ( opItem.m_ID == itemID)
                {
                    return opItem;
                }
            }
        }

        return null;
    }

    // 모든 장착아이템에서 아이템 검색
    public KItem GetEquipItem(ulong itemID)
    {
        KItem _opItem = null;
        var enumerater = CurrentEquipItems.GetEnumerator();

        while (enumerater.MoveNext())
        {
            _opItem = enumerater.Current.Value;
            if (_opItem.m_ID == itemID)
            {
                return _opItem;
            }

        }

        for ( int index = 0; index < m_equipRuneItems.Count; ++ index)
        {
            _opItem = m_equipRuneItems[index];
            if ( _opItem.m_ID == itemID)
            {
                return _opItem;
            }
        }

        return null;
    }

    /// <summary>
    /// Counts current-preset items whose data set index equals setIndex; items without m_data are
    /// skipped.
    /// </summary>
    public int	   GetEquipSetItemCount(int setIndex, int itemIndex)
    {
        var enumerater = CurrentEquipItems.GetEnumerator();

        int eqiupCount = 0;
        while (enumerater.MoveNext())
        {
            KItem opItem = enumerater.Current.Value;

            if (opItem.m_data == null)
                continue;

            if ( opItem.m_data.m_setIndex == setIndex )
            {
                eqiupCount += 1;
            }
        }
        
        return eqiupCount;
    }

    // 경험치 획득
    public void AddExp(long exp)
    {
        KChampion opChampion = KMonoSingletonGeneratable<KActorManager>.Instance.Chamion;
        // The champion's own exp bonus always applies; the other boosts apply only in the GAME and
        // LEVELDUNGEON scenes.
        float percent = opChampion.Ablility.m_expBonus;

        var sceneType = KMonoSingletonGeneratable<KSceneManager>.Instance.GetCurrentSceneType();
        if (sceneType == eSCENE_TYPE.GAME || KMonoSingletonGeneratable<KSceneManager>.Instance.GetCurrentSceneType() == eSCENE_TYPE.LEVELDUNGEON)
        {
            // Package multipliers count only when above 1. For example, a bonus of 10 with the 2x
            // flag and a blessed floor sums to 10 + 100 + 200 = 310.
            if(1 < opChampion.Ablility.m_packageMultipleExp)
            {
                percent += opChampion.Ablility.m_packageMultipleExp;
            }

            if (1 < opChampion.Ablility.m_packageMultipleExpGold)
            {
                percent += opChampion.Ablility.m_packageMultipleExpGold;
            }

            if (KMonoSingletonGeneratable<KMy>.Instance.User.IsBonusExp2())
            {
                percent += 100;
            }

            if (KMonoSingletonGeneratable<KMy>.Instance.User.IsBonusExp3())
            {
                percent += 200;
            }

            if(KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_currentFloorBlessing)
            {
                percent += 200;
            }
        }

        exp += KUtil.GetPercentValue(exp, percent);

        exp = Mathf.CeilToInt(exp);

        m_totalExp += exp;
        m_floorGainExp += exp;

        // At or past the cap, exp is still added above, but there is no level check and no level
        // UI update.
        if (m_level >= DEFINE.DUGEON_MAX_FLOOR)
            return;

        int isLevelUp = 0;

        long targetExp = KMonoSingletonGeneratable<KDataManager>.Instance.GetExp(m_level);

        // Loops so one large gain can cross several thresholds, reading each next threshold after
        // the level increases.
        while (targetExp <= m_totalExp)
        {
            isLevelUp++;
            ++m_level;

            targetExp = KMonoSingletonGeneratable<KDataManager>.Instance.GetExp(m_level);

        }

        // LevelUp runs once, for the final level, however many levels were gained.
        if (isLevelUp > 0)
            LevelUp();


        KMonoSingletonGeneratable<KGUI>.Instance.GameWindow.UpdateLevel();
    }


    public void LevelUp()
    {
        // Only str, vit and int come from the level table; dex is left as it was.
        KStatLevel statData = KMonoSingletonGeneratable<KDataManager>.Instance.GetStatByLevel(m_level);
        KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_status.m_str = statData.m_str;
        KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_status.m_vit = statData.m_vit;
        KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_status.m_int = statData.m_int;

        KMonoSingletonGeneratable<KActorManager>.Instance.Chamion.ApplyStatus();

        KChampion opChampion = KMonoSingletonGeneratable<KActorManager>.Instance.Chamion;
        opChampion.Ablility.m_level = m_level;
        // HP and MP are refilled to their maximums after ApplyStatus recomputes the stats.
        opChampion.Ablility.m_HP = opChampion.Ablility.m_maxHP;
        opChampion.Ablility.m_MP = opChampion.Ablility.m_maxMP;
        opChampion.Ablility.m_packageMultipleExp = KMonoSingletonGeneratable<KPackageManager>.Instance.GetExpBuffValueByGrow();

        KMonoSingletonGeneratable<KGUI>.Instance.GameWindow.UpdateHP();
        KMonoSingletonGeneratable<KGUI>.Instance.GameWindow.UpdateMP();

        opChampion.Avatar.SetHpbarValue(opChampion.Ablility.HpRate);
        opChampion.Avatar.SetMpbarValue(opChampion.Ablility.MpRate);

        KMonoSingletonGeneratable<KVisualFxManager>.Instance.CreateVisualFx(opChampion.gameObject, "vfx/kvfx_levelup_0001", "root", Vector3.zero);
        KMonoSingletonGeneratable<KSoundManager>.Instance.PlaySoundFx("kfx_lvup_0001");
        KMonoSingletonGeneratable<KGUI>.Instance.AddSimpleMessage(KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(260), KString.Format("{0} {1}", KMonoSingletonGeneratable<KLanguageManager>.Instance.GetUiText(110), m_level));
    }

    public void ClearMonsterKillInfo()
    {
        m_monsterKillInfo.m_monsterKill = 0;
        m_monsterKillInfo.m_championMonsterKill = 0;
        m_monsterKillInfo.m_epicMonsterKill = 0;
        m_monsterKillInfo.m_bossMonsterKill = 0;
    }

    public void KillBoss()
    {
        m_monsterKillInfo.m_bossMonsterKill += 1;
    }

    /// <summary>
    /// SPECIAL and EPIC have their own counters, and every other grade counts as a normal kill;
    /// bosses are counted only through KillBoss.
    /// </summary>
    public void KillMonster(eUNIT_GRADE grade)
    {
        switch (grade)
        {
            case eUNIT_GRADE.SPECIAL: m_monsterKillInfo.m_championMonsterKill += 1; break;
            case eUNIT_GRADE.EPIC: m_monsterKillInfo.m_epicMonsterKill += 1; break;
            default: m_monsterKillInfo.m_monsterKill += 1; break;
        }
    }

    public bool IsEquipRune(ulong itemID)
    {
        for (int i = 0; i < m_equipRuneItems.Count; ++i)
        {
            KItem opItem = m_equipRuneItems[i];
            if (opItem.m_ID == itemID)
            {
                return true;
            }
        }

        return false;
    }

    // 장착중인 룬에 이 아이템을 추가한다.
    public void	AddEquipRuneItem(KItem runeItem)
    {
        for ( int index = 0; index < m_equipRuneItems.Count; ++index )
        {
            KItem opItem = m_equipRuneItems[index];
            if ( opItem.m_ID == runeItem.m_ID)
            {
                m_equipRuneItems[index] = runeItem;
                return;
            }
        }

        m_equipRuneItems.Add(runeItem);
    }

    /// <summary>
    /// Removes the first rune with that ID; an unknown ID changes nothing.
    /// </summary>
    public void RemoveEquipRuneItem(ulong itemID)
    {
        for (int index = 0; index < m_equipRuneItems.Count; ++index)
        {
            KItem opItem = m_equipRuneItems[index];
            if (opItem.m_ID == itemID)
            {
                m_equipRuneItems.Remove(opItem);
                return;
            }
        }
    }

    /// <summary>
    /// Returns a new list holding the mercenaries with a positive equip slot.
    /// </summary>
    public List<TypeDefine.W2MercenaryInfo> GetEquipMercenaryList()
    {
        List<TypeDefine.W2MercenaryInfo> list = new List<TypeDefine.W2MercenaryInfo>();
        for(int i=0;i<m_mercenarys.Count;i++)
        {
            TypeDefine.W2MercenaryInfo info = m_mercenarys[i];
            if (info.m_equipSlot > 0)
            {
                list.Add(info);
            }
        }

        return list;
    }

    /// <summary>
    /// The list is new, but it holds the same mercenary objects, so changes to an element show in
    /// m_mercenarys.
    /// </summary>
    public List<TypeDefine.W2MercenaryInfo> GetAllMercenaryList()
    {
        List<TypeDefine.W2MercenaryInfo> list = new List<TypeDefine.W2MercenaryInfo>();
        for (int i = 0; i < m_mercenarys.Count; i++)
        {
            TypeDefine.W2MercenaryInfo info = m_mercenarys[i];
           
            list.Add(info);
        }

        return list;
    }

    public TypeDefine.W2MercenaryInfo GetMercenaryInfo(ulong mercenaryId)
    {
        for (int i = 0; i < m_mercenarys.Count; i++)
        {
            TypeDefine.W2MercenaryInfo info = m_mercenarys[i];
            if (mercenaryId == info.m_mercenaryId)
                return info;
        }
         
            
        
        return null;
    }

    public TypeDefine.W2MercenaryInfo GetEquipMercenaryInfo(int equipSlot)
    {
        for (int i = 0; i < m_mercenarys.Count; i++)
        {
            TypeDefine.W2MercenaryInfo info = m_mercenarys[i];
            if (equipSlot == info.m_equipSlot)
                return info;
        }

        return null;
    }

    //현재 장착중인 날먹이 캐릭터를 구함
    public TypeDefine.W2MercenaryInfo GetEquipBattleMercenaryInfo()
    {
        for (int i = 0; i < m_mercenarys.Count; i++)
        {
            TypeDefine.W2MercenaryInfo info = m_mercenarys[i];
            if (info.m_equipSlot == 2)
                return info;
        }

        return null;
    }

    public bool IsEquipCat()
    {

        for (int i = 0; i < m_mercenarys.Count; i++)
        {
            TypeDefine.W2MercenaryInfo info = m_mercenarys[i];
            // True only for unit index 1001 in slot 1.
            if (info.m_unitIndex == 1001 && info.m_equipSlot == 1)
                return true;
        }

        return false;
    }

    public bool IsEquipRedDragon()
    {

        for (int i = 0; i < m_mercenarys.Count; i++)
        {
            TypeDefine.W2MercenaryInfo info = m_mercenarys[i];
            // Any nonzero slot counts for unit index 1001's neighbour 1002, unlike the slot-1 test
            // in IsEquipCat.
            if (info.m_unitIndex == 1002 && info.m_equipSlot != 0)
                return true;
        }

        return false;
    }

    /// <summary>
    /// Sends an equip request for the first unit-1001 entry only when it is unequipped; local state
    /// is not changed here.
    /// </summary>
    public void EquipCat()
    {
        for (int i = 0; i < m_mercenarys.Count; i++)
        {
            TypeDefine.W2MercenaryInfo info = m_mercenarys[i];
            if (info.m_unitIndex == 1001)
            {
                if (info.m_equipSlot == 0)
                    KMonoSingletonGeneratable<KNetwork>.Instance.REQ_EQUIP_PET(1, info.m_mercenaryId);
                // Stops at the first unit-1001 entry whether or not a request was sent.
                break;
            }
        }
    }

    /// <summary>
    /// Updates the matching entry in place, copying four fields, or appends the new record when the
    /// ID is absent.
    /// </summary>
    public void AddMercenaryInfo(TypeDefine.W2MercenaryInfo info)
    {
        for (int i = 0; i < m_mercenarys.Count; i++)
        {
            TypeDefine.W2MercenaryInfo _info = m_mercenarys[i];
            if (_info.m_mercenaryId == info.m_mercenaryId)
            {
                _info.m_unitIndex = info.m_unitIndex;
                _info.m_nickName = info.m_nickName;
                _info.m_level = info.m_level;
                _info.m_equipSlot = info.m_equipSlot;
                
                return;
            }
        }

        m_mercenarys.Add(info);
    }

}
