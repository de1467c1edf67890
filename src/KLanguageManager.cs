/*
 * Resolves localized strings for the chosen language. SetLanguage looks up, in KDataManager's
 * per-category tables, the dictionary for one language index and keeps one reference per category.
 * Each getter then reads its own category with a key lookup and returns string.Empty when the
 * table or the key is absent. SetLanguage must run before any getter can return text.
 */
using System.Collections.Generic;

public class KLanguageManager : KMonoSingletonGeneratable<KLanguageManager> {

    /// <summary>
    /// The index last passed to SetLanguage, kept even when some category has no table for it.
    /// </summary>
    int m_currentLangIndex;
    /// <summary>
    /// One table per text category for the current language. Each is null until SetLanguage finds a
    /// table for that index, and the getters treat null as no text.
    /// </summary>
    Dictionary<int, string> m_currentLangTable;
    Dictionary<int, string> m_currentUiLangTable;
    Dictionary<int, string> m_currentItemLangTable;
    Dictionary<int, string> m_currentItemDescLangTable;
    Dictionary<int, string> m_currentLangMonsterTable;
    Dictionary<eOPTION_TYPE, string> m_currentOptonLangTable;
    Dictionary<int, string> m_currentTutorialLangTable;
    Dictionary<int, string> m_currentServerLangTable;

    public int CurrentLangIndex { get { return m_currentLangIndex; } }

    /// <summary>
    /// Message indexes (GetText) named by the server replies that show them.
    /// </summary>
    public static class CONTENT_KEY {
        public const int ERROR = 200;
        public const int PVP_REWARD_ERR = 801;
        public const int TOWER_REWARD_ERR = 802;
        public const int PRESET_INDEX_CHANGE_ERR = 803;
        public const int COMBINATION_RUNE_ITEM_ERR_1 = 804;
        public const int COMBINATION_RUNE_ITEM_ERR_3 = 805;
        public const int NOT_ENOUGH_EQUIP_ITEM_QUEST_TITLE = 806;
        public const int NOT_ENOUGH_EQUIP_ITEM_QUEST = 807;
        public const int EQUIP_ITEM_QUEST = 808;
        public const int EQUIP_ITEM_QUEST_COMPLETE = 809;
        public const int KIND_VOTE_RESULT_1 = 810;
        public const int KIND_VOTE_RESULT_2 = 811;
        public const int KIND_VOTE_RESULT_3 = 812;
        public const int KIND_VOTE_RESULT_4 = 813;
        public const int KIND_VOTE_RESULT_5 = 814;
        public const int KIND_VOTE_RESULT_6 = 815;
        public const int KIND_VOTE_RESULT_7 = 816;
        public const int DUNGEON_QUICK_REWARD = 817;
        public const int CHANGE_TRAINER_NICKNAME_COMPLETE = 818;
        public const int CHANGE_TRAINER_NICKNAME_ERR = 819;
        public const int CHANGE_TRAINER_NICKNAME_SAME_ERR = 820;
        public const int CHANGE_TRAINER_NICKNAME_NOT_USE_NICKNAME = 821;
    }

    public bool Init() {
        return true;
    }

    /// <summary>
    /// Each lookup overwrites its field. A TryGetValue miss sets the out value to null, so a
    /// category that is absent for this index drops the previous language's table rather than
    /// keeping it. The debug message is read through GetUiText after the UI table has been
    /// replaced, so it appears in the new language.
    /// </summary>
    public void SetLanguage(int index) {
        m_currentLangIndex = index;
        KMonoSingletonGeneratable<KDataManager>.Instance.m_languageTable.TryGetValue(index, out m_currentLangTable);
        KMonoSingletonGeneratable<KDataManager>.Instance.m_uiLanguageTable.TryGetValue(index, out m_currentUiLangTable);
        KMonoSingletonGeneratable<KDataManager>.Instance.m_itemLanguageTable.TryGetValue(index, out m_currentItemLangTable);
        KMonoSingletonGeneratable<KDataManager>.Instance.m_itemDescLanguageTable.TryGetValue(index, out m_currentItemDescLangTable);
        KMonoSingletonGeneratable<KDataManager>.Instance.m_optionLanguageTable.TryGetValue(index, out m_currentOptonLangTable);
        KMonoSingletonGeneratable<KDataManager>.Instance.m_tutorialLanguageTable.TryGetValue(index, out m_currentTutorialLangTable);
        KMonoSingletonGeneratable<KDataManager>.Instance.m_serverLanguageTable.TryGetValue(index, out m_currentServerLangTable);
        KMonoSingletonGeneratable<KDataManager>.Instance.m_monsterLanguageTable.TryGetValue(index, out m_currentLangMonsterTable);
        KMonoSingletonGeneratable<KChattingManager>.Instance.AddDebugMessage(KMonoSingletonGeneratable<KLanguageManager>.Instance.GetUiText(3042));
    }

    /// <summary>
    /// Key lookup in the general table used for the CONTENT_KEY indexes. A null table and an
    /// unknown index both give string.Empty, so an empty result does not tell the two cases apart.
    /// </summary>
    public string GetText(int index) {
        if (m_currentLangTable == null) {
            return string.Empty;
        }

        string text;
        if (m_currentLangTable.TryGetValue(index, out text)) {
            return text;
        }
        return string.Empty;
    }

    public string GetUiText(int index) {
        if (m_currentUiLangTable == null) {
            return string.Empty;
        }

        string text;
        if (m_currentUiLangTable.TryGetValue(index, out text)) {
            return text;
        }
        return string.Empty;
    }

    public string GetItemText(int index) {
        if (m_currentItemLangTable == null) {
            return string.Empty;
        }

        string text;
        if (m_currentItemLangTable.TryGetValue(index, out text)) {
            return text;
        }
        return string.Empty;
    }

    public string GetItemDesc(int index) {
        if (m_currentItemDescLangTable == null) {
            return string.Empty;
        }

        string text;
        if (m_currentItemDescLangTable.TryGetValue(index, out text)) {
            return text;
        }
        return string.Empty;
    }

    /// <summary>
    /// Same lookup, keyed by eOPTION_TYPE instead of an int. The other getters differ only in which
    /// category table they read.
    /// </summary>
    public string GetOptionText(eOPTION_TYPE index) {
        if (m_currentOptonLangTable == null) {
            return string.Empty;
        }

        string text;
        if (m_currentOptonLangTable.TryGetValue(index, out text)) {
            return text;
        }
        return string.Empty;
    }

    public string GetTutorialText(int index) {
        if (m_currentTutorialLangTable == null) {
            return string.Empty;
        }

        string text;
        if (m_currentTutorialLangTable.TryGetValue(index, out text)) {
            return text;
        }
        return string.Empty;
    }

    public string GetServerText(int index) {
        if (m_currentServerLangTable == null) {
            return string.Empty;
        }

        string text;
        if (m_currentServerLangTable.TryGetValue(index, out text)) {
            return text;
        }
        return string.Empty;
    }

    /// <summary>
    /// Monster names come from their own table, which SetLanguage fills from KDataManager's monster
    /// language table.
    /// </summary>
    public string GetMonsterName(int index) {
        if (m_currentLangMonsterTable == null) {
            return string.Empty;
        }

        string text;
        if (m_currentLangMonsterTable.TryGetValue(index, out text)) {
            return text;
        }
        return string.Empty;
    }
}
