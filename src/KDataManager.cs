/*
 * Loads the game's binary data tables from Resources and answers lookups over them. Load awaits
 * LoadAssetWithLoopCallback once per file; that coroutine puts the file's bytes in
 * m_currentByteArray, reads a row count and calls one DoLoop method per row. Each DoLoop method
 * reads its columns in order through the AtOffset readers, which all move the shared cursor
 * m_offset. Files that start with the marker IsExistBOM checks also carry a key and an HMAC-MD5
 * digest after the rows, and the digest is checked against the bytes before it. The Get and Is
 * methods then read the filled tables by key, by linear scan or at random.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// Every table and all parsing state are instance fields of this one object. One file must
/// therefore finish parsing before the next starts, and Load keeps to that by awaiting each file in
/// turn.
/// </summary>
public class KDataManager : KMonoSingletonGeneratable<KDataManager>
{
    /// <summary>
    /// Filled from LANG_KIND in file order. The row's index column is read and dropped, so a
    /// language name's position here is its row position.
    /// </summary>
    public List<string> m_languageKindTable = new List<string>();

    /// <summary>
    /// Holds the LANG_NOTICE texts. The outer key is (int)eMULTI_LANG for the four languages the
    /// loader reads, and the inner key is the row index. The four inner dictionaries are created on
    /// the first row, so the outer dictionary stays empty if the file is absent or has no rows.
    /// </summary>
    public Dictionary<int, Dictionary<int, string>> m_languageTable = new Dictionary<int, Dictionary<int, string>>();

    /// <summary>
    /// Holds the LANG_UI texts in the same two-level shape; GetIndexUiLanguageByText searches its
    /// English dictionary.
    /// </summary>
    public Dictionary<int, Dictionary<int, string>> m_uiLanguageTable = new Dictionary<int, Dictionary<int, string>>();

    /// <summary>
    /// Holds the LANG_ITEM texts in the same two-level shape.
    /// </summary>
    public Dictionary<int, Dictionary<int, string>> m_itemLanguageTable = new Dictionary<int, Dictionary<int, string>>();

    /// <summary>
    /// Holds the LANG_ITEM_DESC texts in the same two-level shape.
    /// </summary>
    public Dictionary<int, Dictionary<int, string>> m_itemDescLanguageTable = new Dictionary<int, Dictionary<int, string>>();

    /// <summary>
    /// Holds the LANG_MONSTERS texts in the same two-level shape.
    /// </summary>
    public Dictionary<int, Dictionary<int, string>> m_monsterLanguageTable = new Dictionary<int, Dictionary<int, string>>();

    /// <summary>
    /// Holds the LANG_OPTION texts. The inner key is the option type parsed from the row, not a
    /// number.
    /// </summary>
    public Dictionary<int, Dictionary<eOPTION_TYPE, string>> m_optionLanguageTable = new Dictionary<int, Dictionary<eOPTION_TYPE, string>>();

    /// <summary>
    /// Holds the LANG_TUTORIAL texts in the same two-level shape.
    /// </summary>
    public Dictionary<int, Dictionary<int, string>> m_tutorialLanguageTable = new Dictionary<int, Dictionary<int, string>>();

    /// <summary>
    /// Holds the LANG_SERVER texts in the same two-level shape.
    /// </summary>
    public Dictionary<int, Dictionary<int, string>> m_serverLanguageTable = new Dictionary<int, Dictionary<int, string>>();

    /// <summary>
    /// Created and filled by DoLoopLevelTable, with one entry per level holding three mastery
    /// weights and the gold and stone enchant prices. It stays null until LEVELTABLE has a row, as
    /// does every other table built lazily on a file's first row.
    /// </summary>
    private Dictionary<int, KEnchantData> m_enchantDatas;

    /// <summary>
    /// Per-level enemy attack, HP and defense values from LEVELTABLE, all read as 64-bit integers.
    /// </summary>
    private Dictionary<int, KEnemyAbilityByLevel> m_enemyAbilitys;

    /// <summary>
    /// Champion rows from UNIT_CHAMP keyed by m_index; when an index repeats, the first row is
    /// kept.
    /// </summary>
    private Dictionary<int, KChampData> m_champDatas;

    /// <summary>
    /// Monster rows from UNIT_MONSTERTABLE keyed by m_index; when an index repeats, the first row
    /// is kept.
    /// </summary>
    public Dictionary<int, KUnitData> m_monDatas;

    /// <summary>
    /// Pet rows from UNIT_PET keyed by m_index; when an index repeats, the first row is kept.
    /// </summary>
    public Dictionary<int, KPetData> m_petDatas;

    /// <summary>
    /// Mercenary level-up costs from LEVELTABLE keyed by level; m_levelIndex repeats the key.
    /// </summary>
    public Dictionary<int, KMercenaryGrowData> m_mercenaryGrowDatas;

    /// <summary>
    /// Keyed by m_grade from BALANCE_MON. GetBalanceMonDataByLevel turns a level into a grade by
    /// dividing it by 50.
    /// </summary>
    private Dictionary<int, KBalanceMonData> m_balanceMonDatas;

    /// <summary>
    /// Unit groups from MON_GROUP; each key holds every row with that group index, in file order.
    /// Both group getters compute keys in 1..Count, so they only find lists when the group indexes
    /// run from 1 without gaps.
    /// </summary>
    private Dictionary<int, List<KUnitGroupData>> m_unitGroupDatas;

    /// <summary>
    /// Buff rows from BUFF keyed by m_index; when an index repeats, the first row is kept.
    /// </summary>
    public Dictionary<int, KBuffData> m_buffDatas;

    /// <summary>
    /// Option rows grouped by option type and then keyed by index. Each row here is the same object
    /// that m_options holds under its index.
    /// </summary>
    public Dictionary<eOPTION_TYPE, Dictionary<int, KOptionData>> m_optionDatas;

    /// <summary>
    /// ITEM_DROP rows in file order with no duplicate check, so the by-index and by-type scans
    /// return the first match.
    /// </summary>
    public List<KDropItemData> m_dropItemDatas;

    /// <summary>
    /// Every weapon, armor, accessory, consumable, rune-alphabet and rune row, keyed by item index.
    /// Only the weapon, armor and accessory loaders create this dictionary, so one of those files
    /// must load before the other item files. Indexes are shared across all six files, and the
    /// first row loaded with an index wins.
    /// </summary>
    private Dictionary<int, KItemData> m_itemDatas;

    /// <summary>
    /// Rows from ITEM_CONSUMABLE and ITEM_RUNEALPHABET in load order; GetConsumableItemData
    /// searches it linearly.
    /// </summary>
    private List<KItemData> m_consumableItemDatas;

    /// <summary>
    /// Costume rows from ITEM_COSTUME in file order, kept even when an index repeats.
    /// </summary>
    public List<KCostumeItemData> m_costumeItemDatas;

    /// <summary>
    /// Holds only ITEM_RUNEALPHABET rows, each a KRuneAlphabetItemData, which the casts in
    /// GetRuneAlphabetData rely on.
    /// </summary>
    private List<KItemData> m_runeWordDatas;

    /// <summary>
    /// Weapon, armor, accessory and rune rows that passed the duplicate check; the parameterless
    /// GetRandomItemData picks from it uniformly.
    /// </summary>
    private List<KItemData> m_itemAll;

    /// <summary>
    /// ITEM_RANDOMBOX rows in file order. GetRandomBoxItemData takes the first row whose
    /// m_min..m_max range holds its roll.
    /// </summary>
    private List<KItemRandomBoxData> m_itemRandomTable;

    /// <summary>
    /// Set rows from ITEM_SET keyed by m_index; when an index repeats, the first row is kept.
    /// </summary>
    private Dictionary<int, KItemSetData> m_itemSetDatas;

    /// <summary>
    /// Animation file names per unit index from ANI_CHAMP, in file order; the action name column is
    /// not kept.
    /// </summary>
    private Dictionary<int, List<string>> m_animationDatas;

    /// <summary>
    /// Experience per level from LEVELTABLE, read as a 64-bit value and returned by GetExp.
    /// </summary>
    private Dictionary<int, long> m_expDatas;

    /// <summary>
    /// Per-level monster experience from LEVELTABLE; its entry count is what GetMaxLevelTableCount
    /// reports.
    /// </summary>
    private Dictionary<int, int> m_enemyExpTable;

    /// <summary>
    /// Map rows from MAP, with floors missing from the file filled in by copies of the previous
    /// row; GetMapData scans it by floor.
    /// </summary>
    private List<KMapData> m_mapDatas;

    /// <summary>
    /// Challenge tower rows keyed by floor; a repeated floor makes Add throw ArgumentException.
    /// </summary>
    private Dictionary<int, KTowerData> m_towerDatas;

    /// <summary>
    /// CHALLENGETOWERREWARD rows in file order, each with four item and count pairs kept as read.
    /// </summary>
    public List<KTowerRewardData> m_towerRewardTable;

    /// <summary>
    /// Language indexes of the tips from TIP; the tip's own index column is dropped.
    /// </summary>
    private List<int> m_tips;

    /// <summary>
    /// KICKCODE map from code index to language index; a repeated code index makes Add throw.
    /// </summary>
    private Dictionary<int, int> m_kickcodes;

    /// <summary>
    /// CLIMBINGREWARDITEM rows in file order.
    /// </summary>
    public List<KClimbingRewardData> m_climbingRewardDatas;

    /// <summary>
    /// SHOPRANDOMITEM rows in file order, searched linearly by GetGambleData.
    /// </summary>
    public List<KGambleData> m_gambleDatas;

    /// <summary>
    /// Substrings from SLANG_ID; IsSlangID flags a name that contains any of them.
    /// </summary>
    public List<string> m_slangIdTable;

    /// <summary>
    /// Substrings from SLANG_CHAT, used the same way by IsSlangChat.
    /// </summary>
    public List<string> m_slangChatTable;

    /// <summary>
    /// SHOPMILEAGE rows keyed by m_index; when an index repeats, the first row is kept.
    /// </summary>
    public Dictionary<int, KShopData> m_pointShopDatas;

    /// <summary>
    /// SHOP rows keyed by m_index; when an index repeats, the first row is kept.
    /// GetShopIndexByProductID searches this table before the package table.
    /// </summary>
    public Dictionary<int, KShopData> m_shopDatas;

    /// <summary>
    /// INVENTORYSLOTSHOP rows keyed by m_index; when an index repeats, the first row is kept.
    /// </summary>
    public Dictionary<int, KSlotShopData> m_slotShopDatas;

    /// <summary>
    /// SHOPPACKAGE rows. The index is stored as uint on the row and cast to int for the key.
    /// </summary>
    public Dictionary<int, KPackageData> m_packageTable;

    /// <summary>
    /// RUNESLOTTYPE rows in file order.
    /// </summary>
    public List<KRuneSlotData> m_runeSlotTable = new List<KRuneSlotData>();

    /// <summary>
    /// GUILDDUNGEONLEVEL rows keyed by dungeon level; a repeated level makes Add throw.
    /// </summary>
    private Dictionary<int, KGuildDungeonData> m_guildDungeonTable = new Dictionary<int, KGuildDungeonData>();

    /// <summary>
    /// GuildHolyItemBuff rows in file order. The two buff lookups treat this order as ascending
    /// buff points: one scans backward for the highest threshold reached, the other scans forward
    /// for the next threshold.
    /// </summary>
    private List<KGuildHolyItemBuffData> m_guildHolyItemBuffTable = new List<KGuildHolyItemBuffData>();

    /// <summary>
    /// EVENTATTENDANCE rows keyed by m_index; a repeated index makes Add throw.
    /// </summary>
    private Dictionary<int, KAccumRewardData> m_accumRewardTable = new Dictionary<int, KAccumRewardData>();

    /// <summary>
    /// Str, vit and int per level from LEVELTABLE.
    /// </summary>
    private Dictionary<int, KStatLevel> m_statLevels = new Dictionary<int, KStatLevel>();

    /// <summary>
    /// Item level-up price per level from LEVELTABLE, read by GetPriceItemGlow.
    /// </summary>
    private Dictionary<int, int> m_itemLevelupPriceTable = new Dictionary<int, int>();

    /// <summary>
    /// Per-level armor, accessory, weapon and option values from LEVELTABLE.
    /// </summary>
    private Dictionary<int, KPerformanceData> m_performanceTable = new Dictionary<int, KPerformanceData>();

    /// <summary>
    /// LEVEL_DUNGEON rows in file order; GetLevelDungeonData reads this list with a 1-based index.
    /// </summary>
    public List<KLevelDungeonData> m_levelDungeonTable = new List<KLevelDungeonData>();

    /// <summary>
    /// Every option row keyed by index, whatever its type. A later row whose index is already here
    /// under another type makes Add throw.
    /// </summary>
    public Dictionary<int, KOptionData> m_options = new Dictionary<int, KOptionData>();

    /// <summary>
    /// ITEM_ENCHANT rows keyed by level; a repeated level makes Add throw.
    /// </summary>
    private Dictionary<int, KItemEnchant> m_itemEnchantTable = new Dictionary<int, KItemEnchant>();

    /// <summary>
    /// RARE-class weapon, armor and accessory rows grouped by item type; GetRandomItemData draws
    /// RARE items from this pool.
    /// </summary>
    private Dictionary<eITEM_TYPE, List<KItemData>> m_itemTable = new Dictionary<eITEM_TYPE, List<KItemData>>();

    /// <summary>
    /// LEGEND-class weapon, armor and accessory rows grouped by item type, used as a pool by
    /// GetRandomItemData.
    /// </summary>
    private Dictionary<eITEM_TYPE, List<KItemData>> m_legendItemTable = new Dictionary<eITEM_TYPE, List<KItemData>>();

    /// <summary>
    /// SET-class weapon, armor and accessory rows grouped by item type, used as a pool by
    /// GetRandomItemData.
    /// </summary>
    private Dictionary<eITEM_TYPE, List<KItemData>> m_setItemTable = new Dictionary<eITEM_TYPE, List<KItemData>>();

    /// <summary>
    /// PVPREWARD rows in file order, each with four item and count pairs.
    /// </summary>
    public List<KChallengeRewardData> m_challengeRewardTable = new List<KChallengeRewardData>();

    /// <summary>
    /// Achievement rows grouped by type in file order; GetAchievementData treats that order as the
    /// tier order.
    /// </summary>
    private Dictionary<eACHIEVEMENT_TYPE, List<KAchievement>> m_achievementTable = new Dictionary<eACHIEVEMENT_TYPE, List<KAchievement>>();

    /// <summary>
    /// QUEST rows in file order, scanned by GetQuestData.
    /// </summary>
    private List<KQuest> m_questTable = new List<KQuest>();

    /// <summary>
    /// Holds the first achievement row of each type, added when that type's list is created.
    /// </summary>
    public List<KAchievement> m_baseAchievement = new List<KAchievement>();

    /// <summary>
    /// RUNECOMBINATIONTABLE rows keyed by m_index; a repeated index makes Add throw.
    /// </summary>
    public Dictionary<int, KRunewordData> m_runewordTable = new Dictionary<int, KRunewordData>();

    /// <summary>
    /// RUNEITEMCOMBINATIONTABLE rows keyed by m_index; IsPossibleRuneItem scans all of them.
    /// </summary>
    public Dictionary<int, KRuneCombinationItemData> m_runeCombinationItemTable = new Dictionary<int, KRuneCombinationItemData>();

    /// <summary>
    /// BUFFPOINTTABLE rows in file order.
    /// </summary>
    public List<KMileageBuffData> m_mileageBuffTable = new List<KMileageBuffData>();

    /// <summary>
    /// HOLY_PACKAGES rows in file order.
    /// </summary>
    public List<KHolyPackageData> m_holyPackageDataTable = new List<KHolyPackageData>();

    public List<List<KHolyQuestItemData>> m_holyQuestItemDataTable = new List<List<KHolyQuestItemData>>();

    /// <summary>
    /// HOLY_BUFFS rows in file order, scanned by GetHolyBuffData.
    /// </summary>
    public List<KHolyBuffData> m_holyBuffTable = new List<KHolyBuffData>();

    /// <summary>
    /// HOLY_ITEMS rows in file order, scanned by GetHolyItemData.
    /// </summary>
    public List<KHolyItemData> m_holyItemDataTable = new List<KHolyItemData>();

    /// <summary>
    /// Package reward rows keyed by their package index. Seven different files feed this one table,
    /// so rows for one package from several files collect in one list.
    /// </summary>
    public Dictionary<int, List<KPackageRewardData>> m_packageRewardTable = new Dictionary<int, List<KPackageRewardData>>();

    /// <summary>
    /// HELP rows grouped by their key, in file order.
    /// </summary>
    public Dictionary<int, List<KHelpData>> m_helpTable = new Dictionary<int, List<KHelpData>>();

    /// <summary>
    /// ASSISTBUFF rows keyed by m_index; a repeated index makes Add throw.
    /// </summary>
    public Dictionary<int, KAssistBuffData> m_assistBuffTable = new Dictionary<int, KAssistBuffData>();

    /// <summary>
    /// Resources path pattern. LoadTextAsset fills in the file name, so ITEM_WEAPON is loaded from
    /// data/ITEM_WEAPON.
    /// </summary>
    private const string PATH_DATA = "data/{0}";

    /// <summary>
    /// Three-byte marker that IsExistBOM compares with a file's first bytes. In a file that starts
    /// with it, the marker is skipped before the row count and the digest trailer is checked after
    /// the rows. A file without it is parsed from byte zero with no check.
    /// </summary>
    public static readonly byte[] m_bombomShakeItShakeIt = new byte[3]
    {
        239,
        187,
        191
    };

    /// <summary>
    /// Decodes the string columns in BytesToStr. It is built with default settings, so invalid byte
    /// sequences decode to replacement characters instead of throwing.
    /// </summary>
    private UTF8Encoding m_encoding = new UTF8Encoding();

    /// <summary>
    /// Created from the key of the first signed file and reused for every later signed file, whose
    /// own key bytes are skipped unread.
    /// </summary>
    private HMACMD5 m_HMACMD5;

    /// <summary>
    /// Key length taken from the first signed file. Every later signed file is stepped through with
    /// this same length.
    /// </summary>
    private int m_keyBytesLength;

    /// <summary>
    /// Read cursor into m_currentByteArray, shared by every AtOffset reader and every DoLoop
    /// method. LoadTextAsset resets it to zero for each file, and each reader moves it past what it
    /// read. A row's columns must therefore be read in exactly the file's order, each with its
    /// stored width.
    /// </summary>
    private int m_offset;

    /// <summary>
    /// Bytes of the file being parsed, or null when the last LoadTextAsset call found no asset.
    /// </summary>
    private byte[] m_currentByteArray;

    /// <summary>
    /// Name of the file being parsed; it is formatted into the corruption message boxes.
    /// </summary>
    public string m_currentFilename;

    /// <summary>
    /// Set at the end of Load or by LoadSync. Once it is true, Load returns at once.
    /// </summary>
    private bool m_isLoaded;

    /// <summary>
    /// Optional callback that runs after a file's rows and digest check.
    /// </summary>
    private delegate void OnEnd();

    /// <summary>
    /// Per-row callback. It receives the row's position and the file's row count, and reads that
    /// row's columns starting at m_offset.
    /// </summary>
    private delegate void OnLoop(int index, int totalCount);

    /// <summary>
    /// Only sets m_isLoaded and reads no file. After this call Load does nothing, and the tables
    /// keep whatever they already hold.
    /// </summary>
    public void LoadSync()
    {
        if (m_isLoaded)
            return;
        m_isLoaded = true;
    }

    /// <summary>
    /// Reads one HELP row: a key, a title, a language index, an image name, and four description
    /// strings placed in slots 0, 1, 3 and 4. Rows sharing a key are appended to one list in file
    /// order, and GetHelpDataGroup returns that list.
    /// </summary>
    private void DoLoopHelp(int position, int totalCount)
    {
        KHelpData data = new KHelpData();
        int _key = IntAtOffset(ref m_offset);
        data.m_title = StringAtOffset(ref m_offset);
        data.m_langIdx = IntAtOffset(ref m_offset); // 해설 인덱스
        data.m_imageName = StringAtOffset(ref m_offset);

        data.m_descriptions[0] = StringAtOffset(ref m_offset);
        data.m_descriptions[1] = StringAtOffset(ref m_offset);
        data.m_descriptions[3] = StringAtOffset(ref m_offset);
        data.m_descriptions[4] = StringAtOffset(ref m_offset);

        List<KHelpData> helpDatas;
        if (m_helpTable.TryGetValue(_key, out helpDatas) == false)
        {
            helpDatas = new List<KHelpData>();
            m_helpTable.Add(_key, helpDatas);
        }

        helpDatas.Add(data);
    }
    /// <summary>
    /// Reads one SHOPMILEAGE row, which has the same columns as a SHOP row. Every column is read
    /// before the duplicate check, so m_offset stays aligned for the next row even when this row is
    /// dropped.
    /// </summary>
    private void DoLoopPointShop(int position, int totalCount)
    {
        if (m_pointShopDatas == null)
        {
            m_pointShopDatas = new Dictionary<int, KShopData>();
        }

        KShopData data = new KShopData();

        data.m_index = IntAtOffset(ref m_offset);
        data.m_name = StringAtOffset(ref m_offset);
        data.m_langIdx = IntAtOffset(ref m_offset);
        data.m_imageName = StringAtOffset(ref m_offset);
        data.m_description = StringAtOffset(ref m_offset);
        int buyPossibleCount = IntAtOffset(ref m_offset);
        data.m_itemIndex = IntAtOffset(ref m_offset);
        data.m_itemCount = IntAtOffset(ref m_offset);
        data.m_bonusItemIndex = IntAtOffset(ref m_offset);
        data.m_bonusItemCount = IntAtOffset(ref m_offset);
        data.m_packageIndex = IntAtOffset(ref m_offset);
        data.m_buyPossibleCount = IntAtOffset(ref m_offset);
        data.m_priceType = IntAtOffset(ref m_offset);
        data.m_priceCount = IntAtOffset(ref m_offset);

        // The product id is the last column joined to "g" by the "{0}_{1}" pattern, so a stored id
        // abc becomes abc_g. The product-id lookups compare against this joined form.
        data.m_productID = KString.Format("{0}_{1}", StringAtOffset(ref m_offset), "g");

        if (m_pointShopDatas.ContainsKey(data.m_index) == false)
            m_pointShopDatas.Add(data.m_index, data);
    }
    /// <summary>
    /// Reads one SHOP row with the same columns and handling as DoLoopPointShop, storing it in
    /// m_shopDatas.
    /// </summary>
    private void DoLoopShop(int position, int totalCount)
    {
        if (m_shopDatas == null)
        {
            m_shopDatas = new Dictionary<int, KShopData>();
        }

        KShopData data = new KShopData();

        data.m_index = IntAtOffset(ref m_offset);
        data.m_name = StringAtOffset(ref m_offset);
        data.m_langIdx = IntAtOffset(ref m_offset);
        data.m_imageName = StringAtOffset(ref m_offset);
        data.m_description = StringAtOffset(ref m_offset);
        int buyPossibleCount = IntAtOffset(ref m_offset);
        data.m_itemIndex = IntAtOffset(ref m_offset);
        data.m_itemCount = IntAtOffset(ref m_offset);
        data.m_bonusItemIndex = IntAtOffset(ref m_offset);
        data.m_bonusItemCount = IntAtOffset(ref m_offset);
        data.m_packageIndex = IntAtOffset(ref m_offset);
        data.m_buyPossibleCount = IntAtOffset(ref m_offset);
        data.m_priceType = IntAtOffset(ref m_offset);
        data.m_priceCount = IntAtOffset(ref m_offset);

        data.m_productID = KString.Format("{0}_{1}", StringAtOffset(ref m_offset), "g");

        if (m_shopDatas.ContainsKey(data.m_index) == false)
            m_shopDatas.Add(data.m_index, data);
    }
    /// <summary>
    /// Reads one INVENTORYSLOTSHOP row of seven columns. A repeated index is read in full and then
    /// dropped.
    /// </summary>
    private void DoLoopSlotShop(int position, int totalCount)
    {
        if (m_slotShopDatas == null)
        {
            m_slotShopDatas = new Dictionary<int, KSlotShopData>();
        }

        KSlotShopData data = new KSlotShopData();

        data.m_index = IntAtOffset(ref m_offset);
        data.m_description = StringAtOffset(ref m_offset);
        data.m_slotType = IntAtOffset(ref m_offset);
        data.m_buyCount = IntAtOffset(ref m_offset);
        data.m_afterCount = IntAtOffset(ref m_offset);
        data.m_priceType = IntAtOffset(ref m_offset);
        data.m_price = IntAtOffset(ref m_offset);

        if (m_slotShopDatas.ContainsKey(data.m_index) == false)
            m_slotShopDatas.Add(data.m_index, data);
    }
    /// <summary>
    /// Sets fileNames to the unit's animation file list, or to null when the unit has no ANI_CHAMP
    /// rows. The list handed out is the table's own instance.
    /// </summary>
    public void GetAnimationDatas(int index, out List<string> fileNames)
    {
        m_animationDatas.TryGetValue(index, out fileNames);
    }

    /// <summary>
    /// Returns null for an unknown index, like the other TryGetValue getters that start from null.
    /// Each of these getters needs its file to have loaded at least one row, because the lazily
    /// created dictionaries are null until then.
    /// </summary>
    public KChampData GetChampData(int index)
    {
        KChampData data = null;
        m_champDatas.TryGetValue(index, out data);
        return data;
    }

    public KUnitData GetMonData(int index)
    {
        KUnitData data = null;
        m_monDatas.TryGetValue(index, out data);
        return data;
    }

    public KPetData GetPetData(int index)
    {
        KPetData data = null;
        m_petDatas.TryGetValue(index, out data);
        return data;
    }

    /// <summary>
    /// Linear scan of the HOLY_ITEMS rows for the first row whose m_idx matches; returns null when
    /// none does.
    /// </summary>
    public KHolyItemData GetHolyItemData(int bookIndex)
    {
        for(int i=0;i<m_holyItemDataTable.Count;++i)
        {
            if (bookIndex == m_holyItemDataTable[i].m_idx)
                return m_holyItemDataTable[i];
        }
        return null;
    }

    /// <summary>
    /// Linear scan for the first HOLY_BUFFS row whose m_idx matches; returns null when none does.
    /// </summary>
    public KHolyBuffData GetHolyBuffData(int buffIndex)
    {
        for (int i = 0; i < m_holyBuffTable.Count; ++i)
        {
            KHolyBuffData data = m_holyBuffTable[i];
            if (data.m_idx == buffIndex)
                return data;
        }
        return null;
    }

    public KMercenaryGrowData GetMercenaryGrowData(int index)
    {
        KMercenaryGrowData data = null;
        m_mercenaryGrowDatas.TryGetValue(index, out data);
        return data;
    }

    /// <summary>
    /// Picks a key uniformly from 1..Count, because the int overload of Range excludes its upper
    /// bound; with four groups the key is 1 to 4. It returns null if that key has no group, which
    /// happens when the group indexes do not run 1..Count.
    /// </summary>
    public List<KUnitGroupData> GetRandomUntiGroupData()
    {
        int key = UnityEngine.Random.Range(1, m_unitGroupDatas.Count + 1);
        List<KUnitGroupData> data = null;
        m_unitGroupDatas.TryGetValue(key, out data);
        return data;
    }

    /// <summary>
    /// Wraps any group index onto the keys 1..Count. With five groups, 7 maps to 2, and 10 maps to
    /// 0 and then to 5. A negative index keeps a negative remainder and finds nothing. MON_GROUP
    /// must have loaded at least one group, since a modulo by zero throws.
    /// </summary>
    public List<KUnitGroupData> GetUnitGroupDatas(int groupIndex)
    {
        int key = groupIndex % m_unitGroupDatas.Count;
        if (key == 0) key = m_unitGroupDatas.Count;
        List<KUnitGroupData> data = null;
        m_unitGroupDatas.TryGetValue(key, out data);
        return data;
    }

    /// <summary>
    /// Integer division puts levels 0–49 in grade 0, 50–99 in grade 1 and level 149 in grade 2.
    /// FloorToInt does not change the quotient, which is already whole. Returns null when no row
    /// has that grade.
    /// </summary>
    public KBalanceMonData GetBalanceMonDataByLevel(int level)
    {
        int key = Mathf.FloorToInt(level / 50);
        KBalanceMonData data = null;
        m_balanceMonDatas.TryGetValue(key, out data);
        return data;
    }

    /// <summary>
    /// Looks the index up in the flat m_options map, so the caller does not need to know the
    /// option's type.
    /// </summary>
    public KOptionData GetOptionData(int index)
    {
        KOptionData data = null;
        m_options.TryGetValue(index, out data);
        return data;
    }

    public KItemSetData GetItemSetData(int index)
    {
        KItemSetData data = null;
        m_itemSetDatas.TryGetValue(index, out data);
        return data;
    }

    /// <summary>
    /// Returns the first ITEM_DROP row with this index in file order, or null.
    /// </summary>
    public KDropItemData GetDropItemDataByIndex(int index)
    {
        for (int i = 0; i < m_dropItemDatas.Count; ++i)
        {
            KDropItemData data = m_dropItemDatas[i];
            if (data.m_index == index)
                return data;
        }

        return null;
    }

    /// <summary>
    /// Returns the first ITEM_DROP row of this item type in file order, or null.
    /// </summary>
    public KDropItemData GetDropItemDataByType(eITEM_TYPE type)
    {
        for (int i = 0; i < m_dropItemDatas.Count; ++i)
        {
            KDropItemData data = m_dropItemDatas[i];
            if (data.m_type == type)
                return data;
        }

        return null;
    }

    /// <summary>
    /// Uniform pick over the drop rows. With exceptConsumable the upper bound drops by one, so the
    /// last row in file order is never picked; with four rows the pick comes from positions 0–2
    /// instead of 0–3. At least one row must be loaded.
    /// </summary>
    public KDropItemData GetRandomDropItemData(bool exceptConsumable = false)
    {
        int randMax = 0;
        if (exceptConsumable)
            randMax = m_dropItemDatas.Count - 1;
        else
            randMax = m_dropItemDatas.Count;
        int randNum = UnityEngine.Random.Range(0, randMax);

        return m_dropItemDatas[randNum] as KDropItemData;
    }

    /// <summary>
    /// Rolls 0–99 and takes the first random-box row whose m_min..m_max range, inclusive at both
    /// ends, holds the roll. With ranges 0–29 and 30–99, a roll of 29 takes the first row and a
    /// roll of 30 the second. The count is one of that row's m_counts slots, picked uniformly. If
    /// no range holds the roll, both ref arguments keep the caller's values.
    /// </summary>
    public void GetRandomBoxItemData(ref KItemData itemData, ref int count)
    {
        int randNum = UnityEngine.Random.Range(0, 100);

        for (int i = 0; i < m_itemRandomTable.Count; ++i)
        {
            KItemRandomBoxData data = m_itemRandomTable[i];
            if (randNum >= data.m_min && randNum <= data.m_max)
            {
                int randCount = UnityEngine.Random.Range(0, data.m_counts.Length);
                itemData = GetItemData(data.m_itemIndex);
                count = data.m_counts[randCount];
                break;
            }
        }
    }

    /// <summary>
    /// Picks uniformly among items of the given class and type whose required level is at most
    /// level; at level 10, an item requiring 10 qualifies and one requiring 11 does not. Only RARE,
    /// LEGEND and SET have pools. Returns null when the class has no pool or the type has no list.
    /// When a list exists, at least one of its items must qualify, because indexing an empty
    /// candidate list throws.
    /// </summary>
    public KItemData GetRandomItemData(eITEM_CLASS itemClass, eITEM_TYPE itemType, int level)
    {
        
        List<KItemData> itemDatas = null;
        List<KItemData> randDatas = new List<KItemData>();
        int checkLevel = level;
        switch (itemClass)
        {
            case eITEM_CLASS.RARE:
                if (m_itemTable.TryGetValue(itemType, out itemDatas) == true)
                {
                    for (int i = 0; i < itemDatas.Count; ++i)
                    {
                        if (checkLevel >= itemDatas[i].m_requireLevel)
                            randDatas.Add(itemDatas[i]);
                    }
                    int randNum = UnityEngine.Random.Range(0, randDatas.Count);
                    return randDatas[randNum];
                }
                break;
            case eITEM_CLASS.LEGEND:
                if (m_legendItemTable.TryGetValue(itemType, out itemDatas) == true)
                {
                    for (int i = 0; i < itemDatas.Count; ++i)
                    {
                        if (checkLevel >= itemDatas[i].m_requireLevel)
                            randDatas.Add(itemDatas[i]);
                    }
                    int randNum = UnityEngine.Random.Range(0, randDatas.Count);
                    return randDatas[randNum];
                }
                break;
            case eITEM_CLASS.SET:
                if (m_setItemTable.TryGetValue(itemType, out itemDatas) == true)
                {
                    for (int i = 0; i < itemDatas.Count; ++i)
                    {
                        if (checkLevel >= itemDatas[i].m_requireLevel)
                            randDatas.Add(itemDatas[i]);
                    }
                    int randNum = UnityEngine.Random.Range(0, randDatas.Count);
                    return randDatas[randNum];
                }
                break;
        }

        return null;
    }

    /// <summary>
    /// Returns the ITEM_ENCHANT row for that enchant level, or null.
    /// </summary>
    public KItemEnchant GetItemEnchantData(int level)
    {
        KItemEnchant data = null;
        m_itemEnchantTable.TryGetValue(level, out data);
        return data;
    }

    public KCostumeItemData GetCostumeData(int idx)
    {
        for (int i = 0; i < m_costumeItemDatas.Count; ++i)
        {
            KCostumeItemData costumeData = m_costumeItemDatas[i];
            if (costumeData.m_index == idx)
                return costumeData;
        }
        return null;
    }

    /// <summary>
    /// Looks up every item kind through the shared m_itemDatas; returns null for an unknown index.
    /// </summary>
    public KItemData GetItemData(int index)
    {
        KItemData data = null;
        m_itemDatas.TryGetValue(index, out data);
        return data;
    }

    /// <summary>
    /// Uses the item's own image when the index is known. Otherwise it uses the image of the first
    /// ITEM_DROP row of that type. That row must exist, because the fallback row is dereferenced
    /// without a check.
    /// </summary>
    public string GetItemImageName(int index, eITEM_TYPE type)
    {
        KItemData itemData = GetItemData(index);
        if (itemData != null)
            return itemData.m_image;
        else
        {
            KDropItemData dropItemData = GetDropItemDataByType(type);
            return dropItemData.m_imageName;
        }
    }

    /// <summary>
    /// Scans only the rune-alphabet rows. The cast holds because DoLoopItemRuneAlphabet is the only
    /// method that adds to m_runeWordDatas.
    /// </summary>
    public KRuneAlphabetItemData GetRuneAlphabetData(int itemIdx)
    {
        for (int i = 0; i < m_runeWordDatas.Count; ++i)
        {
            KRuneAlphabetItemData itemData = (KRuneAlphabetItemData)m_runeWordDatas[i];
            if (itemData.m_index == itemIdx)
                return itemData;
        }
        return null;
    }

    /// <summary>
    /// Same scan, matching on the combination name with ordinal, case-sensitive string equality.
    /// </summary>
    public KRuneAlphabetItemData GetRuneAlphabetData(string combinationName)
    {
        for (int i = 0; i < m_runeWordDatas.Count; ++i)
        {
            KRuneAlphabetItemData itemData = (KRuneAlphabetItemData)m_runeWordDatas[i];
            if (itemData.m_combinationName == combinationName)
                return itemData;
        }
        return null;
    }

    /// <summary>
    /// Returns the m_runeWordDatas list itself, which holds only the rune-alphabet rows. Changes a
    /// caller makes to the list change the table.
    /// </summary>
    public List<KItemData> GetConsumableItemDataList()
    {
        return m_runeWordDatas;
    }
    
    /// <summary>
    /// Linear scan of the consumable and rune-alphabet rows; returns null when no row has this
    /// index.
    /// </summary>
    public KItemData GetConsumableItemData(int index)
    {
        for (int i = 0; i < m_consumableItemDatas.Count; ++i)
        {
            KItemData data = m_consumableItemDatas[i];
            if (index == data.m_index)
                return data;
        }
        return null;
    }

    /// <summary>
    /// m_itemAll must be non-empty, because the picked item is dereferenced.
    /// </summary>
    public int GetRandomItemIndex()
    {
        KItemData data = GetRandomItemData();
        return data.m_index;
    }

    /// <summary>
    /// Uniform pick over the weapon, armor, accessory and rune rows.
    /// </summary>
    public KItemData GetRandomItemData()
    {
        int randNum = UnityEngine.Random.Range(0, m_itemAll.Count);
        return m_itemAll[randNum];
    }

    /// <summary>
    /// Number of levels in the monster experience table, which is the number of distinct LEVELTABLE
    /// rows loaded.
    /// </summary>
    public int GetMaxLevelTableCount()
    {
        return m_enemyExpTable.Count;
    }

    /// <summary>
    /// Returns the monster experience for a level, or 0 when the level is absent.
    /// </summary>
    public int GetEnemyExp(int level)
    {
        int data = 0;
        m_enemyExpTable.TryGetValue(level, out data);
        return data;
    }

    /// <summary>
    /// Returns the experience for a level, or 0 when the level is absent.
    /// </summary>
    public long GetExp(int level)
    {
        long data = 0;
        m_expDatas.TryGetValue(level, out data);
        return data;
    }
    
    /// <summary>
    /// Reverse lookup: returns the UI text index whose English text equals text exactly (ordinal,
    /// case-sensitive), or 0 when none does. The English dictionary must exist, because the indexer
    /// throws otherwise. When several indexes share a text, which one is returned depends on the
    /// dictionary's enumeration order.
    /// </summary>
    public int GetIndexUiLanguageByText(string text)
    {
        Dictionary<int, string> languages = m_uiLanguageTable[(int)eMULTI_LANG.ENGLISH];
        foreach (var item in languages)
        {
            if (item.Value.Equals(text))
                return item.Key;
        }
        
        return 0;
    }

    /// <summary>
    /// Picks a random tip and resolves its stored language index through the language manager's UI
    /// text. TIP must have loaded at least one row.
    /// </summary>
    public string GetTip()
    {
        int randNum = UnityEngine.Random.Range(0, m_tips.Count);
        return KMonoSingletonGeneratable<KLanguageManager>.Instance.GetUiText(m_tips[randNum]);
    }

    /// <summary>
    /// Returns true when the name contains any SLANG_ID entry as a case-sensitive ordinal
    /// substring; an entry "ab" flags "xaby".
    /// </summary>
    public bool IsSlangID(string nick)
    {
        for (int i = 0; i < m_slangIdTable.Count; ++i)
        {
            if (nick.Contains(m_slangIdTable[i]) == true)
                return true;
        }
        return false;
    }

    /// <summary>
    /// Same substring test against the SLANG_CHAT entries.
    /// </summary>
    public bool IsSlangChat(string chat)
    {
        for (int i = 0; i < m_slangChatTable.Count; ++i)
        {
            if (chat.Contains(m_slangChatTable[i]) == true)
                return true;
        }
        return false;
    }

    /// <summary>
    /// An unknown code leaves langIdx at 0, and that 0 is still passed to GetText.
    /// </summary>
    public string GetKickcode(int index)
    {
        int langIdx = 0;
        m_kickcodes.TryGetValue(index, out langIdx);
        return KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(langIdx);
    }

    /// <summary>
    /// Returns the first QUEST row with this index, or null.
    /// </summary>
    public KQuest GetQuestData(int index)
    {
        for (int i = 0; i < m_questTable.Count; ++i)
        {
            KQuest data = m_questTable[i];
            if (data.m_index == index)
                return data;
        }
        return null;
    }

    /// <summary>
    /// Returns the first achievement of the type, in file order, whose target is still above
    /// receiveCount. This is the next tier when the rows rise by target: with targets 10, 50 and
    /// 100 and a receiveCount of 50, the 100 row comes back, since 50 is not above 50. Returns null
    /// when every target is reached or the type has no rows.
    /// </summary>
    public KAchievement GetAchievementData(eACHIEVEMENT_TYPE type, long receiveCount)
    {
        List<KAchievement> achievements = null;
        if (m_achievementTable.TryGetValue(type, out achievements) == true)
        {
            for (int i = 0; i < achievements.Count; ++i)
            {
                KAchievement achievement = achievements[i];
                if (achievement.m_tagetCount > receiveCount)
                    return achievement;
            }
        }
        return null;
    }

    /// <summary>
    /// Sets achievements to the type's list in file order, or to null when the type has no rows.
    /// </summary>
    public void GetAchievementDataList(eACHIEVEMENT_TYPE type, out List<KAchievement> achievements)
    {
        m_achievementTable.TryGetValue(type, out achievements);
    }

    /// <summary>
    /// Returns the tower row for a floor, or null.
    /// </summary>
    public KTowerData GetTowerData(int floor)
    {
        KTowerData data = null;
        m_towerDatas.TryGetValue(floor, out data);
        return data;
    }

    /// <summary>
    /// Returns the guild dungeon row for a level, or null.
    /// </summary>
    public KGuildDungeonData GetGuildDungeonData(int dungeonLevel)
    {
        KGuildDungeonData data = null;
        m_guildDungeonTable.TryGetValue(dungeonLevel, out data);
        return data;
    }

    /// <summary>
    /// Scans from the end for the last row whose threshold is reached. With points 0, 100 and 300
    /// and values 1, 2 and 3, a buffPoint of 250 gives 2 and a buffPoint of 300 gives 3. Returns 0
    /// below every threshold or when the table is empty.
    /// </summary>
    public int GetGuildHolyItemBuffValue(int buffPoint)
    {
        for (int i = m_guildHolyItemBuffTable.Count - 1; i >= 0; --i)
        {
            if (m_guildHolyItemBuffTable[i].m_buffPoint <= buffPoint)
                return m_guildHolyItemBuffTable[i].m_buffValue;
        }

        return 0;
    }

    /// <summary>
    /// Returns the first threshold above buffPoint, which is the next target: with points 0, 100
    /// and 300, a buffPoint of 250 gives 300. Past the last threshold the last one is returned, so
    /// 400 also gives 300. An empty table throws on index -1.
    /// </summary>
    public int GetGuildHolyItemTargetBuffPoint(int buffPoint)
    {
        for (int i = 0; i < m_guildHolyItemBuffTable.Count; ++i)
        {
            if (m_guildHolyItemBuffTable[i].m_buffPoint > buffPoint)
                return m_guildHolyItemBuffTable[i].m_buffPoint;
        }

        return m_guildHolyItemBuffTable[m_guildHolyItemBuffTable.Count-1].m_buffPoint;
    }

    /// <summary>
    /// Linear scan by floor; gap floors filled in by DoLoopMap are found the same way as rows from
    /// the file.
    /// </summary>
    public KMapData GetMapData(int floor)
    {
        for(int i=0;i<m_mapDatas.Count;++i)
        {
            if (floor == m_mapDatas[i].m_floor)
                return m_mapDatas[i];
        }
        return null;
    }

    /// <summary>
    /// Returns the BUFF row for an index, or null.
    /// </summary>
    public KBuffData GetBuffData(int index)
    {
        KBuffData data = null;
        m_buffDatas.TryGetValue(index, out data);
        return data;
    }

    /// <summary>
    /// Returns the first SHOPRANDOMITEM row with this index, or null.
    /// </summary>
    public KGambleData GetGambleData(int index)
    {
        for (int i = 0; i < m_gambleDatas.Count; ++i)
        {
            KGambleData data = m_gambleDatas[i];
            if (index == data.m_index)
                return data;
        }
        return null;
    }

    /// <summary>
    /// Returns the SHOP row for an index, or null.
    /// </summary>
    public KShopData GetShopData(int index)
    {
        KShopData data = null;
        m_shopDatas.TryGetValue(index, out data);
        return data;
    }

    /// <summary>
    /// Returns the SHOPMILEAGE row for an index, or null.
    /// </summary>
    public KShopData GetPointShopData(int index)
    {
        KShopData data = null;
        m_pointShopDatas.TryGetValue(index, out data);
        return data;
    }

    /// <summary>
    /// Returns the SHOPPACKAGE row for an index, or null.
    /// </summary>
    public KPackageData GetPackageShopData(int index)
    {
        KPackageData data = null;
        m_packageTable.TryGetValue(index, out data);
        return data;
    }

    /// <summary>
    /// Linear search of the package table for the joined product id, which ends in _g; returns null
    /// when none matches.
    /// </summary>
    public KPackageData GetPackageShopDataByProductID(string productID)
    {
        var values = m_packageTable.GetEnumerator();
        while (values.MoveNext())
        {
            KPackageData packageData = values.Current.Value;
            if (packageData.m_productID == productID)
                return packageData;
        }

        return null;
    }

    /// <summary>
    /// Maps a store product id to an index. It searches SHOP rows first and package rows second, so
    /// a SHOP match wins when both share an id, and SHOPMILEAGE rows are not searched. A package's
    /// uint index is cast to int. Returns 0 when neither table matches.
    /// </summary>
    public int GetShopIndexByProductID(string productID)
    {
        var values = m_shopDatas.GetEnumerator();
        while (values.MoveNext())
        {
            KShopData shopData = values.Current.Value;
            if (shopData.m_productID == productID)
                return shopData.m_index;
        }

        {
            var values1 = m_packageTable.GetEnumerator();
            while (values1.MoveNext())
            {
                KPackageData packageData = values1.Current.Value;
                if (packageData.m_productID == productID)
                    return (int)packageData.m_index;
            }
        }

        return 0;
    }

    /// <summary>
    /// Returns true when any combination row names this item and its level condition is at most
    /// level; a row with condition 20 allows level 20 and above.
    /// </summary>
    public bool IsPossibleRuneItem(int itemIdx, int level)
    {
        var values = m_runeCombinationItemTable.GetEnumerator();
        while (values.MoveNext())
        {
            KRuneCombinationItemData runeItemData = values.Current.Value;
            if (runeItemData.m_itemIdx == itemIdx && runeItemData.m_itemLevelCondition <= level)
                return true;
        }
        return false;
    }
    
    /// <summary>
    /// Returns null for an unknown index, because TryGetValue leaves the out value at its default
    /// when it misses.
    /// </summary>
    public KRunewordData GetRunewordData(int index)
    {
        KRunewordData data;
        m_runewordTable.TryGetValue(index, out data);
        return data;
    }
    
    public KAssistBuffData GetAssistBuffData(int index)
    {
        KAssistBuffData data = null;
        m_assistBuffTable.TryGetValue(index, out data);
        return data;
    }
    
    /// <summary>
    /// Returns every HELP row for the key in file order, or null.
    /// </summary>
    public List<KHelpData> GetHelpDataGroup(int index)
    {
        List<KHelpData> data = null;
        m_helpTable.TryGetValue(index, out data);
        return data;
    }
    
    /// <summary>
    /// Returns all reward rows for the package from any of the seven package reward files, or null.
    /// </summary>
    public List<KPackageRewardData> GetPackageRewardData(int packageIdx)
    {
        List<KPackageRewardData> data = null;
        m_packageRewardTable.TryGetValue(packageIdx, out data);
        return data;
    }
    
    public KSlotShopData GetSlotShopData(int index)
    {
        KSlotShopData data = null;
        m_slotShopDatas.TryGetValue(index, out data);
        return data;
    }
    
    public KAccumRewardData GetAccumRewardData(int index)
    {
        KAccumRewardData data;
        m_accumRewardTable.TryGetValue(index, out data);
        return data;
    }
    
    public KStatLevel GetStatByLevel(int level)
    {
        KStatLevel data;
        m_statLevels.TryGetValue(level, out data);
        return data;
    }

    public KEnchantData GetEnchantDataByLevel(int level)
    {
        KEnchantData data;
        m_enchantDatas.TryGetValue(level, out data);
        return data;
    }

    public KEnemyAbilityByLevel GetEnemyAbilityByLevel(int level)
    {
        KEnemyAbilityByLevel data;
        m_enemyAbilitys.TryGetValue(level, out data);
        return data;
    }
    
    /// <summary>
    /// Returns the item level-up price for a level, or 0 when the level is absent.
    /// </summary>
    public int GetPriceItemGlow(int level)
    {
        int data;
        m_itemLevelupPriceTable.TryGetValue(level, out data);
        return data;
    }

    /// <summary>
    /// Takes a 1-based index into the LEVEL_DUNGEON list, so index 1 gives the first row in file
    /// order. Index 0, or an index past the count, throws ArgumentOutOfRangeException instead of
    /// returning null.
    /// </summary>
    public KLevelDungeonData GetLevelDungeonData(int index)
    {
        index--;
        KLevelDungeonData data = m_levelDungeonTable[index];
        return data;
    }

    public KPerformanceData GetPerformance(int level)
    {
        KPerformanceData data;
        m_performanceTable.TryGetValue(level, out data);
        return data;
    }

    /// <summary>
    /// Reads one LEVEL_DUNGEON row. The experience column is a signed 64-bit value reinterpreted as
    /// ulong, so its bit pattern is kept.
    /// </summary>
    private void DoLoopLevelDungeonTable(int position, int totalCount)
    {
        KLevelDungeonData data = new KLevelDungeonData();
        data.m_index = IntAtOffset(ref m_offset);
        data.m_floor = IntAtOffset(ref m_offset);
        data.m_getExp = (ulong)Int64AtOffset(ref m_offset);
        data.m_clearUseHonor = IntAtOffset(ref m_offset);

        m_levelDungeonTable.Add(data);
    }

    #region RuneSlotload
    /// <summary>
    /// Reads one RUNESLOTTYPE row: an index, a type index and a slot image name.
    /// </summary>
    private void DoLoopRuneSlotTable(int positon, int totalCount)
    {
        KRuneSlotData data = new KRuneSlotData();

        data.m_index = IntAtOffset(ref m_offset);
        data.m_typeIdx = IntAtOffset(ref m_offset);
        data.m_slotImageName = StringAtOffset(ref m_offset);

        m_runeSlotTable.Add(data);
    }
    #endregion
    #region EventLoad
    /// <summary>
    /// Reads one EVENTATTENDANCE row; a repeated index makes Add throw ArgumentException.
    /// </summary>
    private void DoLoopAccumRewardTable(int position, int totalCount)
    {
        KAccumRewardData data = new KAccumRewardData();

        data.m_index = IntAtOffset(ref m_offset);
        data.m_itemIndex = IntAtOffset(ref m_offset);
        data.m_itemCount = IntAtOffset(ref m_offset);


        m_accumRewardTable.Add(data.m_index, data);
    }
    #endregion
    #region levelload
    /// <summary>
    /// Reads one LEVELTABLE row and splits it across eight per-level tables: stats, item level-up
    /// price, enchant, performance, enemy ability, experience, monster experience and mercenary
    /// cost. The first column is the level key for all of them. A level repeated in the file makes
    /// the first Add throw after some of its columns were read, so levels must be unique.
    /// </summary>
    private void DoLoopLevelTable(int position, int totalCount)
    {
        // Only five of the eight tables are created here; m_statLevels, m_itemLevelupPriceTable
        // and m_performanceTable are created with the object.
        if (m_enchantDatas == null)
        {
            m_enchantDatas = new Dictionary<int, KEnchantData>();
        }
        if (m_enemyAbilitys == null)
        {
            m_enemyAbilitys = new Dictionary<int, KEnemyAbilityByLevel>();
        }
        if (m_expDatas == null)
        {
            m_expDatas = new Dictionary<int, long>();
        }
        if (m_enemyExpTable == null)
        {
            m_enemyExpTable = new Dictionary<int, int>();
        }
        if (m_mercenaryGrowDatas == null)
        {
            m_mercenaryGrowDatas = new Dictionary<int, KMercenaryGrowData>();
        }

        int level = IntAtOffset(ref m_offset);

        KStatLevel statData = new KStatLevel();
        statData.m_str = IntAtOffset(ref m_offset);
        statData.m_vit = IntAtOffset(ref m_offset);
        statData.m_int = IntAtOffset(ref m_offset);

        m_statLevels.Add(level, statData);

        // The enchant row is filled in two parts, matching the file's column order: mastery
        // weights here, and prices after the performance columns.
        KEnchantData enchantData = new KEnchantData();

        int priceGlow = IntAtOffset(ref m_offset);
        m_itemLevelupPriceTable.Add(level, priceGlow);

        // Each weight is its column multiplied by DEFINE.MASTERY_WEIGHT. The armor column is a
        // float cut to an integer before the multiply, so 2.7 counts as 2 times the weight. The
        // list then holds armor, weapon and accessory in that order, not in the column order of
        // weapon, armor and accessory.
        int wepsnWeight = IntAtOffset(ref m_offset) * DEFINE.MASTERY_WEIGHT;
        int armorWeight = (int)FloatAtOffset(ref m_offset) * DEFINE.MASTERY_WEIGHT;
        int accesoryWeight = IntAtOffset(ref m_offset) * DEFINE.MASTERY_WEIGHT;
        enchantData.m_masteryValues.Add(armorWeight);
        enchantData.m_masteryValues.Add(wepsnWeight);
        enchantData.m_masteryValues.Add(accesoryWeight);

        KPerformanceData performanceData = new KPerformanceData();

        // These columns mix widths and types. The STR and VIT options are floats truncated to int,
        // while the INT option is stored as an integer, so each read must match what the file
        // holds.
        performanceData.m_armor = IntAtOffset(ref m_offset);
        performanceData.m_accesory = IntAtOffset(ref m_offset);
        performanceData.m_weapon = IntAtOffset(ref m_offset);
        performanceData.m_optionSTR = (int)FloatAtOffset(ref m_offset);
        performanceData.m_optionVIT = (int)FloatAtOffset(ref m_offset);
        performanceData.m_optionINT = IntAtOffset(ref m_offset);

        m_performanceTable.Add(level, performanceData);

        enchantData.m_priceGold = IntAtOffset(ref m_offset);
        enchantData.m_priceStone = IntAtOffset(ref m_offset);

        m_enchantDatas.Add(level, enchantData);

        // Seven 64-bit ability values for normal, champion and boss monsters at this level.
        KEnemyAbilityByLevel levelData = new KEnemyAbilityByLevel();
        levelData.m_attack = Int64AtOffset(ref m_offset);
        levelData.m_hp = Int64AtOffset(ref m_offset);
        levelData.m_defense = Int64AtOffset(ref m_offset);
        levelData.m_championAttack = Int64AtOffset(ref m_offset);
        levelData.m_championHp = Int64AtOffset(ref m_offset);
        levelData.m_bossMonsterAttack = Int64AtOffset(ref m_offset);
        levelData.m_bossMonsterHp = Int64AtOffset(ref m_offset);

        m_enemyAbilitys.Add(level, levelData);

        // Experience value for this level, which GetExp returns.
        long EXP_FULL = Int64AtOffset(ref m_offset);
        m_expDatas.Add(level, EXP_FULL);

        int expMonster = IntAtOffset(ref m_offset);
        m_enemyExpTable.Add(level, expMonster);

        //용병 레벨업
        KMercenaryGrowData mercenaryData = new KMercenaryGrowData();
        mercenaryData.m_levelIndex = level;
        mercenaryData.m_needGold = IntAtOffset(ref m_offset);
        mercenaryData.m_needSoulStone = IntAtOffset(ref m_offset);

        m_mercenaryGrowDatas.Add(level, mercenaryData);
    }
    #endregion
    #region Unit Champ Load
    /// <summary>
    /// Reads one UNIT_CHAMP row. Every column is read before the duplicate check, so a repeated
    /// index is dropped without breaking m_offset for the next row; the first row with an index
    /// stays.
    /// </summary>
    private void DoLoopUnitChamp(int position, int totalCount)
    {
        if (m_champDatas == null)
        {
            m_champDatas = new Dictionary<int, KChampData>();
        }

        KChampData data;

        KChampData setData = new KChampData();

        setData.m_index = IntAtOffset(ref m_offset);
        setData.m_name = StringAtOffset(ref m_offset);
        setData.m_fileName = StringAtOffset(ref m_offset);
        setData.m_size = FloatAtOffset(ref m_offset);
        setData.m_str = IntAtOffset(ref m_offset);
        setData.m_vit = IntAtOffset(ref m_offset);
        setData.m_dex = IntAtOffset(ref m_offset);
        setData.m_int = IntAtOffset(ref m_offset);
        setData.m_weaponIndex = IntAtOffset(ref m_offset);
        setData.m_inventorySlotCount = IntAtOffset(ref m_offset);
        setData.m_walkSpeed = FloatAtOffset(ref m_offset);
        setData.m_runSpeed = FloatAtOffset(ref m_offset);
        setData.m_ATKspeed = FloatAtOffset(ref m_offset);
        setData.m_ATKrange = FloatAtOffset(ref m_offset);

        data = setData;

        if (m_champDatas.ContainsKey(data.m_index) == true)
        {
            return;
        }

        m_champDatas.Add(data.m_index, data);
    }
    #endregion
    #region Unit mon Load
    /// <summary>
    /// Reads one BALANCE_MON row of grade and HP; when a grade repeats, the first row stays.
    /// </summary>
    private void DoLoopBalanceMon(int position, int totalCount)
    {
        if (m_balanceMonDatas == null)
        {
            m_balanceMonDatas = new Dictionary<int, KBalanceMonData>();
        }


        KBalanceMonData data = new KBalanceMonData();

        data.m_grade = IntAtOffset(ref m_offset);
        data.m_HP = IntAtOffset(ref m_offset);

        if (m_balanceMonDatas.ContainsKey(data.m_grade) == true)
        {
            return;
        }

        m_balanceMonDatas.Add(data.m_grade, data);
    }
    /// <summary>
    /// Reads one MON_GROUP row: a group index, a description and five unit slots, where 0 marks an
    /// empty slot and is dropped. Rows with the same group index collect in one list in file order.
    /// </summary>
    private void DoLoopUnitGroup(int position, int totalCount)
    {
        if (m_unitGroupDatas == null)
        {
            m_unitGroupDatas = new Dictionary<int, List<KUnitGroupData>>();
        }

        KUnitGroupData data = new KUnitGroupData();

        data.m_groupIndex = IntAtOffset(ref m_offset);
        data.m_desc = StringAtOffset(ref m_offset);
        data.m_unitIndexs = new List<int>();
        int unitIndex;
        for (int index = 0; index < 5; ++index)
        {
            unitIndex = IntAtOffset(ref m_offset);
            if (unitIndex != 0)
                data.m_unitIndexs.Add(unitIndex);
        }

        List<KUnitGroupData> datas = null;
        if (m_unitGroupDatas.TryGetValue(data.m_groupIndex, out datas) == false)
        {
            datas = new List<KUnitGroupData>();
            m_unitGroupDatas.Add(data.m_groupIndex, datas);
        }

        datas.Add(data);
    }
    /// <summary>
    /// Reads one UNIT_PET row. The three buff slots are placed by the ePET_ATTACK_SKILL values, and
    /// the four skill action indexes are kept even when they are 0.
    /// </summary>
    private void DoLoopPet(int position, int totalCount)
    {
        if (m_petDatas == null)
        {
            m_petDatas = new Dictionary<int, KPetData>();
        }

        KPetData data = new KPetData();

        data.m_index = IntAtOffset(ref m_offset);
        data.m_name = StringAtOffset(ref m_offset);
        data.m_langIdx = IntAtOffset(ref m_offset);
        data.m_soulStoneIndex = IntAtOffset(ref m_offset);
        data.m_soulStoneCount = IntAtOffset(ref m_offset);
        data.m_isBattlePet = IntAtOffset(ref m_offset);
        data.m_actionIndex = IntAtOffset(ref m_offset);
        data.m_buff[(int)ePET_ATTACK_SKILL.FIRE] = IntAtOffset(ref m_offset);
        data.m_buff[(int)ePET_ATTACK_SKILL.ICE] = IntAtOffset(ref m_offset);
        data.m_buff[(int)ePET_ATTACK_SKILL.LIGHTNING] = IntAtOffset(ref m_offset);
        data.m_fileName = StringAtOffset(ref m_offset);
        data.m_image = StringAtOffset(ref m_offset);
        data.m_scale = FloatAtOffset(ref m_offset);
        data.m_headupHeight = FloatAtOffset(ref m_offset);
        // Enum.Parse takes a member name or number as written in the file and throws
        // ArgumentException on a name that eSHADER_TYPE lacks. The other Enum.Parse reads in this
        // class behave the same way.
        data.m_shaderType = (eSHADER_TYPE)Enum.Parse(typeof(eSHADER_TYPE), StringAtOffset(ref m_offset));
        data.m_hideNodeName = StringAtOffset(ref m_offset);
        data.m_size = FloatAtOffset(ref m_offset);
        data.m_HP = FloatAtOffset(ref m_offset);
        data.m_minATK = FloatAtOffset(ref m_offset);
        data.m_maxATK = FloatAtOffset(ref m_offset);
        data.m_DEF = FloatAtOffset(ref m_offset);
        data.m_walkSpeed = FloatAtOffset(ref m_offset);
        data.m_runSpeed = FloatAtOffset(ref m_offset);
        data.m_ATKspeed = FloatAtOffset(ref m_offset);
        data.m_sight = FloatAtOffset(ref m_offset);
        data.m_ATKrange = FloatAtOffset(ref m_offset);
        data.m_normalAttackCount = IntAtOffset(ref m_offset);
        data.m_skillCount = IntAtOffset(ref m_offset);
        data.m_skillActionIndexs = new List<int>();
        for (int i = 0; i < 4; ++i)
        {
            data.m_skillActionIndexs.Add(IntAtOffset(ref m_offset));
        }
        data.m_resist = FloatAtOffset(ref m_offset);

        // The duplicate check comes after the full row is read, which keeps m_offset aligned; the
        // first pet with an index stays.
        if (m_petDatas.ContainsKey(data.m_index) == true)
        {
            return;
        }

        m_petDatas.Add(data.m_index, data);
    }
    /// <summary>
    /// Reads one UNIT_MONSTERTABLE row, where the monster kind, class type and shader type are enum
    /// names. Up to three buff indexes are kept with 0 slots dropped, while all four skill action
    /// slots are kept as read.
    /// </summary>
    private void DoLoopUnitMon(int position, int totalCount)
    {
        if (m_monDatas == null)
        {
            m_monDatas = new Dictionary<int, KUnitData>();
        }

        KUnitData data = new KUnitData();

        data.m_index = IntAtOffset(ref m_offset);
        data.m_langmonsterIdx = IntAtOffset(ref m_offset);
        data.m_monsterKind = (eMONSTER_KIND)Enum.Parse(typeof(eMONSTER_KIND), StringAtOffset(ref m_offset));
        data.m_monsterClassType = (eMONSTER_CLASS_TYPE)Enum.Parse(typeof(eMONSTER_CLASS_TYPE), StringAtOffset(ref m_offset));
        data.m_logicName = StringAtOffset(ref m_offset);
        data.m_monsterType = IntAtOffset(ref m_offset);
        data.m_actionIndex = IntAtOffset(ref m_offset);
        data.m_fileName = StringAtOffset(ref m_offset);
        data.m_scale = FloatAtOffset(ref m_offset);
        data.m_headupHeight = FloatAtOffset(ref m_offset);
        data.m_shaderType = (eSHADER_TYPE)Enum.Parse(typeof(eSHADER_TYPE), StringAtOffset(ref m_offset));
        data.m_hideNodeName = StringAtOffset(ref m_offset);
        data.m_size = FloatAtOffset(ref m_offset);
        data.m_isLarge = IntAtOffset(ref m_offset);
        data.m_contentsType = IntAtOffset(ref m_offset);
        data.m_buffs = new List<int>();
        int buffIdx;
        for (int i = 0; i < 3; ++i)
        {
            buffIdx = IntAtOffset(ref m_offset);
            if (buffIdx != 0)
                data.m_buffs.Add(buffIdx);
        }

        data.m_HP = FloatAtOffset(ref m_offset);
        data.m_minATK = FloatAtOffset(ref m_offset);
        data.m_maxATK = FloatAtOffset(ref m_offset);
        data.m_DEF = FloatAtOffset(ref m_offset);
        data.m_walkSpeed = FloatAtOffset(ref m_offset);
        data.m_runSpeed = FloatAtOffset(ref m_offset);
        data.m_ATKspeed = FloatAtOffset(ref m_offset);
        data.m_sight = FloatAtOffset(ref m_offset);
        data.m_ATKrange = FloatAtOffset(ref m_offset);
        data.m_normalAttackCount = IntAtOffset(ref m_offset);
        data.m_skillCount = IntAtOffset(ref m_offset);
        data.m_skillActionIndexs = new List<int>();
        for (int i = 0; i < 4; ++i)
        {
            data.m_skillActionIndexs.Add(IntAtOffset(ref m_offset));
        }

        data.m_dodgeChance = IntAtOffset(ref m_offset);
        data.m_fireResist = FloatAtOffset(ref m_offset);
        data.m_iceResist = FloatAtOffset(ref m_offset);
        data.m_lightningResist = FloatAtOffset(ref m_offset);
        data.m_poisonResist = FloatAtOffset(ref m_offset);
        data.m_knockbackResist = FloatAtOffset(ref m_offset);
        data.m_exp = FloatAtOffset(ref m_offset);

        if (m_monDatas.ContainsKey(data.m_index) == true)
        {
            return;
        }

        m_monDatas.Add(data.m_index, data);
    }
    /// <summary>
    /// Reads one OPTION row and files it twice: under its type and index in m_optionDatas, and
    /// under its index alone in m_options.
    /// </summary>
    private void DoLoopOption(int position, int totalCount)
    {
        if (m_optionDatas == null)
        {
            m_optionDatas = new Dictionary<eOPTION_TYPE, Dictionary<int, KOptionData>>();
        }

        KOptionData data = new KOptionData();
        data.m_index = IntAtOffset(ref m_offset);
        data.m_type = (eOPTION_TYPE)Enum.Parse(typeof(eOPTION_TYPE), StringAtOffset(ref m_offset));
        // Grow and the ten class flags are 16-bit columns read with ShortAtOffset; reading them as
        // 4-byte ints would shift every later column.
        data.m_grow = (int)ShortAtOffset(ref m_offset);
        // The min and max columns alternate, so four reads of min1, max1, min2 and max2 leave
        // m_min holding min1 and min2 and m_max holding max1 and max2.
        data.m_min.Add(FloatAtOffset(ref m_offset));
        data.m_max.Add(FloatAtOffset(ref m_offset));
        data.m_min.Add(FloatAtOffset(ref m_offset));
        data.m_max.Add(FloatAtOffset(ref m_offset));

        // Ten class flags, each true only when its short equals 1.
        for (int i = 0; i < 10; ++i)
        {
            data.m_possibleClass[i] = (1 == ShortAtOffset(ref m_offset));
        }
        data.m_isUsed = (int)ShortAtOffset(ref m_offset);

        Dictionary<int, KOptionData> datas = null;
        if (m_optionDatas.TryGetValue(data.m_type, out datas) == false)
        {
            datas = new Dictionary<int, KOptionData>();
            m_optionDatas.Add(data.m_type, datas);
        }

        // A repeated index within one type is dropped before either table is touched.
        if (datas.ContainsKey(data.m_index))
        {
            return;
        }

        datas.Add(data.m_index, data);

        m_options.Add(data.m_index, data);
    }
    /// <summary>
    /// Reads one ITEM_ENCHANT row: the counts and prices are ints, and the chances and the
    /// increment are floats.
    /// </summary>
    private void DoLoopItemEnchant(int position, int totalCount)
    {
        KItemEnchant data = new KItemEnchant();

        data.m_level = IntAtOffset(ref m_offset);
        data.m_normalCount = IntAtOffset(ref m_offset);
        data.m_normalPrice = IntAtOffset(ref m_offset);
        data.m_normalChance = FloatAtOffset(ref m_offset);
        data.m_specialCount = IntAtOffset(ref m_offset);
        data.m_specialPrice = IntAtOffset(ref m_offset);
        data.m_specialChance = FloatAtOffset(ref m_offset);
        data.m_increment = FloatAtOffset(ref m_offset);

        m_itemEnchantTable.Add(data.m_level, data);
    }
    /// <summary>
    /// Reads one ITEM_DROP row and appends it with no duplicate check.
    /// </summary>
    private void DoLoopDropItem(int position, int totalCount)
    {
        if (m_dropItemDatas == null)
        {
            m_dropItemDatas = new List<KDropItemData>();
        }

        KDropItemData data;

        data = new KDropItemData();

        data.m_index = IntAtOffset(ref m_offset);
        data.m_name = StringAtOffset(ref m_offset);
        data.m_langIdx = IntAtOffset(ref m_offset);
        data.m_type = (eITEM_TYPE)Enum.Parse(typeof(eITEM_TYPE), StringAtOffset(ref m_offset));
        data.m_fileName = StringAtOffset(ref m_offset);
        data.m_imageName = StringAtOffset(ref m_offset);
        data.m_itemIndex = IntAtOffset(ref m_offset);

        m_dropItemDatas.Add(data);
    }
    /// <summary>
    /// Reads one BUFF row. Six int flags, each true only when equal to 1, come before the type
    /// index, the duration and two values.
    /// </summary>
    private void DoLoopBuff(int position, int totalCount)
    {
        if (m_buffDatas == null)
        {
            m_buffDatas = new Dictionary<int, KBuffData>();
        }

        KBuffData data = new KBuffData();

        data.m_index = IntAtOffset(ref m_offset);
        data.m_type = (eBUFF_TYPE)Enum.Parse(typeof(eBUFF_TYPE), StringAtOffset(ref m_offset));
        data.m_isChampion = (1 == IntAtOffset(ref m_offset));
        data.m_isUnique = (1 == IntAtOffset(ref m_offset));
        data.m_isBoss = (1 == IntAtOffset(ref m_offset));
        data.m_isTower = (1 == IntAtOffset(ref m_offset));
        data.m_isHyperChampion = (1 == IntAtOffset(ref m_offset));
        data.m_isHyperUnique = (1 == IntAtOffset(ref m_offset));
        data.m_typeIndex = IntAtOffset(ref m_offset);
        data.m_duration = FloatAtOffset(ref m_offset);
        data.m_value1 = FloatAtOffset(ref m_offset);
        data.m_value2 = FloatAtOffset(ref m_offset);

        if (m_buffDatas.ContainsKey(data.m_index))
        {
            return;
        }

        m_buffDatas.Add(data.m_index, data);
    }
    /// <summary>
    /// Reads one SHOPRANDOMITEM row. The price type is cast straight from the int, so a number with
    /// no ePRICE_TYPE member is kept as it is.
    /// </summary>
    private void DoLoopGamble(int position, int totalCount)
    {
        if (m_gambleDatas == null)
        {
            m_gambleDatas = new List<KGambleData>();
        }

        KGambleData data = new KGambleData();

        data.m_index = IntAtOffset(ref m_offset);
        data.m_imageName = StringAtOffset(ref m_offset);
        data.m_langIdx = IntAtOffset(ref m_offset);
        data.m_typeLangIdx = IntAtOffset(ref m_offset);
        data.m_slotType = IntAtOffset(ref m_offset);
        data.m_priceType = (ePRICE_TYPE)IntAtOffset(ref m_offset);
        data.m_price = IntAtOffset(ref m_offset);
        data.m_priceItemIdx = IntAtOffset(ref m_offset);
        data.m_priceItemCount = IntAtOffset(ref m_offset);

        m_gambleDatas.Add(data);
    }
    /// <summary>
    /// Reads one RUNEITEMCOMBINATIONTABLE row: the target item, the level condition, and then eight
    /// word slots. Blank slots are dropped, so m_words holds only the words that are used.
    /// </summary>
    private void DoLoopRuneItem(int position, int totalCount)
    {
        KRuneCombinationItemData data = new KRuneCombinationItemData();

        data.m_index = IntAtOffset(ref m_offset);
        data.m_name = StringAtOffset(ref m_offset);
        data.m_desc = StringAtOffset(ref m_offset);
        data.m_itemIdx = IntAtOffset(ref m_offset);
        data.m_itemLevelCondition = IntAtOffset(ref m_offset);
        string word;
        for (int j = 0; j < 8; ++j)
        {
            word = StringAtOffset(ref m_offset);
            if (!word.Equals(string.Empty))
                data.m_words.Add(word);
        }

        m_runeCombinationItemTable.Add(data.m_index, data);
    }
    /// <summary>
    /// Reads one ITEM_RUNE row. The consumable list is made sure to exist, but the row goes only
    /// into m_itemDatas and m_itemAll. Both of those must already exist, which Load ensures by
    /// running the weapon, armor and accessory files first.
    /// </summary>
    private void DoLoopItemRune(int position, int totalCount)
    {
        if (m_consumableItemDatas == null)
        {
            m_consumableItemDatas = new List<KItemData>();
        }

        KRuneItemData data = new KRuneItemData();
        data.m_category = eITEM_CATEGORY.RUNE_ITEM;

        data.m_index = IntAtOffset(ref m_offset);
        data.m_name = StringAtOffset(ref m_offset);
        data.m_type = (eITEM_TYPE)Enum.Parse(typeof(eITEM_TYPE), StringAtOffset(ref m_offset));
        data.m_class = (eITEM_CLASS)Enum.Parse(typeof(eITEM_CLASS), StringAtOffset(ref m_offset));
        data.m_fileName = StringAtOffset(ref m_offset);
        data.m_image = StringAtOffset(ref m_offset);
        data.m_description = StringAtOffset(ref m_offset);
        data.m_runeBuffIndex = IntAtOffset(ref m_offset);
        data.m_isExistLevel = (1 == IntAtOffset(ref m_offset));
        data.m_slotTypeIdx = IntAtOffset(ref m_offset);
        data.m_maxStackCount = IntAtOffset(ref m_offset);
        data.m_dropFloor = IntAtOffset(ref m_offset);
        data.m_maxEnchantLevel = IntAtOffset(ref m_offset);
        data.m_requireLevel = IntAtOffset(ref m_offset);
        data.m_optionCount = ShortAtOffset(ref m_offset);
        // Reads all DEFINE.OPTION_MAX_COUNT option slots so the columns after them line up. Slots
        // holding 0 are dropped, and m_options stays null when every slot is 0.
        for (int i = 0; i < DEFINE.OPTION_MAX_COUNT; ++i)
        {
            int option = IntAtOffset(ref m_offset);
            if (option == 0)
                continue;

            if (data.m_options == null)
            {
                data.m_options = new List<int>();
            }

            data.m_options.Add(option);
        }
        data.m_setIndex = IntAtOffset(ref m_offset);
        data.m_questIndex = IntAtOffset(ref m_offset);
        data.m_questCount = IntAtOffset(ref m_offset);
        data.m_transformItemIndex = IntAtOffset(ref m_offset);

        // Checked against the shared item dictionary, so an index already used by a weapon, armor,
        // accessory, consumable or rune-alphabet row drops this row.
        if (m_itemDatas.ContainsKey(data.m_index) == true)
        {
            return;
        }

        // 모든 아이템 타입에 리스트를 추가해줍니다.
        m_itemDatas.Add(data.m_index, data);
        m_itemAll.Add(data);     
    }
    /// <summary>
    /// Reads one HOLY_PACKAGES row and appends it.
    /// </summary>
    private void DoLoopHolyPackages(int position, int totalCount)
    {
        KHolyPackageData data = new KHolyPackageData();

        data.m_idx = IntAtOffset(ref m_offset);
        data.m_name = StringAtOffset(ref m_offset);
        data.m_packageIndex = IntAtOffset(ref m_offset);

        m_holyPackageDataTable.Add(data);
    }
    /// <summary>
    /// Reads one BUFFPOINTTABLE row and appends it.
    /// </summary>
    private void DoLoopMileageBuff(int position, int totalCount)
    {
        KMileageBuffData data = new KMileageBuffData(); 

        data.m_idx = IntAtOffset(ref m_offset);
        data.m_buffPoint = IntAtOffset(ref m_offset);
        data.m_increaseValue = IntAtOffset(ref m_offset);

        m_mileageBuffTable.Add(data);
    }
    private void DoLoopHolyQuestItems(int position, int totalCount)
    {
        KHolyQuestItemData data = new KHolyQuestItemData();

        data.m_idx = IntAtOffset(ref m_offset);
        data.m_name = StringAtOffset(ref m_offset);
        data.m_itemIndex = IntAtOffset(ref m_offset);
        data.m_minLevel = IntAtOffset(ref m_offset);
        data.m_maxLevel = IntAtOffset(ref m_offset);
        
        List < KHolyQuestItemData > holyQuestData = null;
        bool isExist = false;
        for (int i=0;i<m_holyItemDataTable.Count;++i)
        {
            holyQuestData = m_holyQuestItemDataTable[i];
            for (int j=0;j<holyQuestData.Count;++j)
            {
                if(data.m_idx==holyQuestData[j].m_idx)
                {
                    isExist = true;
                    break;
                }
            }

            if (isExist)
                break;
        }


        if(!isExist)
        {
            holyQuestData = new List<KHolyQuestItemData>();
            holyQuestData.Add(data);

            m_holyQuestItemDataTable.Add(holyQuestData);
        }
        else
        {
            holyQuestData.Add(data);
            
        }

    }
    /// <summary>
    /// Reads one HOLY_ITEMS row and appends it; GetHolyItemData finds it by m_idx.
    /// </summary>
    private void DoLoopHolyItems(int position, int totalCount)
    {
        KHolyItemData data = new KHolyItemData();

        data.m_idx = IntAtOffset(ref m_offset);
        data.m_name = StringAtOffset(ref m_offset);
        data.m_itemIndex = IntAtOffset(ref m_offset);
        data.m_optionIndex = IntAtOffset(ref m_offset);

        m_holyItemDataTable.Add(data);
    }
    /// <summary>
    /// Reads one HOLY_BUFFS row with four buff values.
    /// </summary>
    private void DoLoopHolyBuffs(int position, int totalCount)
    {
        KHolyBuffData data = new KHolyBuffData();

        data.m_idx = IntAtOffset(ref m_offset);
        data.m_name = StringAtOffset(ref m_offset);
        for(int i=0;i<4;++i)
            data.m_buff[i] = IntAtOffset(ref m_offset);

        m_holyBuffTable.Add(data);
    }
    /// <summary>
    /// Reads one RUNECOMBINATIONTABLE row: eight word slots with blanks dropped, followed by the
    /// legend, rare and normal item indexes.
    /// </summary>
    private void DoLoopRuneword(int position, int totalCount)
    {
        KRunewordData data = new KRunewordData();

        data.m_index = IntAtOffset(ref m_offset);
        data.m_name = StringAtOffset(ref m_offset);
        data.m_desc = StringAtOffset(ref m_offset);
        string word;
        for (int j = 0; j < 8; ++j)
        {
            word = StringAtOffset(ref m_offset);
            if (!word.Equals(string.Empty))
                data.m_words.Add(word);
        }
        data.m_itemIndexLegend = IntAtOffset(ref m_offset);
        data.m_itemIndexRare = IntAtOffset(ref m_offset);
        data.m_itemIndexNormal = IntAtOffset(ref m_offset);

        m_runewordTable.Add(data.m_index, data);
    }
    /// <summary>
    /// Reads one ASSISTBUFF row; all five value slots are kept, including zeros.
    /// </summary>
    private void DoLoopAssistBuff(int position, int totalCount)
    {
        if (m_assistBuffTable == null)
        {
            m_assistBuffTable = new Dictionary<int, KAssistBuffData>();
        }

        KAssistBuffData data = new KAssistBuffData();

        data.m_index = IntAtOffset(ref m_offset);
        data.m_type = StringAtOffset(ref m_offset);
        data.m_desc = StringAtOffset(ref m_offset);
        data.m_spriteName = StringAtOffset(ref m_offset);
        data.m_langIdx = IntAtOffset(ref m_offset);
        data.m_values = new List<int>();

        for (int j = 0; j < 5; ++j)
            data.m_values.Add(IntAtOffset(ref m_offset));
            
        m_assistBuffTable.Add(data.m_index, data);

    }
    /// <summary>
    /// Reads one package reward row. This method serves seven files, so they must all share its
    /// column layout.
    /// </summary>
    private void DoLoopPackageReward(int position, int totalCount)
    {
        KPackageRewardData data = new KPackageRewardData();

        data.m_rewardIndex = IntAtOffset(ref m_offset);
        data.m_packageIndex = IntAtOffset(ref m_offset);
        data.m_condition1 = IntAtOffset(ref m_offset);
        data.m_condition2 = IntAtOffset(ref m_offset);

        int itemIdx, itemCount;
        for (int j = 0; j < 4; ++j)
        {
            itemIdx = IntAtOffset(ref m_offset);
            itemCount = IntAtOffset(ref m_offset);
            // Four index and count pairs are read. A pair with item index 0 is dropped whole,
            // which keeps m_itemIndexs and m_itemCounts the same length and aligned.
            if (itemIdx != 0) data.m_itemIndexs.Add(itemIdx);
            if (itemIdx != 0) data.m_itemCounts.Add(itemCount);
        }

        List<KPackageRewardData> rewardDatas;
        if (m_packageRewardTable.TryGetValue(data.m_packageIndex, out rewardDatas) == false)
        {
            rewardDatas = new List<KPackageRewardData>();
            m_packageRewardTable.Add(data.m_packageIndex, rewardDatas);
        }

        rewardDatas.Add(data);
    }
    /// <summary>
    /// Reads one SHOPPACKAGE row. The index and bonus index columns are read as int and
    /// reinterpreted as uint, so their bit patterns are kept.
    /// </summary>
    private void DoLoopPackage(int position, int totalCount)
    {
        if (m_packageTable == null)
        {
            m_packageTable = new Dictionary<int, KPackageData>();
        }

        KPackageData data = new KPackageData();

        data.m_index = (uint)IntAtOffset(ref m_offset);
        data.m_name = StringAtOffset(ref m_offset);
        data.m_imageName = StringAtOffset(ref m_offset);
        data.m_order = IntAtOffset(ref m_offset);
        data.m_typeIdx = IntAtOffset(ref m_offset);
        data.m_bannerName = StringAtOffset(ref m_offset);
        data.m_infoIdx1 = IntAtOffset(ref m_offset);
        data.m_infoIdx2 = IntAtOffset(ref m_offset);
        data.m_descLangIdx = IntAtOffset(ref m_offset);
        data.m_buffweight = FloatAtOffset(ref m_offset);
        data.m_selling = IntAtOffset(ref m_offset);
        data.m_isSellingIOS = IntAtOffset(ref m_offset);
        data.m_isVisibleReward = IntAtOffset(ref m_offset);
        data.m_groupID = IntAtOffset(ref m_offset);
        data.m_buyHeroLevelMin = IntAtOffset(ref m_offset);
        data.m_buyHeroLevelMax = IntAtOffset(ref m_offset);
        data.m_buyFloorLevelMin = IntAtOffset(ref m_offset);
        data.m_buyFloorLevelMax = IntAtOffset(ref m_offset);
        data.m_itemIndex = IntAtOffset(ref m_offset);
        data.m_priceType = IntAtOffset(ref m_offset);
        data.m_price = IntAtOffset(ref m_offset);
        data.m_bonusIndex = (uint)IntAtOffset(ref m_offset);
        data.m_bonusCount = IntAtOffset(ref m_offset);
        data.m_productID = KString.Format("{0}_{1}", StringAtOffset(ref m_offset), "g");

        // The uint index is cast back to int for the key; the first row with an index stays.
        if (m_packageTable.ContainsKey((int)data.m_index) == false)
            m_packageTable.Add((int)data.m_index, data);
    }  
    
    /// <summary>
    /// Reads one KICKCODE row of code index and language index.
    /// </summary>
    private void DoLoopKickcode(int position, int totalCount)
    {
        if (m_kickcodes == null)
        {
            m_kickcodes = new Dictionary<int, int>();
        }

        int index = IntAtOffset(ref m_offset);
        int langIdx = IntAtOffset(ref m_offset);

        m_kickcodes.Add(index, langIdx);
    }
    /// <summary>
    /// Reads one LANG_KIND row and keeps only its text.
    /// </summary>
    private void DoLoopLanguageKind(int position, int totalCount)
    {
        int index = IntAtOffset(ref m_offset);
        string text = StringAtOffset(ref m_offset);

        m_languageKindTable.Add(text);
    }
    /// <summary>
    /// Reads one LANG_UI row: an index and the English, Japanese, simplified Chinese and
    /// traditional Chinese texts, in that column order. The four inner dictionaries are created on
    /// the first row, and each text is added under the same index, so a repeated index makes the
    /// first Add throw.
    /// </summary>
    private void DoLoopUiLanguage(int position, int totalCount)
    {
        int index = IntAtOffset(ref m_offset);
        string einglish_text = StringAtOffset(ref m_offset);
        string japanese_text = StringAtOffset(ref m_offset);
        string chinesesimplified_text = StringAtOffset(ref m_offset);
        string chinesetraditional_text = StringAtOffset(ref m_offset);

        Dictionary<int, string> englishTable;
        m_uiLanguageTable.TryGetValue((int)eMULTI_LANG.ENGLISH, out englishTable);
        if (englishTable == null)
        {
            englishTable = new Dictionary<int, string>();
            m_uiLanguageTable.Add((int)eMULTI_LANG.ENGLISH, englishTable);
        }
        Dictionary<int, string> japaneseTable;
        m_uiLanguageTable.TryGetValue((int)eMULTI_LANG.JAPANESE, out japaneseTable);
        if (japaneseTable == null)
        {
            japaneseTable = new Dictionary<int, string>();
            m_uiLanguageTable.Add((int)eMULTI_LANG.JAPANESE, japaneseTable);
        }
        Dictionary<int, string> simplifiedTable;
        m_uiLanguageTable.TryGetValue((int)eMULTI_LANG.CHINESESIMPLIFIED, out simplifiedTable);
        if (simplifiedTable == null)
        {
            simplifiedTable = new Dictionary<int, string>();
            m_uiLanguageTable.Add((int)eMULTI_LANG.CHINESESIMPLIFIED, simplifiedTable);
        }
        Dictionary<int, string> traditionalTable;
        m_uiLanguageTable.TryGetValue((int)eMULTI_LANG.CHINESETRADITIONAL, out traditionalTable);
        if (traditionalTable == null)
        {
            traditionalTable = new Dictionary<int, string>();
            m_uiLanguageTable.Add((int)eMULTI_LANG.CHINESETRADITIONAL, traditionalTable);
        }

        englishTable.Add(index, einglish_text);
        japaneseTable.Add(index, japanese_text);
        simplifiedTable.Add(index, chinesesimplified_text);
        traditionalTable.Add(index, chinesetraditional_text);
    }
    /// <summary>
    /// Reads one LANG_OPTION row. Its key is the option type name parsed to eOPTION_TYPE, so each
    /// type can appear only once in the file.
    /// </summary>
    private void DoLoopOptionLanguage(int position, int totalCount)
    {
        eOPTION_TYPE type = (eOPTION_TYPE)Enum.Parse(typeof(eOPTION_TYPE), StringAtOffset(ref m_offset));
        string einglish_text = StringAtOffset(ref m_offset);
        string japanese_text = StringAtOffset(ref m_offset);
        string chinesesimplified_text = StringAtOffset(ref m_offset);
        string chinesetraditional_text = StringAtOffset(ref m_offset);

        Dictionary<eOPTION_TYPE, string> englishTable;
        m_optionLanguageTable.TryGetValue((int)eMULTI_LANG.ENGLISH, out englishTable);
        if (englishTable == null)
        {
            englishTable = new Dictionary<eOPTION_TYPE, string>();
            m_optionLanguageTable.Add((int)eMULTI_LANG.ENGLISH, englishTable);
        }
        Dictionary<eOPTION_TYPE, string> japaneseTable;
        m_optionLanguageTable.TryGetValue((int)eMULTI_LANG.JAPANESE, out japaneseTable);
        if (japaneseTable == null)
        {
            japaneseTable = new Dictionary<eOPTION_TYPE, string>();
            m_optionLanguageTable.Add((int)eMULTI_LANG.JAPANESE, japaneseTable);
        }
        Dictionary<eOPTION_TYPE, string> simplifiedTable;
        m_optionLanguageTable.TryGetValue((int)eMULTI_LANG.CHINESESIMPLIFIED, out simplifiedTable);
        if (simplifiedTable == null)
        {
            simplifiedTable = new Dictionary<eOPTION_TYPE, string>();
            m_optionLanguageTable.Add((int)eMULTI_LANG.CHINESESIMPLIFIED, simplifiedTable);
        }
        Dictionary<eOPTION_TYPE, string> traditionalTable;
        m_optionLanguageTable.TryGetValue((int)eMULTI_LANG.CHINESETRADITIONAL, out traditionalTable);
        if (traditionalTable == null)
        {
            traditionalTable = new Dictionary<eOPTION_TYPE, string>();
            m_optionLanguageTable.Add((int)eMULTI_LANG.CHINESETRADITIONAL, traditionalTable);
        }

        englishTable.Add(type, einglish_text);
        japaneseTable.Add(type, japanese_text);
        simplifiedTable.Add(type, chinesesimplified_text);
        traditionalTable.Add(type, chinesetraditional_text);
    }
    /// <summary>
    /// Same four-language row layout and handling as DoLoopUiLanguage, storing into
    /// m_serverLanguageTable.
    /// </summary>
    private void DoLoopServerLanguage(int position, int totalCount)
    {
        int index = IntAtOffset(ref m_offset);
        string einglish_text = StringAtOffset(ref m_offset);
        string japanese_text = StringAtOffset(ref m_offset);
        string chinesesimplified_text = StringAtOffset(ref m_offset);
        string chinesetraditional_text = StringAtOffset(ref m_offset);

        Dictionary<int, string> englishTable;
        m_serverLanguageTable.TryGetValue((int)eMULTI_LANG.ENGLISH, out englishTable);
        if (englishTable == null)
        {
            englishTable = new Dictionary<int, string>();
            m_serverLanguageTable.Add((int)eMULTI_LANG.ENGLISH, englishTable);
        }
        Dictionary<int, string> japaneseTable;
        m_serverLanguageTable.TryGetValue((int)eMULTI_LANG.JAPANESE, out japaneseTable);
        if (japaneseTable == null)
        {
            japaneseTable = new Dictionary<int, string>();
            m_serverLanguageTable.Add((int)eMULTI_LANG.JAPANESE, japaneseTable);
        }
        Dictionary<int, string> simplifiedTable;
        m_serverLanguageTable.TryGetValue((int)eMULTI_LANG.CHINESESIMPLIFIED, out simplifiedTable);
        if (simplifiedTable == null)
        {
            simplifiedTable = new Dictionary<int, string>();
            m_serverLanguageTable.Add((int)eMULTI_LANG.CHINESESIMPLIFIED, simplifiedTable);
        }
        Dictionary<int, string> traditionalTable;
        m_serverLanguageTable.TryGetValue((int)eMULTI_LANG.CHINESETRADITIONAL, out traditionalTable);
        if (traditionalTable == null)
        {
            traditionalTable = new Dictionary<int, string>();
            m_serverLanguageTable.Add((int)eMULTI_LANG.CHINESETRADITIONAL, traditionalTable);
        }

        englishTable.Add(index, einglish_text);
        japaneseTable.Add(index, japanese_text);
        simplifiedTable.Add(index, chinesesimplified_text);
        traditionalTable.Add(index, chinesetraditional_text);
    }
    /// <summary>
    /// Same four-language row layout and handling as DoLoopUiLanguage, storing into
    /// m_tutorialLanguageTable.
    /// </summary>
    private void DoLoopTutorialLanguage(int position, int totalCount)
    {
        int index = IntAtOffset(ref m_offset);
        string einglish_text = StringAtOffset(ref m_offset);
        string japanese_text = StringAtOffset(ref m_offset);
        string chinesesimplified_text = StringAtOffset(ref m_offset);
        string chinesetraditional_text = StringAtOffset(ref m_offset);

        Dictionary<int, string> englishTable;
        m_tutorialLanguageTable.TryGetValue((int)eMULTI_LANG.ENGLISH, out englishTable);
        if (englishTable == null)
        {
            englishTable = new Dictionary<int, string>();
            m_tutorialLanguageTable.Add((int)eMULTI_LANG.ENGLISH, englishTable);
        }
        Dictionary<int, string> japaneseTable;
        m_tutorialLanguageTable.TryGetValue((int)eMULTI_LANG.JAPANESE, out japaneseTable);
        if (japaneseTable == null)
        {
            japaneseTable = new Dictionary<int, string>();
            m_tutorialLanguageTable.Add((int)eMULTI_LANG.JAPANESE, japaneseTable);
        }
        Dictionary<int, string> simplifiedTable;
        m_tutorialLanguageTable.TryGetValue((int)eMULTI_LANG.CHINESESIMPLIFIED, out simplifiedTable);
        if (simplifiedTable == null)
        {
            simplifiedTable = new Dictionary<int, string>();
            m_tutorialLanguageTable.Add((int)eMULTI_LANG.CHINESESIMPLIFIED, simplifiedTable);
        }
        Dictionary<int, string> traditionalTable;
        m_tutorialLanguageTable.TryGetValue((int)eMULTI_LANG.CHINESETRADITIONAL, out traditionalTable);
        if (traditionalTable == null)
        {
            traditionalTable = new Dictionary<int, string>();
            m_tutorialLanguageTable.Add((int)eMULTI_LANG.CHINESETRADITIONAL, traditionalTable);
        }

        englishTable.Add(index, einglish_text);
        japaneseTable.Add(index, japanese_text);
        simplifiedTable.Add(index, chinesesimplified_text);
        traditionalTable.Add(index, chinesetraditional_text);
    }
    /// <summary>
    /// Same four-language row layout and handling as DoLoopUiLanguage, storing into
    /// m_itemDescLanguageTable.
    /// </summary>
    private void DoLoopItemDescLanguage(int position, int totalCount)
    {
        int index = IntAtOffset(ref m_offset);
        string einglish_text = StringAtOffset(ref m_offset);
        string japanese_text = StringAtOffset(ref m_offset);
        string chinesesimplified_text = StringAtOffset(ref m_offset);
        string chinesetraditional_text = StringAtOffset(ref m_offset);

        Dictionary<int, string> englishTable;
        m_itemDescLanguageTable.TryGetValue((int)eMULTI_LANG.ENGLISH, out englishTable);
        if (englishTable == null)
        {
            englishTable = new Dictionary<int, string>();
            m_itemDescLanguageTable.Add((int)eMULTI_LANG.ENGLISH, englishTable);
        }
        Dictionary<int, string> japaneseTable;
        m_itemDescLanguageTable.TryGetValue((int)eMULTI_LANG.JAPANESE, out japaneseTable);
        if (japaneseTable == null)
        {
            japaneseTable = new Dictionary<int, string>();
            m_itemDescLanguageTable.Add((int)eMULTI_LANG.JAPANESE, japaneseTable);
        }
        Dictionary<int, string> simplifiedTable;
        m_itemDescLanguageTable.TryGetValue((int)eMULTI_LANG.CHINESESIMPLIFIED, out simplifiedTable);
        if (simplifiedTable == null)
        {
            simplifiedTable = new Dictionary<int, string>();
            m_itemDescLanguageTable.Add((int)eMULTI_LANG.CHINESESIMPLIFIED, simplifiedTable);
        }
        Dictionary<int, string> traditionalTable;
        m_itemDescLanguageTable.TryGetValue((int)eMULTI_LANG.CHINESETRADITIONAL, out traditionalTable);
        if (traditionalTable == null)
        {
            traditionalTable = new Dictionary<int, string>();
            m_itemDescLanguageTable.Add((int)eMULTI_LANG.CHINESETRADITIONAL, traditionalTable);
        }

        englishTable.Add(index, einglish_text);
        japaneseTable.Add(index, japanese_text);
        simplifiedTable.Add(index, chinesesimplified_text);
        traditionalTable.Add(index, chinesetraditional_text);
    }
    /// <summary>
    /// Same four-language row layout and handling as DoLoopUiLanguage, storing into
    /// m_itemLanguageTable.
    /// </summary>
    private void DoLoopItemLanguage(int position, int totalCount)
    {
        int index = IntAtOffset(ref m_offset);
        string einglish_text = StringAtOffset(ref m_offset);
        string japanese_text = StringAtOffset(ref m_offset);
        string chinesesimplified_text = StringAtOffset(ref m_offset);
        string chinesetraditional_text = StringAtOffset(ref m_offset);

        Dictionary<int, string> englishTable;
        m_itemLanguageTable.TryGetValue((int)eMULTI_LANG.ENGLISH, out englishTable);
        if (englishTable == null)
        {
            englishTable = new Dictionary<int, string>();
            m_itemLanguageTable.Add((int)eMULTI_LANG.ENGLISH, englishTable);
        }
        Dictionary<int, string> japaneseTable;
        m_itemLanguageTable.TryGetValue((int)eMULTI_LANG.JAPANESE, out japaneseTable);
        if (japaneseTable == null)
        {
            japaneseTable = new Dictionary<int, string>();
            m_itemLanguageTable.Add((int)eMULTI_LANG.JAPANESE, japaneseTable);
        }
        Dictionary<int, string> simplifiedTable;
        m_itemLanguageTable.TryGetValue((int)eMULTI_LANG.CHINESESIMPLIFIED, out simplifiedTable);
        if (simplifiedTable == null)
        {
            simplifiedTable = new Dictionary<int, string>();
            m_itemLanguageTable.Add((int)eMULTI_LANG.CHINESESIMPLIFIED, simplifiedTable);
        }
        Dictionary<int, string> traditionalTable;
        m_itemLanguageTable.TryGetValue((int)eMULTI_LANG.CHINESETRADITIONAL, out traditionalTable);
        if (traditionalTable == null)
        {
            traditionalTable = new Dictionary<int, string>();
            m_itemLanguageTable.Add((int)eMULTI_LANG.CHINESETRADITIONAL, traditionalTable);
        }

        englishTable.Add(index, einglish_text);
        japaneseTable.Add(index, japanese_text);
        simplifiedTable.Add(index, chinesesimplified_text);
        traditionalTable.Add(index, chinesetraditional_text);
    }
    /// <summary>
    /// Same four-language row layout and handling as DoLoopUiLanguage, storing into
    /// m_languageTable.
    /// </summary>
    private void DoLoopLanguage(int position, int totalCount)
    {
        int index = IntAtOffset(ref m_offset);
        string einglish_text = StringAtOffset(ref m_offset);
        string japanese_text = StringAtOffset(ref m_offset);
        string chinesesimplified_text = StringAtOffset(ref m_offset);
        string chinesetraditional_text = StringAtOffset(ref m_offset);

        Dictionary<int, string> englishTable;
        m_languageTable.TryGetValue((int)eMULTI_LANG.ENGLISH, out englishTable);
        if (englishTable == null)
        {
            englishTable = new Dictionary<int, string>();
            m_languageTable.Add((int)eMULTI_LANG.ENGLISH, englishTable);
        }
        Dictionary<int, string> japaneseTable;
        m_languageTable.TryGetValue((int)eMULTI_LANG.JAPANESE, out japaneseTable);
        if (japaneseTable == null)
        {
            japaneseTable = new Dictionary<int, string>();
            m_languageTable.Add((int)eMULTI_LANG.JAPANESE, japaneseTable);
        }
        Dictionary<int, string> simplifiedTable;
        m_languageTable.TryGetValue((int)eMULTI_LANG.CHINESESIMPLIFIED, out simplifiedTable);
        if (simplifiedTable == null)
        {
            simplifiedTable = new Dictionary<int, string>();
            m_languageTable.Add((int)eMULTI_LANG.CHINESESIMPLIFIED, simplifiedTable);
        }
        Dictionary<int, string> traditionalTable;
        m_languageTable.TryGetValue((int)eMULTI_LANG.CHINESETRADITIONAL, out traditionalTable);
        if (traditionalTable == null)
        {
            traditionalTable = new Dictionary<int, string>();
            m_languageTable.Add((int)eMULTI_LANG.CHINESETRADITIONAL, traditionalTable);
        }

        englishTable.Add(index, einglish_text);
        japaneseTable.Add(index, japanese_text);
        simplifiedTable.Add(index, chinesesimplified_text);
        traditionalTable.Add(index, chinesetraditional_text);
    }
    /// <summary>
    /// Same four-language row layout and handling as DoLoopUiLanguage, storing into
    /// m_monsterLanguageTable.
    /// </summary>
    private void DoLoopMonsterLanguage(int position, int totalCount)
    {
        int index = IntAtOffset(ref m_offset);
        string einglish_text = StringAtOffset(ref m_offset);
        string japanese_text = StringAtOffset(ref m_offset);
        string chinesesimplified_text = StringAtOffset(ref m_offset);
        string chinesetraditional_text = StringAtOffset(ref m_offset);

        Dictionary<int, string> englishTable;
        m_monsterLanguageTable.TryGetValue((int)eMULTI_LANG.ENGLISH, out englishTable);
        if (englishTable == null)
        {
            englishTable = new Dictionary<int, string>();
            m_monsterLanguageTable.Add((int)eMULTI_LANG.ENGLISH, englishTable);
        }
        Dictionary<int, string> japaneseTable;
        m_monsterLanguageTable.TryGetValue((int)eMULTI_LANG.JAPANESE, out japaneseTable);
        if (japaneseTable == null)
        {
            japaneseTable = new Dictionary<int, string>();
            m_monsterLanguageTable.Add((int)eMULTI_LANG.JAPANESE, japaneseTable);
        }
        Dictionary<int, string> simplifiedTable;
        m_monsterLanguageTable.TryGetValue((int)eMULTI_LANG.CHINESESIMPLIFIED, out simplifiedTable);
        if (simplifiedTable == null)
        {
            simplifiedTable = new Dictionary<int, string>();
            m_monsterLanguageTable.Add((int)eMULTI_LANG.CHINESESIMPLIFIED, simplifiedTable);
        }
        Dictionary<int, string> traditionalTable;
        m_monsterLanguageTable.TryGetValue((int)eMULTI_LANG.CHINESETRADITIONAL, out traditionalTable);
        if (traditionalTable == null)
        {
            traditionalTable = new Dictionary<int, string>();
            m_monsterLanguageTable.Add((int)eMULTI_LANG.CHINESETRADITIONAL, traditionalTable);
        }

        englishTable.Add(index, einglish_text);
        japaneseTable.Add(index, japanese_text);
        simplifiedTable.Add(index, chinesesimplified_text);
        traditionalTable.Add(index, chinesetraditional_text);
    }
    /// <summary>
    /// Reads one TIP row and keeps only its language index; the tip index column is read only to
    /// keep m_offset aligned.
    /// </summary>
    private void DoLoopTip(int position, int totalCount)
    {
        if (m_tips == null)
        {
            m_tips = new List<int>();
        }

        int index = IntAtOffset(ref m_offset);
        int langIdx = IntAtOffset(ref m_offset);

        m_tips.Add(langIdx);
    }
    /// <summary>
    /// Reads one SLANG_ID row, which is a single string.
    /// </summary>
    private void DoLoopSlangId(int position, int totalCount)
    {
        if (m_slangIdTable == null)
        {
            m_slangIdTable = new List<string>();
        }

        string text = StringAtOffset(ref m_offset);

        m_slangIdTable.Add(text);
    }
    /// <summary>
    /// Reads one SLANG_CHAT row, which is a single string.
    /// </summary>
    private void DoLoopSlangChat(int position, int totalCount)
    {
        if (m_slangChatTable == null)
        {
            m_slangChatTable = new List<string>();
        }

        string text = StringAtOffset(ref m_offset);

        m_slangChatTable.Add(text);
    }
    /// <summary>
    /// Reads one QUEST row, where the item type and class are enum names. Rows are appended with no
    /// duplicate check.
    /// </summary>
    private void DoLoopQuest(int position, int totalCount)
    {
        KQuest data = new KQuest();
        data.m_index = IntAtOffset(ref m_offset);
        data.m_type = (eQUEST_TYPE)Enum.Parse(typeof(eQUEST_TYPE), StringAtOffset(ref m_offset));
        data.m_langIdx = IntAtOffset(ref m_offset);
        data.m_tagetCount = IntAtOffset(ref m_offset);
        data.m_itemType = (eITEM_TYPE)Enum.Parse(typeof(eITEM_TYPE), StringAtOffset(ref m_offset));
        data.m_itemClass = (eITEM_CLASS)Enum.Parse(typeof(eITEM_CLASS), StringAtOffset(ref m_offset));
        data.m_rewardItemIndex = IntAtOffset(ref m_offset);
        data.m_rewardItemCount = IntAtOffset(ref m_offset);
        data.m_conditionFloor = IntAtOffset(ref m_offset);
        data.m_conditionLevel = IntAtOffset(ref m_offset);

        m_questTable.Add(data);
    }
    /// <summary>
    /// Reads one ACHIEVEMENT row. The target is a 64-bit column, unlike the quest target.
    /// </summary>
    void DoLoopAchievement(int position, int totalCount)
    {
        KAchievement data = new KAchievement();
        data.m_index = IntAtOffset(ref m_offset);
        data.m_type = (eACHIEVEMENT_TYPE)Enum.Parse(typeof(eACHIEVEMENT_TYPE), StringAtOffset(ref m_offset));
        data.m_description = StringAtOffset(ref m_offset);
        data.m_langIdx = IntAtOffset(ref m_offset);
        data.m_tagetCount = Int64AtOffset(ref m_offset);
        data.m_rewardItemIndex = IntAtOffset(ref m_offset);
        data.m_rewardItemCount = IntAtOffset(ref m_offset);
        data.m_titleIndex = IntAtOffset(ref m_offset);

        List<KAchievement> achievements = null;
        // The row that creates its type's list is also recorded in m_baseAchievement, so that list
        // holds the first row of each type in file order.
        if (m_achievementTable.TryGetValue(data.m_type, out achievements) == false)
        {
            achievements = new List<KAchievement>();
            m_achievementTable.Add(data.m_type, achievements);
            m_baseAchievement.Add(data);
        }
        achievements.Add(data);
    }
    /// <summary>
    /// Reads one PVPREWARD row: a rank range and four item and count pairs, all kept even when they
    /// are 0.
    /// </summary>
    private void DoLoopChallengeReward(int position, int totalCount)
    {
        KChallengeRewardData data = new KChallengeRewardData();
        data.m_index = IntAtOffset(ref m_offset);
        data.m_beginRank = IntAtOffset(ref m_offset);
        data.m_endRank = IntAtOffset(ref m_offset);
        data.m_itemIndexs = new List<int>();
        data.m_itemCounts = new List<int>();

        for (int i = 0; i < 4; ++i)
        {
            data.m_itemIndexs.Add(IntAtOffset(ref m_offset));
            data.m_itemCounts.Add(IntAtOffset(ref m_offset));
        }

        m_challengeRewardTable.Add(data);
    }
    /// <summary>
    /// Reads one CHALLENGETOWERREWARD row, laid out like a PVPREWARD row.
    /// </summary>
    private void DoLoopTowerReward(int position, int totalCount)
    {
        if (m_towerRewardTable == null)
        {
            m_towerRewardTable = new List<KTowerRewardData>();
        }

        KTowerRewardData data = new KTowerRewardData();
        data.m_index = IntAtOffset(ref m_offset);
        data.m_beginRank = IntAtOffset(ref m_offset);
        data.m_endRank = IntAtOffset(ref m_offset);
        data.m_itemIndexs = new List<int>();
        data.m_itemCounts = new List<int>();

        for (int i = 0; i < 4; ++i)
        {
            data.m_itemIndexs.Add(IntAtOffset(ref m_offset));
            data.m_itemCounts.Add(IntAtOffset(ref m_offset));
        }

        m_towerRewardTable.Add(data);
    }
    /// <summary>
    /// Reads one CHALLENGETOWER row, keyed by floor.
    /// </summary>
    private void DoLoopTower(int position, int totalCount)
    {
        if (m_towerDatas == null)
        {
            m_towerDatas = new Dictionary<int, KTowerData>();
        }

        KTowerData data = new KTowerData();
        data.m_floor = IntAtOffset(ref m_offset);
        data.m_itemType = (eITEM_TYPE)Enum.Parse(typeof(eITEM_TYPE), StringAtOffset(ref m_offset));
        data.m_itemClass = (eITEM_CLASS)Enum.Parse(typeof(eITEM_CLASS), StringAtOffset(ref m_offset));
        data.m_itemIndex = IntAtOffset(ref m_offset);
        data.m_itemCount = IntAtOffset(ref m_offset);
        data.m_level = IntAtOffset(ref m_offset);
        data.m_health = IntAtOffset(ref m_offset);
        data.m_attack = IntAtOffset(ref m_offset);
        data.m_defense = IntAtOffset(ref m_offset);
        data.m_addBossCount = IntAtOffset(ref m_offset);
        data.m_addBossBuffCount = IntAtOffset(ref m_offset);
        data.m_minionCount = IntAtOffset(ref m_offset);
        data.m_bossIndex = IntAtOffset(ref m_offset);

        m_towerDatas.Add(data.m_floor, data);
    }
    /// <summary>
    /// Reads one GUILDDUNGEONLEVEL row, keyed by dungeon level.
    /// </summary>
    private void DoLoopGuildDungeon(int position, int totalCount)
    {
        KGuildDungeonData data = new KGuildDungeonData();

        data.m_dungeonLevel = IntAtOffset(ref m_offset);
        data.m_dropMinCount = IntAtOffset(ref m_offset);
        data.m_dropMaxCount = IntAtOffset(ref m_offset);
        data.m_monsterLevel = IntAtOffset(ref m_offset);
        data.m_bossMonsterCount = IntAtOffset(ref m_offset);

        m_guildDungeonTable.Add(data.m_dungeonLevel, data);
    }
    /// <summary>
    /// Reads one GuildHolyItemBuff row and appends it, keeping file order for the threshold scans.
    /// </summary>
    private void DoLoopGuildHolyItemBuff(int position, int totalCount)
    {
        KGuildHolyItemBuffData data = new KGuildHolyItemBuffData();

        data.m_index = IntAtOffset(ref m_offset);
        data.m_buffPoint = IntAtOffset(ref m_offset);
        data.m_buffValue = IntAtOffset(ref m_offset);

        m_guildHolyItemBuffTable.Add(data);
    }
    /// <summary>
    /// Reads one MAP row: a floor, a count and ten monster slots with 0 dropped. m_monsterIndexs
    /// stays null when all ten slots are 0.
    /// </summary>
    private void DoLoopMap(int position, int totalCount)
    {
        if (m_mapDatas == null)
        {
            m_mapDatas = new List<KMapData>();
        }

        KMapData data = new KMapData();
        data.m_floor = IntAtOffset(ref m_offset);
        data.m_count = IntAtOffset(ref m_offset);
        int index;
        for (int i = 0; i < 10; ++i)
        {
            index = IntAtOffset(ref m_offset);
            if (index == 0)
                continue;

            if (data.m_monsterIndexs == null)
            {
                data.m_monsterIndexs = new List<int>();
            }

            data.m_monsterIndexs.Add(index);
        }

        // A floor already in the list, whether it came from the file or was filled in, drops the
        // new row.
        for (int i = 0; i < m_mapDatas.Count; ++i)
        {
            if (m_mapDatas[i].m_floor == data.m_floor)
            {
                return;
            }
        }
        // When the new floor is more than one above the last stored floor, each floor in between
        // gets a copy of the last row's count and monster list. With a last floor of 3 and a new
        // floor of 7, checkFloor is 4, so floors 4, 5 and 6 are added as copies of floor 3 and
        // then floor 7 is added. A new floor at or below the last one is appended with no filling.
        if (m_mapDatas.Count > 0)
        {
            
            int lastIndex = m_mapDatas.Count;
            KMapData lastData = m_mapDatas[lastIndex - 1];
            int lastFloor = lastData.m_floor;
            int checkFloor = data.m_floor - lastData.m_floor;
            if (checkFloor > 1)
            {
                for (int i = 0; i < checkFloor - 1; ++i)
                {
                    KMapData addData = new KMapData();
                    addData.m_floor = lastData.m_floor + i + 1;
                    addData.m_count = lastData.m_count;
                    addData.m_monsterIndexs = new List<int>();
                    // The copy requires the last row's monster list to exist, meaning it had at
                    // least one non-zero monster slot. Boss lists are not copied; the boss table
                    // loads after MAP and matches the filled floors by their own floor numbers.
                    for (int j = 0; j < lastData.m_monsterIndexs.Count; ++j)
                    {
                        addData.m_monsterIndexs.Add(lastData.m_monsterIndexs[j]);
                    }
                    m_mapDatas.Add(addData);
                }
            }

            m_mapDatas.Add(data);
        }
        else
        {
            m_mapDatas.Add(data);
        }
    }
    /// <summary>
    /// Reads one MAP_BOSSMONSTER_TABLE row and adds up to five boss indexes to the map row for its
    /// floor, counting each one in m_bossCount. MAP must load first. For a floor with no map row,
    /// all five slots are still read to keep m_offset aligned, but the bosses are dropped. Repeated
    /// rows for one floor append.
    /// </summary>
    private void DoLoopMapBossMonster(int position, int totalCount)
    {
        int floor = IntAtOffset(ref m_offset);
        KMapData mapData = null;
        for (int i = 0; i < m_mapDatas.Count; ++i)
        {
            if (floor == m_mapDatas[i].m_floor)
            {
                mapData = m_mapDatas[i];
                break;
            }
        }

        int bossIndex;
        for (int i = 0; i < 5; ++i)
        {
            bossIndex = IntAtOffset(ref m_offset);
            if (bossIndex == 0)
                continue;

            if (mapData != null)
            {
                if (mapData.m_bossIndexs == null)
                {
                    mapData.m_bossIndexs = new List<int>();
                }

                mapData.m_bossIndexs.Add(bossIndex);
                mapData.m_bossCount++;
            }
        }
    }
    /// <summary>
    /// Reads one CLIMBINGREWARDITEM row and appends it.
    /// </summary>
    private void DoClimbingRewardItem(int position, int totalCount)
    {
        if (m_climbingRewardDatas == null)
        {
            m_climbingRewardDatas = new List<KClimbingRewardData>();
        }

        KClimbingRewardData data = new KClimbingRewardData();

        data.m_rewardIndex = IntAtOffset(ref m_offset);
        data.m_checkFloor = IntAtOffset(ref m_offset);
        data.m_conditionFloor = IntAtOffset(ref m_offset);
        data.m_itemType = (eITEM_TYPE)Enum.Parse(typeof(eITEM_TYPE), StringAtOffset(ref m_offset));
        data.m_itemClass = (eITEM_CLASS)Enum.Parse(typeof(eITEM_CLASS), StringAtOffset(ref m_offset));
        data.m_itemIndex = IntAtOffset(ref m_offset);
        data.m_itemCount = IntAtOffset(ref m_offset);

        m_climbingRewardDatas.Add(data);
    }
    private void DoLoopExp(int position, int totalCount)
    {
        if (m_expDatas == null)
        {
            m_expDatas = new Dictionary<int, long>();
        }

        int levelIndex = IntAtOffset(ref m_offset);

        if (m_expDatas.ContainsKey(levelIndex) == true)
        {
            return;
        }

        long levelUpExp = Int64AtOffset(ref m_offset);
        m_expDatas.Add(levelIndex, levelUpExp);
    }
    /// <summary>
    /// Reads one ANI_CHAMP row. The unit's list is created before the name columns are read, and
    /// the action name is read only to keep m_offset aligned.
    /// </summary>
    private void DoLoopAnimation(int position, int totalCount)
    {
        if (m_animationDatas == null)
        {
            m_animationDatas = new Dictionary<int, List<string>>();
        }

        int unitIndex = IntAtOffset(ref m_offset);
        List<string> filenames = null;
        if (m_animationDatas.TryGetValue(unitIndex, out filenames) == false)
        {
            filenames = new List<string>();
            m_animationDatas.Add(unitIndex, filenames);
        }
        string actionName = StringAtOffset(ref m_offset);
        string filename = StringAtOffset(ref m_offset);

        filenames.Add(filename);
    }
    /// <summary>
    /// Reads one ITEM_SET row. All seven set option slots are stored as read, zeros included, and
    /// when an index repeats the first row stays.
    /// </summary>
    private void DoLoopItemSet(int position, int totalCount)
    {
        if (m_itemSetDatas == null)
        {
            m_itemSetDatas = new Dictionary<int, KItemSetData>();
        }

        KItemSetData setData;
        KItemSetData data = new KItemSetData();

        data.m_index = IntAtOffset(ref m_offset);
        data.m_setName = StringAtOffset(ref m_offset);
        data.m_langIdx = IntAtOffset(ref m_offset);
        data.m_setCount = ShortAtOffset(ref m_offset);

        setData = data;
        for (int i = 0; i < 7; ++i)
        {
            setData.m_setOptions[i] = IntAtOffset(ref m_offset);
        }

        if (m_itemSetDatas.ContainsKey(setData.m_index) == true)
        {
            return;
        }

        m_itemSetDatas.Add(setData.m_index, setData);
    }
    /// <summary>
    /// Reads one ITEM_RANDOMBOX row. The range bounds are floats that GetRandomBoxItemData compares
    /// with its integer roll. Six count slots are written into m_counts, which must have room for
    /// them.
    /// </summary>
    private void DoLoopItemRandomBox(int position, int totalCount)
    {
        if (m_itemRandomTable == null)
        {
            m_itemRandomTable = new List<KItemRandomBoxData>();
        }

        KItemRandomBoxData data = new KItemRandomBoxData();

        data.m_index = IntAtOffset(ref m_offset);
        data.m_name = StringAtOffset(ref m_offset);
        data.m_class = (eITEM_CLASS)Enum.Parse(typeof(eITEM_CLASS), StringAtOffset(ref m_offset));
        data.m_itemIndex = IntAtOffset(ref m_offset);
        data.m_min = FloatAtOffset(ref m_offset);
        data.m_max = FloatAtOffset(ref m_offset);
        int max = 6;
        for (int i = 0; i < max; ++i)
        {
            data.m_counts[i] = IntAtOffset(ref m_offset);
        }

        m_itemRandomTable.Add(data);
    }
    /// <summary>
    /// Reads one ITEM_CONSUMABLE row into m_itemDatas and m_consumableItemDatas but not into
    /// m_itemAll, so neither GetRandomItemData overload returns a consumable. m_itemDatas must
    /// already exist.
    /// </summary>
    private void DoLoopItemConsumable(int position, int totalCount)
    {
        if (m_consumableItemDatas == null)
        {
            m_consumableItemDatas = new List<KItemData>();
        }

        KConsumableItemData data = new KConsumableItemData();
        data.m_category = eITEM_CATEGORY.CONSUMABLE;

        data.m_index = IntAtOffset(ref m_offset);
        data.m_name = StringAtOffset(ref m_offset);
        data.m_type = (eITEM_TYPE)Enum.Parse(typeof(eITEM_TYPE), StringAtOffset(ref m_offset));
        data.m_class = (eITEM_CLASS)Enum.Parse(typeof(eITEM_CLASS), StringAtOffset(ref m_offset));
        data.m_fileName = StringAtOffset(ref m_offset);
        data.m_image = StringAtOffset(ref m_offset);
        data.m_description = StringAtOffset(ref m_offset);
        data.m_linkBuffIndex = IntAtOffset(ref m_offset);
        data.m_maxStackCount = IntAtOffset(ref m_offset);
        data.m_dropFloor = IntAtOffset(ref m_offset);
        data.m_maxEnchantLevel = IntAtOffset(ref m_offset);
        data.m_requireLevel = IntAtOffset(ref m_offset);
        data.m_optionCount = ShortAtOffset(ref m_offset);
        for (int i = 0; i < DEFINE.OPTION_MAX_COUNT; ++i)
        {
            int option = IntAtOffset(ref m_offset);
            if (option == 0)
                continue;

            if (data.m_options == null)
            {
                data.m_options = new List<int>();
            }

            data.m_options.Add(option);
        }
        data.m_setIndex = IntAtOffset(ref m_offset);
        data.m_questIndex = IntAtOffset(ref m_offset);
        data.m_questCount = IntAtOffset(ref m_offset);
        data.m_transformItemIndex = IntAtOffset(ref m_offset);

        // The duplicate check uses the shared item dictionary, so an index already taken by any
        // earlier item file drops this row.
        if (m_itemDatas.ContainsKey(data.m_index) == true)
        {
            return;
        }

        // 모든 아이템 타입에 리스트를 추가해줍니다.
        m_itemDatas.Add(data.m_index, data);
        m_consumableItemDatas.Add(data);
    }
    /// <summary>
    /// Reads one ITEM_COSTUME row. Four option slots are read with 0 dropped, and the row is
    /// appended with no duplicate check.
    /// </summary>
    private void DoLoopItemCostume(int position, int totalCount)
    {
        if (m_costumeItemDatas == null)
        {
            m_costumeItemDatas = new List<KCostumeItemData>();
        }

        KCostumeItemData data = new KCostumeItemData();

        data.m_index = IntAtOffset(ref m_offset);
        data.m_name = StringAtOffset(ref m_offset);
        data.m_langItemIdx = IntAtOffset(ref m_offset);
        data.m_fileName = StringAtOffset(ref m_offset);
        data.m_icon = StringAtOffset(ref m_offset);
        data.m_picture = StringAtOffset(ref m_offset);
        data.m_desc = StringAtOffset(ref m_offset);
        data.m_actionIdx = IntAtOffset(ref m_offset);
        data.m_skillVFxFilename = StringAtOffset(ref m_offset);
        data.m_headupHeight = FloatAtOffset(ref m_offset);
        data.m_cameraHeight = FloatAtOffset(ref m_offset);

        for (int i = 0; i < 4; ++i)
        {
            int option = IntAtOffset(ref m_offset);
            if (option == 0)
                continue;

            if (data.m_options == null)
            {
                data.m_options = new List<int>();
            }

            data.m_options.Add(option);
        }

        m_costumeItemDatas.Add(data);
    }
    /// <summary>
    /// Reads one ITEM_RUNEALPHABET row with its category set to CONSUMABLE. The row goes into
    /// m_itemDatas, the consumable list and m_runeWordDatas, but not m_itemAll. Its layout is the
    /// consumable layout with a combination name column after the description.
    /// </summary>
    private void DoLoopItemRuneAlphabet(int position, int totalCount)
    {
        if (m_consumableItemDatas == null)
        {
            m_consumableItemDatas = new List<KItemData>();
        }

        if (m_runeWordDatas == null)
        {
            m_runeWordDatas = new List<KItemData>();
        }

        KRuneAlphabetItemData data = new KRuneAlphabetItemData();
        data.m_category = eITEM_CATEGORY.CONSUMABLE;

        data.m_index = IntAtOffset(ref m_offset);
        data.m_name = StringAtOffset(ref m_offset);
        data.m_type = (eITEM_TYPE)Enum.Parse(typeof(eITEM_TYPE), StringAtOffset(ref m_offset));
        data.m_class = (eITEM_CLASS)Enum.Parse(typeof(eITEM_CLASS), StringAtOffset(ref m_offset));
        data.m_fileName = StringAtOffset(ref m_offset);
        data.m_image = StringAtOffset(ref m_offset);
        data.m_description = StringAtOffset(ref m_offset);
        data.m_combinationName = StringAtOffset(ref m_offset);
        data.m_linkBuffIndex = IntAtOffset(ref m_offset);
        data.m_maxStackCount = IntAtOffset(ref m_offset);
        data.m_dropFloor = IntAtOffset(ref m_offset);
        data.m_maxEnchantLevel = IntAtOffset(ref m_offset);
        data.m_requireLevel = IntAtOffset(ref m_offset);
        data.m_optionCount = ShortAtOffset(ref m_offset);
        for (int i = 0; i < DEFINE.OPTION_MAX_COUNT; ++i)
        {
            int option = IntAtOffset(ref m_offset);
            if (option == 0)
                continue;

            if (data.m_options == null)
            {
                data.m_options = new List<int>();
            }

            data.m_options.Add(option);
        }
        data.m_setIndex = IntAtOffset(ref m_offset);
        data.m_questIndex = IntAtOffset(ref m_offset);
        data.m_questCount = IntAtOffset(ref m_offset);
        data.m_transformItemIndex = IntAtOffset(ref m_offset);

        if (m_itemDatas.ContainsKey(data.m_index) == true)
        {
            return;
        }

        // 모든 아이템 타입에 리스트를 추가해줍니다.
        m_itemDatas.Add(data.m_index, data);
        m_consumableItemDatas.Add(data);
        m_runeWordDatas.Add(data);
    }
    /// <summary>
    /// Reads one ITEM_ACCESSORY row. Like the weapon and armor loaders, it creates m_itemDatas and
    /// m_itemAll when they are missing, and files RARE, LEGEND and SET rows into the per-type pools
    /// that GetRandomItemData draws from. Rows of other classes go only into the general tables.
    /// </summary>
    private void DoLoopItemAccesory(int position, int totalCount)
    {
        if (m_itemDatas == null)
        {
            m_itemDatas = new Dictionary<int, KItemData>();
        }

        if (m_itemAll == null)
        {
            m_itemAll = new List<KItemData>();
        }

        KAccesoryItemData data = new KAccesoryItemData();
        data.m_category = eITEM_CATEGORY.ACCESSORY;

        data.m_index = IntAtOffset(ref m_offset);
        data.m_name = StringAtOffset(ref m_offset);
        data.m_type = (eITEM_TYPE)Enum.Parse(typeof(eITEM_TYPE), StringAtOffset(ref m_offset));
        data.m_subType = (eITEM_SUBTYPE)Enum.Parse(typeof(eITEM_SUBTYPE), StringAtOffset(ref m_offset));
        data.m_slot = (eITEM_SLOT)Enum.Parse(typeof(eITEM_SLOT), StringAtOffset(ref m_offset));
        data.m_class = (eITEM_CLASS)Enum.Parse(typeof(eITEM_CLASS), StringAtOffset(ref m_offset));
        data.m_fileName = StringAtOffset(ref m_offset);
        data.m_image = StringAtOffset(ref m_offset);
        data.m_maxStackCount = IntAtOffset(ref m_offset);
        data.m_dropFloor = IntAtOffset(ref m_offset);
        data.m_maxEnchantLevel = IntAtOffset(ref m_offset);
        data.m_requireLevel = IntAtOffset(ref m_offset);
        // Accessory rows carry a resist float where armor rows have defense; otherwise the two
        // share a layout.
        data.m_resist = FloatAtOffset(ref m_offset);
        data.m_PvariationMin = IntAtOffset(ref m_offset);
        data.m_PvariationMax = IntAtOffset(ref m_offset);
        data.m_optionCount = ShortAtOffset(ref m_offset);
        for (int i = 0; i < DEFINE.OPTION_MAX_COUNT; ++i)
        {
            int option = IntAtOffset(ref m_offset);
            if (option == 0)
                continue;

            if (data.m_options == null)
            {
                data.m_options = new List<int>();
            }

            data.m_options.Add(option);
        }
        data.m_setIndex = IntAtOffset(ref m_offset);
        data.m_questIndex = IntAtOffset(ref m_offset);
        data.m_questCount = IntAtOffset(ref m_offset);
        data.m_transformItemIndex = IntAtOffset(ref m_offset);

        if (m_itemDatas.ContainsKey(data.m_index) == true)
        {
            return;
        }

        // 모든 아이템 타입에 리스트를 추가해줍니다.
        m_itemDatas.Add(data.m_index, data);
        m_itemAll.Add(data);

        switch (data.m_class)
        {
            case eITEM_CLASS.RARE:
                List<KItemData> itemDatas = null;
                if (m_itemTable.TryGetValue(data.m_type, out itemDatas) == false)
                {
                    itemDatas = new List<KItemData>();
                    m_itemTable.Add(data.m_type, itemDatas);
                }
                itemDatas.Add(data);
                break;
            case eITEM_CLASS.LEGEND:

                List<KItemData> legendDatas = null;
                if (m_legendItemTable.TryGetValue(data.m_type, out legendDatas) == false)
                {
                    legendDatas = new List<KItemData>();
                    m_legendItemTable.Add(data.m_type, legendDatas);
                }
                legendDatas.Add(data);
                break;
            case eITEM_CLASS.SET:
                List<KItemData> setDatas = null;
                if (m_setItemTable.TryGetValue(data.m_type, out setDatas) == false)
                {
                    setDatas = new List<KItemData>();
                    m_setItemTable.Add(data.m_type, setDatas);
                }
                setDatas.Add(data);
                break;
        }
    }
    /// <summary>
    /// Reads one ITEM_ARMOR row with the same handling as DoLoopItemAccesory, with a defense column
    /// in place of resist.
    /// </summary>
    private void DoLoopItemArmor(int position, int totalCount)
    {
        if (m_itemDatas == null)
        {
            m_itemDatas = new Dictionary<int, KItemData>();
        }

        if (m_itemAll == null)
        {
            m_itemAll = new List<KItemData>();
        }

        KArmorItemData data = new KArmorItemData();
        data.m_category = eITEM_CATEGORY.WEAR;

        data.m_index = IntAtOffset(ref m_offset);
        data.m_name = StringAtOffset(ref m_offset);
        data.m_type = (eITEM_TYPE)Enum.Parse(typeof(eITEM_TYPE), StringAtOffset(ref m_offset));
        data.m_subType = (eITEM_SUBTYPE)Enum.Parse(typeof(eITEM_SUBTYPE), StringAtOffset(ref m_offset));
        data.m_slot = (eITEM_SLOT)Enum.Parse(typeof(eITEM_SLOT), StringAtOffset(ref m_offset));
        data.m_class = (eITEM_CLASS)Enum.Parse(typeof(eITEM_CLASS), StringAtOffset(ref m_offset));
        data.m_fileName = StringAtOffset(ref m_offset);
        data.m_image = StringAtOffset(ref m_offset);
        data.m_maxStackCount = IntAtOffset(ref m_offset);
        data.m_dropFloor = IntAtOffset(ref m_offset);
        data.m_maxEnchantLevel = IntAtOffset(ref m_offset);
        data.m_requireLevel = IntAtOffset(ref m_offset);
        data.m_defense = FloatAtOffset(ref m_offset);
        data.m_PvariationMin = IntAtOffset(ref m_offset);
        data.m_PvariationMax = IntAtOffset(ref m_offset);
        data.m_optionCount = ShortAtOffset(ref m_offset);
        for (int i = 0; i < DEFINE.OPTION_MAX_COUNT; ++i)
        {
            int option = IntAtOffset(ref m_offset);
            if (option == 0)
                continue;

            if (data.m_options == null)
            {
                data.m_options = new List<int>();
            }

            data.m_options.Add(option);
        }
        data.m_setIndex = IntAtOffset(ref m_offset);
        data.m_questIndex = IntAtOffset(ref m_offset);
        data.m_questCount = IntAtOffset(ref m_offset);
        data.m_transformItemIndex = IntAtOffset(ref m_offset);

        if (m_itemDatas.ContainsKey(data.m_index) == true)
        {
            return;
        }

        // 모든 아이템 타입에 리스트를 추가해줍니다.
        m_itemDatas.Add(data.m_index, data);
        m_itemAll.Add(data);

        switch (data.m_class)
        {
            case eITEM_CLASS.RARE:
                List<KItemData> itemDatas = null;
                if (m_itemTable.TryGetValue(data.m_type, out itemDatas) == false)
                {
                    itemDatas = new List<KItemData>();
                    m_itemTable.Add(data.m_type, itemDatas);
                }
                itemDatas.Add(data);
                break;
            case eITEM_CLASS.LEGEND:

                List<KItemData> legendDatas = null;
                if (m_legendItemTable.TryGetValue(data.m_type, out legendDatas) == false)
                {
                    legendDatas = new List<KItemData>();
                    m_legendItemTable.Add(data.m_type, legendDatas);
                }
                legendDatas.Add(data);
                break;
            case eITEM_CLASS.SET:
                List<KItemData> setDatas = null;
                if (m_setItemTable.TryGetValue(data.m_type, out setDatas) == false)
                {
                    setDatas = new List<KItemData>();
                    m_setItemTable.Add(data.m_type, setDatas);
                }
                setDatas.Add(data);
                break;
        }
    }
    /// <summary>
    /// Reads one ITEM_WEAPON row, the longest item layout, with damage, damage gap, action index,
    /// range and speed columns before the option count. As the first item file in Load, it creates
    /// m_itemDatas and m_itemAll for the item files after it.
    /// </summary>
    private void DoLoopItemWeapon(int position, int totalCount)
    {
        if (m_itemDatas == null)
        {
            m_itemDatas = new Dictionary<int, KItemData>();
        }

        if (m_itemAll == null)
        {
            m_itemAll = new List<KItemData>();
        }

        KWeaponItemData data = new KWeaponItemData();
        data.m_category = eITEM_CATEGORY.WEAPON;

        data.m_index = IntAtOffset(ref m_offset);
        data.m_name = StringAtOffset(ref m_offset);
        data.m_type = (eITEM_TYPE)Enum.Parse(typeof(eITEM_TYPE), StringAtOffset(ref m_offset));
        data.m_subType = (eITEM_SUBTYPE)Enum.Parse(typeof(eITEM_SUBTYPE), StringAtOffset(ref m_offset));
        data.m_slot = (eITEM_SLOT)Enum.Parse(typeof(eITEM_SLOT), StringAtOffset(ref m_offset));
        data.m_class = (eITEM_CLASS)Enum.Parse(typeof(eITEM_CLASS), StringAtOffset(ref m_offset));
        data.m_fileName = StringAtOffset(ref m_offset);
        data.m_image = StringAtOffset(ref m_offset);
        data.m_maxStackCount = IntAtOffset(ref m_offset);
        data.m_dropFloor = IntAtOffset(ref m_offset);
        data.m_maxEnchantLevel = IntAtOffset(ref m_offset);
        data.m_requireLevel = IntAtOffset(ref m_offset);
        data.m_weaponDamage = IntAtOffset(ref m_offset);
        data.m_PvariationMin = IntAtOffset(ref m_offset);
        data.m_PvariationMax = IntAtOffset(ref m_offset);
        data.m_damageGapMin = FloatAtOffset(ref m_offset);
        data.m_damageGapMax = FloatAtOffset(ref m_offset);
        data.m_actionIndex = IntAtOffset(ref m_offset);
        data.m_range = FloatAtOffset(ref m_offset);
        data.m_weaponSpeed = FloatAtOffset(ref m_offset);
        data.m_optionCount = ShortAtOffset(ref m_offset);
        for (int i = 0; i < DEFINE.OPTION_MAX_COUNT; ++i)
        {
            int option = IntAtOffset(ref m_offset);
            if (option == 0)
                continue;

            if (data.m_options == null)
            {
                data.m_options = new List<int>();
            }

            data.m_options.Add(option);
        }
        data.m_setIndex = IntAtOffset(ref m_offset);
        data.m_questIndex = IntAtOffset(ref m_offset);
        data.m_questCount = IntAtOffset(ref m_offset);
        data.m_transformItemIndex = IntAtOffset(ref m_offset);

        if (m_itemDatas.ContainsKey(data.m_index) == true)
        {
            return;
        }

        // 모든 아이템 타입에 리스트를 추가해줍니다.
        m_itemDatas.Add(data.m_index, data);
        m_itemAll.Add(data);

        switch (data.m_class)
        {
            case eITEM_CLASS.RARE:
                List<KItemData> itemDatas = null;
                if (m_itemTable.TryGetValue(data.m_type, out itemDatas) == false)
                {
                    itemDatas = new List<KItemData>();
                    m_itemTable.Add(data.m_type, itemDatas);
                }
                itemDatas.Add(data);
                break;
            case eITEM_CLASS.LEGEND:

                List<KItemData> legendDatas = null;
                if (m_legendItemTable.TryGetValue(data.m_type, out legendDatas) == false)
                {
                    legendDatas = new List<KItemData>();
                    m_legendItemTable.Add(data.m_type, legendDatas);
                }
                legendDatas.Add(data);
                break;
            case eITEM_CLASS.SET:
                List<KItemData> setDatas = null;
                if (m_setItemTable.TryGetValue(data.m_type, out setDatas) == false)
                {
                    setDatas = new List<KItemData>();
                    m_setItemTable.Add(data.m_type, setDatas);
                }
                setDatas.Add(data);
                break;
        }
    }
    #endregion

    /// <summary>
    /// Coroutine that parses every table once. Each file is awaited before the next starts, since
    /// all files share m_offset and m_currentByteArray. m_isLoaded is set only after the last file,
    /// so a Load started before then parses every file again.
    /// </summary>
    public IEnumerator Load()
    {
        if (m_isLoaded)
            yield break;

        yield return StartCoroutine(LoadAssetWithLoopCallback("RUNESLOTTYPE", DoLoopRuneSlotTable));
        yield return StartCoroutine(LoadAssetWithLoopCallback("EVENTATTENDANCE", DoLoopAccumRewardTable));
        yield return StartCoroutine(LoadAssetWithLoopCallback("LEVEL_DUNGEON", DoLoopLevelDungeonTable));
        yield return StartCoroutine(LoadAssetWithLoopCallback("LEVELTABLE", DoLoopLevelTable));
        yield return StartCoroutine(LoadAssetWithLoopCallback("UNIT_CHAMP", DoLoopUnitChamp));
        yield return StartCoroutine(LoadAssetWithLoopCallback("UNIT_MONSTERTABLE", DoLoopUnitMon));
        yield return StartCoroutine(LoadAssetWithLoopCallback("UNIT_PET", DoLoopPet));
        yield return StartCoroutine(LoadAssetWithLoopCallback("MON_GROUP", DoLoopUnitGroup));
        yield return StartCoroutine(LoadAssetWithLoopCallback("BALANCE_MON", DoLoopBalanceMon));
        yield return StartCoroutine(LoadAssetWithLoopCallback("OPTION", DoLoopOption));
        yield return StartCoroutine(LoadAssetWithLoopCallback("ITEM_DROP", DoLoopDropItem));
        yield return StartCoroutine(LoadAssetWithLoopCallback("ITEM_ENCHANT", DoLoopItemEnchant));
        // The three equipment files come before ITEM_CONSUMABLE, ITEM_RUNEALPHABET and ITEM_RUNE
        // because only the equipment loaders create m_itemDatas and m_itemAll.
        yield return StartCoroutine(LoadAssetWithLoopCallback("ITEM_WEAPON", DoLoopItemWeapon));
        yield return StartCoroutine(LoadAssetWithLoopCallback("ITEM_ARMOR", DoLoopItemArmor));
        yield return StartCoroutine(LoadAssetWithLoopCallback("ITEM_ACCESSORY", DoLoopItemAccesory));
        yield return StartCoroutine(LoadAssetWithLoopCallback("ITEM_CONSUMABLE", DoLoopItemConsumable));
        yield return StartCoroutine(LoadAssetWithLoopCallback("ITEM_RUNEALPHABET", DoLoopItemRuneAlphabet));
        yield return StartCoroutine(LoadAssetWithLoopCallback("ITEM_RUNE", DoLoopItemRune));
        yield return StartCoroutine(LoadAssetWithLoopCallback("ITEM_COSTUME", DoLoopItemCostume));
        yield return StartCoroutine(LoadAssetWithLoopCallback("ITEM_RANDOMBOX", DoLoopItemRandomBox));
        yield return StartCoroutine(LoadAssetWithLoopCallback("ITEM_SET", DoLoopItemSet));
        yield return StartCoroutine(LoadAssetWithLoopCallback("ANI_CHAMP", DoLoopAnimation));
        yield return StartCoroutine(LoadAssetWithLoopCallback("CHALLENGETOWER", DoLoopTower));
        yield return StartCoroutine(LoadAssetWithLoopCallback("GUILDDUNGEONLEVEL", DoLoopGuildDungeon));
        yield return StartCoroutine(LoadAssetWithLoopCallback("GuildHolyItemBuff", DoLoopGuildHolyItemBuff));
        yield return StartCoroutine(LoadAssetWithLoopCallback("CHALLENGETOWERREWARD", DoLoopTowerReward));
        yield return StartCoroutine(LoadAssetWithLoopCallback("PVPREWARD", DoLoopChallengeReward));
        // MAP must come before MAP_BOSSMONSTER_TABLE, whose rows attach to map rows that are
        // already loaded.
        yield return StartCoroutine(LoadAssetWithLoopCallback("MAP", DoLoopMap));
        yield return StartCoroutine(LoadAssetWithLoopCallback("MAP_BOSSMONSTER_TABLE", DoLoopMapBossMonster));
        yield return StartCoroutine(LoadAssetWithLoopCallback("CLIMBINGREWARDITEM", DoClimbingRewardItem));
        yield return StartCoroutine(LoadAssetWithLoopCallback("TIP", DoLoopTip));
        yield return StartCoroutine(LoadAssetWithLoopCallback("LANG_KIND", DoLoopLanguageKind));
        yield return StartCoroutine(LoadAssetWithLoopCallback("LANG_NOTICE", DoLoopLanguage));
        yield return StartCoroutine(LoadAssetWithLoopCallback("LANG_UI", DoLoopUiLanguage));
        yield return StartCoroutine(LoadAssetWithLoopCallback("LANG_ITEM", DoLoopItemLanguage));
        yield return StartCoroutine(LoadAssetWithLoopCallback("LANG_ITEM_DESC", DoLoopItemDescLanguage));
        yield return StartCoroutine(LoadAssetWithLoopCallback("LANG_SERVER", DoLoopServerLanguage));
        yield return StartCoroutine(LoadAssetWithLoopCallback("LANG_TUTORIAL", DoLoopTutorialLanguage));
        yield return StartCoroutine(LoadAssetWithLoopCallback("LANG_OPTION", DoLoopOptionLanguage));
        yield return StartCoroutine(LoadAssetWithLoopCallback("LANG_MONSTERS", DoLoopMonsterLanguage));
        yield return StartCoroutine(LoadAssetWithLoopCallback("SLANG_ID", DoLoopSlangId));
        yield return StartCoroutine(LoadAssetWithLoopCallback("SLANG_CHAT", DoLoopSlangChat));
        yield return StartCoroutine(LoadAssetWithLoopCallback("KICKCODE", DoLoopKickcode));
        yield return StartCoroutine(LoadAssetWithLoopCallback("ACHIEVEMENT", DoLoopAchievement));
        yield return StartCoroutine(LoadAssetWithLoopCallback("QUEST", DoLoopQuest));
        yield return StartCoroutine(LoadAssetWithLoopCallback("SHOPRANDOMITEM", DoLoopGamble));
        yield return StartCoroutine(LoadAssetWithLoopCallback("BUFF", DoLoopBuff));
        yield return StartCoroutine(LoadAssetWithLoopCallback("SHOPMILEAGE", DoLoopPointShop));
        yield return StartCoroutine(LoadAssetWithLoopCallback("SHOP", DoLoopShop));
        yield return StartCoroutine(LoadAssetWithLoopCallback("INVENTORYSLOTSHOP", DoLoopSlotShop));
        yield return StartCoroutine(LoadAssetWithLoopCallback("SHOPPACKAGE", DoLoopPackage));
        // These seven files share DoLoopPackageReward and therefore one table keyed by package
        // index.
        yield return StartCoroutine(LoadAssetWithLoopCallback("PACKAGEREWARDGROW", DoLoopPackageReward));
        yield return StartCoroutine(LoadAssetWithLoopCallback("PACKAGEADVENTUREKING", DoLoopPackageReward));
        yield return StartCoroutine(LoadAssetWithLoopCallback("PACKAGEATTENDANCE", DoLoopPackageReward));
        yield return StartCoroutine(LoadAssetWithLoopCallback("PACKAGECLIMBINGKING", DoLoopPackageReward));
        yield return StartCoroutine(LoadAssetWithLoopCallback("PACKAGECONSUMABLEITEM", DoLoopPackageReward));
        yield return StartCoroutine(LoadAssetWithLoopCallback("PACKAGEPERFORMANCE", DoLoopPackageReward));
        yield return StartCoroutine(LoadAssetWithLoopCallback("PACKAGECLIMBINGKINGNEW", DoLoopPackageReward));
        yield return StartCoroutine(LoadAssetWithLoopCallback("HELP", DoLoopHelp));
        yield return StartCoroutine(LoadAssetWithLoopCallback("ASSISTBUFF", DoLoopAssistBuff));
        yield return StartCoroutine(LoadAssetWithLoopCallback("RUNECOMBINATIONTABLE", DoLoopRuneword));
        yield return StartCoroutine(LoadAssetWithLoopCallback("RUNEITEMCOMBINATIONTABLE", DoLoopRuneItem));
        yield return StartCoroutine(LoadAssetWithLoopCallback("HOLY_BUFFS", DoLoopHolyBuffs));
        yield return StartCoroutine(LoadAssetWithLoopCallback("HOLY_ITEMS", DoLoopHolyItems));
        yield return StartCoroutine(LoadAssetWithLoopCallback("HOLY_PACKAGES", DoLoopHolyPackages));
        yield return StartCoroutine(LoadAssetWithLoopCallback("BUFFPOINTTABLE", DoLoopMileageBuff));
        


        m_isLoaded = true;
        yield return null;
    }

    /// <summary>
    /// Resets the cursor and the buffer, then loads data/&lt;fileName&gt; from Resources as a
    /// TextAsset and keeps its bytes. A missing asset, or one that is not a TextAsset, leaves
    /// m_currentByteArray null, which the caller treats as nothing to parse.
    /// </summary>
    public IEnumerator LoadTextAsset(string fileName)
    {
        m_offset = 0;
        m_currentByteArray = null;
        m_currentFilename = fileName;

        var PATH = KString.Format(PATH_DATA, fileName);
        var text = Resources.Load(PATH) as TextAsset;
        if (null != text)
        {
            m_currentByteArray = text.bytes;
        }

        yield return null;
    }

    /// <summary>
    /// Loads one file and feeds its rows to DoLoop. The layout is an optional three-byte marker, a
    /// 16-bit row count, and then for each row a two-byte field that is skipped followed by the
    /// row's columns. A signed file then has a 16-bit key length, the key, and the digest running
    /// to the end of the file. A missing file is skipped silently, and DoEnd is not called for it.
    /// </summary>
    private IEnumerator LoadAssetWithLoopCallback(string assetName, OnLoop DoLoop, OnEnd DoEnd = null)
    {
        yield return StartCoroutine(LoadTextAsset(assetName));
        if (null != m_currentByteArray)
        {
            bool isExistBOM = false;

            // BOM 처리
            if (IsExistBOM(ref m_currentByteArray) == true)
            {
                isExistBOM = true;
                m_offset += m_bombomShakeItShakeIt.Length;
            }

            // The count is a signed 16-bit value, so a file holds at most 32767 rows, and a count
            // of 0 or below runs no rows.
            short count = ShortAtOffset(ref m_offset);
            for (int index = 0; index < count; ++index)
            {
                // The two bytes before each row are stepped over unread.
                m_offset += 2;
                DoLoop(index, count);
            }

            // 데이터 무결성 검사
            if (isExistBOM == true)
            {
                byte[] keyField;

                // Every signed file must use the first file's key length, because later files are
                // stepped through with m_keyBytesLength.
                if (null == m_HMACMD5)
                {
                    m_keyBytesLength = ShortAtOffset(ref m_offset);
                    keyField = new byte[m_keyBytesLength];
                    Array.Copy(m_currentByteArray, m_offset, keyField, 0, m_keyBytesLength);

                    m_HMACMD5 = new HMACMD5(keyField);
                }
                else // 키 길이 건너 뜀
                {
                    m_offset += 2;
                }

                // Steps over the key bytes in every signed file, whether or not they were just
                // copied into keyField.
                m_offset += m_keyBytesLength;

                // Worked example: if the rows end at byte 974, the key length sits at 974–975 and
                // an 8-byte key at 976–983, leaving m_offset at 984. In a 1000-byte file the
                // digest is then bytes 984–999, which is 16 bytes, the HMAC-MD5 size. dataField is
                // 1000 − 16 − 2 − 8 = 974 bytes: everything from byte 0 through the rows,
                // including the marker and the count.
                int orgArrLength = m_currentByteArray.Length;
                byte[] digestField = new byte[orgArrLength - m_offset];
                Array.Copy(m_currentByteArray, m_offset, digestField, 0, orgArrLength - m_offset);
                byte[] dataField = new byte[orgArrLength - digestField.Length - 2 - m_keyBytesLength];

                Array.Copy(m_currentByteArray, 0, dataField, 0, dataField.Length);

                // The hash covers the marker, the row count and all the rows; the key and the
                // digest are outside it. A digest of any length other than 16 bytes never compares
                // equal.
                byte[] resultKey = m_HMACMD5.ComputeHash(dataField);

                // A digest that does not match the rows means the file was altered: it gets the
                // damaged-file box, whose OK closes the app.
                if (!StructuralComparisons.StructuralEqualityComparer.Equals(resultKey, digestField))
                {
                    // Nothing in this coroutine halts Load, so the remaining files are still
                    // parsed after the box is shown.
                    KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(eMASSEGE_TYPE.OK, KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(200), KString.Format(KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(120), m_currentFilename), (GameObject sender) => { KMonoSingleton<KApp>.Instance.Quit(); }, null, false);
                }
            }

            // DoEnd runs only when the file existed; none of the calls in Load passes one.
            if (null != DoEnd)
            {
                DoEnd();
            }

            yield break;
        }

        yield break;
    }

    /// <summary>
    /// Compares the first three bytes with the marker; a file shorter than three bytes throws
    /// IndexOutOfRangeException.
    /// </summary>
    private static bool IsExistBOM(ref byte[] bytes)
    {
        return bytes[0] == m_bombomShakeItShakeIt[0] && bytes[1] == m_bombomShakeItShakeIt[1] && bytes[2] == m_bombomShakeItShakeIt[2];
    }

    /// <summary>
    /// Returns the byte at offset and then moves offset forward by one.
    /// </summary>
    public byte ByteAtOffset(ref int offset)
    {
        int tempOffset = offset++;
        return m_currentByteArray[tempOffset];
    }

    /// <summary>
    /// Reads a little-endian 16-bit value at offset and moves offset forward by 2, as IntAtOffset
    /// and Int64AtOffset do with 4 and 8 bytes.
    /// </summary>
    public short ShortAtOffset(ref int offset)
    {
        int tempOffset = offset;
        offset += 2;
        return ByteToInt16(tempOffset);
    }

    public int IntAtOffset(ref int offset)
    {
        int tempOffset = offset;
        offset += 4;
        return ByteToInt32(tempOffset);
    }

    public long Int64AtOffset(ref int offset)
    {
        int tempOffset = offset;
        offset += 8;
        return ByteToInt64(tempOffset);
    }

    /// <summary>
    /// Moves offset forward by 4 and decodes with BitConverter, which follows the platform's byte
    /// order, while the integer readers assemble their bytes little-endian explicitly.
    /// </summary>
    public float FloatAtOffset(ref int offset)
    {
        int tempOffset = offset;
        offset += 4;
        return BitConverter.ToSingle(m_currentByteArray, tempOffset);
    }

    /// <summary>
    /// Reads a 16-bit byte length and then decodes that many bytes as UTF-8. The cursor moves by
    /// the stored length even when BytesToStr returns an empty string, so a bad length shifts every
    /// later column.
    /// </summary>
    public string StringAtOffset(ref int offset)
    {
        short tempShort = ByteToInt16(offset);
        offset += 2;
        int tempOffset = offset;
        offset += tempShort;

        return BytesToStr(tempOffset, tempShort);
    }

    /// <summary>
    /// Decodes len bytes at offset as UTF-8. When the span runs past the buffer, it shows the same
    /// message as a digest mismatch, without quitting, and returns an empty string; offset 990 with
    /// len 20 in a 1000-byte buffer fails, since 1010 &gt; 1000.
    /// </summary>
    public string BytesToStr(int offset, int len)
    {
        if (m_currentByteArray.Length < offset + len)
        {
            KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(eMASSEGE_TYPE.OK, KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(200), KString.Format(KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(120), m_currentFilename), null, null, false);
            return string.Empty;
        }

        // A negative length whose end still lies within the buffer passes the check above and ends
        // here with an empty string.
        if (len < 0) return string.Empty;   
     
        return m_encoding.GetString(m_currentByteArray, offset, len);
    }

    //8byte (int64) <=> bytes
    public long ByteToInt64(int idx)
    {
        // Little-endian, so the byte at idx is the lowest. Each byte is widened to long before
        // shifting, so shifts of up to 56 bits stay in range; the bytes 01 02 00 00 00 00 00 00
        // give 0x0201, which is 513.
        return (
           (m_currentByteArray[idx + 0] & 0xffL) << (8 * 0)   |
           (m_currentByteArray[idx + 1] & 0xffL) << (8 * 1)   |
           (m_currentByteArray[idx + 2] & 0xffL) << (8 * 2)   |
           (m_currentByteArray[idx + 3] & 0xffL) << (8 * 3)   |
           (m_currentByteArray[idx + 4] & 0xffL) << (8 * 4)   |
           (m_currentByteArray[idx + 5] & 0xffL) << (8 * 5)   |
           (m_currentByteArray[idx + 6] & 0xffL) << (8 * 6)   |
           (m_currentByteArray[idx + 7] & 0xffL) << (8 * 7));
    }

    /// <summary>
    /// Inverse of ByteToInt64: writes src little-endian into dst[idx..idx+7], which must exist.
    /// </summary>
    public void Int64ToByte(long src, byte[] dst, int idx)
    {
        dst[idx + 0] = (byte)((src >> (8 * 0)) & 0xffL);
        dst[idx + 1] = (byte)((src >> (8 * 1)) & 0xffL);
        dst[idx + 2] = (byte)((src >> (8 * 2)) & 0xffL);
        dst[idx + 3] = (byte)((src >> (8 * 3)) & 0xffL);
        dst[idx + 4] = (byte)((src >> (8 * 4)) & 0xffL);
        dst[idx + 5] = (byte)((src >> (8 * 5)) & 0xffL);
        dst[idx + 6] = (byte)((src >> (8 * 6)) & 0xffL);
        dst[idx + 7] = (byte)((src >> (8 * 7)) & 0xffL);
    }

    //4byte (int32) <=> bytes
    public int ByteToInt32(int idx)
    {
        // Little-endian int. The shift by 24 puts the top byte into the sign bit, so FF FF FF FF
        // gives -1 and 10 00 00 00 gives 16.
        return ((m_currentByteArray[idx + 0] & 0xff) << (8 * 0) |
                 (m_currentByteArray[idx + 1] & 0xff) << (8 * 1) |
                 (m_currentByteArray[idx + 2] & 0xff) << (8 * 2) |
                 (m_currentByteArray[idx + 3] & 0xff) << (8 * 3));
    }

    /// <summary>
    /// Writes src little-endian into dst[idx..idx+3], which must exist.
    /// </summary>
    public void Int32ToByte(int src, byte[] dst, int idx)
    {
        dst[idx + 0] = (byte)((src >> (8 * 0)) & 0xff);
        dst[idx + 1] = (byte)((src >> (8 * 1)) & 0xff);
        dst[idx + 2] = (byte)((src >> (8 * 2)) & 0xff);
        dst[idx + 3] = (byte)((src >> (8 * 3)) & 0xff);
    }

    //2byte (int16) <=> byte
    public short ByteToInt16(int idx)
    {
        // Little-endian 16-bit value cast to short: 34 12 gives 0x1234 (4660), and FF FF gives -1.
        return (short)((m_currentByteArray[idx + 0] & 0xff) << (8 * 0) |
                 (m_currentByteArray[idx + 1] & 0xff) << (8 * 1));
    }

    /// <summary>
    /// Writes the low two bytes of src little-endian into dst[idx] and dst[idx+1].
    /// </summary>
    public void Int16ToByte(short src, byte[] dst, int idx)
    {
        dst[idx + 0] = (byte)((src >> (8 * 0)) & 0xff);
        dst[idx + 1] = (byte)((src >> (8 * 1)) & 0xff);
    }

    /// <summary>
    /// Returns true only when both arrays are non-null, non-empty, the same length and equal byte
    /// for byte; two empty arrays give false.
    /// </summary>
    private static bool IsMatchDigest(ref byte[] x, ref byte[] y)
    {
        if (null == x || x.Length == 0)
            return false;
        if (null == y || y.Length == 0)
            return false;
        if (x.Length != y.Length)
            return false;

        for (int i = 0; i < x.Length; ++i)
            if (x[i] != y[i])
                return false;

        return true;
    }   
}
