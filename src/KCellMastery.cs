/*
 * Displays and raises the enchant level of one mastery category. Awake caches the labels and wires
 * the single and max enchant buttons, and Init sets the category. UpdateData reads the current
 * enchant level from the player's champion info and looks up the table rows for this level and the
 * next, then writes the values and prices. Button clicks go through IsPossibleEnchant before
 * sending REQ_ENCHANT, with the flag set for the max button. Init must run before UpdateData or a
 * click, otherwise m_category holds its default value.
 */
using UnityEngine;

public class KCellMastery : MonoBehaviour
{
    private eITEM_CATEGORY m_category;
    private UILabel m_labLevel = null;
    private UILabel m_labCurrentValue = null;
    private UILabel m_labNextValue = null;
    private UILabel m_labGoldPrice = null;
    private UILabel m_labStonePrice = null;
    /// <summary>
    /// Label on the max-enchant button, set once in Awake to a single line of UI text.
    /// </summary>
    private UILabel m_MaxEnchant = null;

    void Awake()
    {
        m_labLevel = KUtil.FindComponentByName<UILabel>(gameObject, "level");
        m_labCurrentValue = KUtil.FindComponentByName<UILabel>(gameObject, "cur");
        m_labNextValue = KUtil.FindComponentByName<UILabel>(gameObject, "next");
        m_labGoldPrice = KUtil.FindComponentByName<UILabel>(gameObject, "gold_price");
        m_labStonePrice = KUtil.FindComponentByName<UILabel>(gameObject, "stone_price");

        GameObject objEnchant = KUtil.FindGameObjectByName(gameObject, "btn_enchant", true);
        UIEventListener.Get(objEnchant).onClick = OnClickEnchant;

        // objEnchant is reused here, so the "lab" lookup below searches under the max button.
        objEnchant = KUtil.FindGameObjectByName(gameObject, "btn_enchant_max", true);
        UIEventListener.Get(objEnchant).onClick = OnClickMaxEnchant;

        m_MaxEnchant = KUtil.FindComponentByName<UILabel>(objEnchant, "lab");

        m_MaxEnchant.maxLineCount = 1;
        m_MaxEnchant.text = KMonoSingletonGeneratable<KLanguageManager>.Instance.GetUiText(7003);
    }

    public void Init(eITEM_CATEGORY category)
    {
        m_category = category;
    }

    public void UpdateData()
    {
        long currentLevel = KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.GetEnchantLevel(m_category);
        m_labLevel.text = KString.Format("Level {0}", currentLevel);

        KEnchantData enchantData = KMonoSingletonGeneratable<KDataManager>.Instance.GetEnchantDataByLevel((int)currentLevel);
        // The category's enum value indexes m_masteryValues, so each table row needs an entry for
        // every category. This row is used without the null check applied to the next level.
        int currentValue = enchantData.m_masteryValues[(int)m_category];
        m_labCurrentValue.text = KString.FormatSubstring("{0:N}", ".", currentValue);

        int nextLevel = (int)currentLevel + 1;
        KEnchantData nextEnchantData = KMonoSingletonGeneratable<KDataManager>.Instance.GetEnchantDataByLevel(nextLevel);
        // A missing next-level row marks the maximum. The next value then shows "MAX" and both
        // prices show "-".
        if (nextEnchantData != null)
        {
            int nextValue = nextEnchantData.m_masteryValues[(int)m_category];
            m_labNextValue.text = KString.FormatSubstring("{0:N}", ".", nextValue);

            int gold, stone;
            // The price comes from the current level's row, that is, the cost of going up one
            // level from here.
            GetEnchantPrice(m_category, out gold, out stone);

            m_labGoldPrice.text = KString.FormatSubstring("{0:N}", ".", gold);
            m_labStonePrice.text = KString.FormatSubstring("{0:N}", ".", stone);
        }
        else
        {
            m_labNextValue.text = "MAX";
            m_labGoldPrice.text = "-";
            m_labStonePrice.text = "-";
        }
    }

    /// <summary>
    /// Looks up the price for a category's current level, returning zero gold and zero stones when
    /// the table has no row.
    /// </summary>
    void GetEnchantPrice(eITEM_CATEGORY category, out int gold, out int stone)
    {
        long currentLevel = KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.GetEnchantLevel(category);
        KEnchantData enchantData = KMonoSingletonGeneratable<KDataManager>.Instance.GetEnchantDataByLevel((int)currentLevel);
        if (enchantData != null)
        {
            gold = enchantData.m_priceGold;
            stone = enchantData.m_priceStone;
        }
        else
        {
            gold = 0;
            stone = 0;
        }
    }

    bool IsPossibleEnchant()
    {
        long currentLevel = KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.GetEnchantLevel(m_category);
        // The enchant level may not reach past the champion level. A champion at level 30 with
        // enchant level 30 is refused with a message.
        if (currentLevel >= KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_level)
        {
            KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(eMASSEGE_TYPE.OK, KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(0xC8), KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(0x24), null, null);
            return false;
        }

        int gold, stone;
        GetEnchantPrice(m_category, out gold, out stone);

        int haveStone = KMonoSingletonGeneratable<KMy>.Instance.User.GetEnchantStoneCount();
        // Both resources must cover the price, so being short on either one refuses the enchant.
        if (haveStone < stone || KMonoSingletonGeneratable<KMy>.Instance.User.m_gold < gold)
        {
            KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(eMASSEGE_TYPE.OK, KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(0xC8), KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(0x06), null, null);
            return false;
        }
        return true;
    }

    void OnClickEnchant(GameObject go)
    {
        if (!IsPossibleEnchant())
        {
            return;
        }

        KMonoSingletonGeneratable<KNetwork>.Instance.REQ_ENCHANT((ushort)m_category, false);
    }

    void OnClickMaxEnchant(GameObject go)
    {
        if (!IsPossibleEnchant())
        {
            return;
        }

        // The max request passes the same checks, and those checks compare only the one-level
        // price.
        KMonoSingletonGeneratable<KNetwork>.Instance.REQ_ENCHANT((ushort)m_category, true);
    }
}
