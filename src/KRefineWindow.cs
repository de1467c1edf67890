/*
 * Shows the player's gold and refine stone counts. For the item given to SetItem, it also shows
 * the cost and reachable level of refining once, ten times, or as far as possible, with gold or
 * with stones. UpdateNeedPrice computes m_maxLevel and fills the price and level labels. The click
 * handlers reuse m_maxLevel, check the cap and the player's gold or stones, then send a grow
 * request with a count of 1, 10, or -1 for the max buttons. SetItem must run before any button is
 * clicked, since the handlers read m_item and m_maxLevel without a null check.
 */
using UnityEngine;

public class KRefineWindow : KWindow
{
    UILabel m_labHaveGoldCount;
    UILabel m_labHaveStoneCount;
    UILabel m_labGoldPriceTen;
    UILabel m_labGoldPrice;
    UILabel m_labGoldPriceMax;
    UILabel m_labStonePriceMax;
    UILabel m_labGoldMaxLevel;
    UILabel m_labStoneMaxLevel;
    UILabel m_labInfo;
    UILabel m_labGoldrefineCount;
    UILabel m_labStonerefineCount;

    /// <summary>
    /// Item being refined; while it is null, UpdateNeedPrice does nothing and m_maxLevel keeps its
    /// previous value.
    /// </summary>
    KItem m_item;

    /// <summary>
    /// Level cap used by the labels and every handler: the item data's max enchant level, or the
    /// player's cleared floor number when that is 0.
    /// </summary>
    int m_maxLevel;

    public override bool Init()
    {
        base.Init();

        m_labHaveGoldCount = KUtil.FindComponentByName<UILabel>(gameObject, "gold_count");
        m_labHaveStoneCount = KUtil.FindComponentByName<UILabel>(gameObject, "stone_count");

        // 골드정련 10개
        GameObject go = KUtil.FindGameObjectByName(gameObject, "btn_gold_refine_10", true);
        // Clicks are bound to the KButton found under each button object, while the price and
        // max_lv labels are searched under the outer object.
        KButton btn = go.GetComponentInChildren<KButton>();
        UIEventListener.Get(btn.gameObject).onClick = OnClickGoldRefineTen;
        m_labGoldPriceTen = KUtil.FindComponentByName<UILabel>(go, "price");

        // 골드정련 1개 
        go = KUtil.FindGameObjectByName(gameObject, "btn_gold_refine_1", true);
        btn = go.GetComponentInChildren<KButton>();
        UIEventListener.Get(btn.gameObject).onClick = OnClickGoldRefine;
        m_labGoldPrice = KUtil.FindComponentByName<UILabel>(go, "price");

        // 골드 정련 최대
        go = KUtil.FindGameObjectByName(gameObject, "btn_gold_refine_max", true);
        btn = go.GetComponentInChildren<KButton>();
        // For the two max buttons, the first label under the KButton is given localized UI text.
        m_labGoldrefineCount = btn.gameObject.GetComponentInChildren<UILabel>();
        m_labGoldrefineCount.text = KMonoSingletonGeneratable<KLanguageManager>.Instance.GetUiText(7013);
        UIEventListener.Get(btn.gameObject).onClick = OnClickGoldRefineMax;
        m_labGoldPriceMax = KUtil.FindComponentByName<UILabel>(go, "price");
        m_labGoldMaxLevel = KUtil.FindComponentByName<UILabel>(go, "max_lv");

        // 정련석 10개  
        go = KUtil.FindGameObjectByName(gameObject, "btn_stone_refine_10", true);
        btn = go.GetComponentInChildren<KButton>();
        UIEventListener.Get(btn.gameObject).onClick = OnClickStoneRefineTen;

        // 정련석 1개  
        go = KUtil.FindGameObjectByName(gameObject, "btn_stone_refine_1", true);
        btn = go.GetComponentInChildren<KButton>();
        UIEventListener.Get(btn.gameObject).onClick = OnClickStoneRefine;

        // 정련석 최대
        go = KUtil.FindGameObjectByName(gameObject, "btn_stone_refine_max", true);
        btn = go.GetComponentInChildren<KButton>();
        m_labStonerefineCount = btn.gameObject.GetComponentInChildren<UILabel>();
        m_labStonerefineCount.text = KMonoSingletonGeneratable<KLanguageManager>.Instance.GetUiText(7013);
        UIEventListener.Get(btn.gameObject).onClick = OnClickStoneRefineMax;
        m_labStonePriceMax = KUtil.FindComponentByName<UILabel>(go, "price");
        m_labStoneMaxLevel = KUtil.FindComponentByName<UILabel>(go, "max_lv");

        // info 
        m_labInfo = KUtil.FindComponentByName<UILabel>(gameObject, "info");
        m_labInfo.text = KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(240);

        return true;
    }

    public override void UpdateWindow()
    {
        m_labHaveGoldCount.text = KString.Format("x {0}", KMy.Instance.User.m_gold);
        m_labHaveStoneCount.text = KString.Format("x {0}", KMy.Instance.User.GetRefineStoneCount());

        UpdateNeedPrice();
    }


    public void UpdateNeedPrice()
    {
        if (m_item == null) { return; }

        KItemData data = KDataManager.Instance.GetItemData(m_item.m_index);
        // Example: m_maxEnchantLevel 0 with cleared floor 35 gives m_maxLevel 35.
        if (data.m_maxEnchantLevel != 0) { m_maxLevel = data.m_maxEnchantLevel; }
        else { m_maxLevel = (int)KMy.Instance.ChampInfo.m_clearFloorNumber; }

        // 골드별 1개 정련 
        int upgradCount = 1;
        int upgradePrice = KDataManager.Instance.GetPriceItemGlow((int)m_item.m_level);
        m_labGoldPrice.text = KString.FormatSubstring("{0:N}", ".", upgradePrice); 
        // 골드별 10개 정련 
        upgradCount = 10;
        upgradePrice = 0;
        int level = (int)m_item.m_level;
        // The ten-refine cost sums the price at each of the next ten levels; at level 5 that is
        // the prices of levels 5 through 14. The sum does not stop at m_maxLevel.
        for (int i=0; i<10; i+=1) upgradePrice += KDataManager.Instance.GetPriceItemGlow(level++);
        m_labGoldPriceTen.text = KString.FormatSubstring("{0:N}", ".", upgradePrice);

        // 골드별 최대 갯수 정련 
        long haveGold = (long)KMy.Instance.User.m_gold;
        upgradCount = 0;
        upgradePrice = 0;
        level = (int)m_item.m_level;
        // The loop is bounded by the dungeon max floor minus the current level. When that is zero
        // or less the loop never runs, and the max labels show price 0 and only the current level.
        int maxLevelCount = DEFINE.DUGEON_MAX_FLOOR - level;
        int plusLevel = 0;
        for (int i=0;i<maxLevelCount;i+=1)
        {
            int price = KDataManager.Instance.GetPriceItemGlow(level);
            upgradePrice += price;
            // Adds the next level's price and stops once the running total reaches or exceeds the
            // gold held, or the cap is hit; it then takes that last price back off. Example: level
            // 5, cap 20, 100 gold and 30 per level give totals 30, 60, 90, then 120 stops: 3
            // levels for 90, shown as Lv.5 -> Lv.8. With exactly 90 gold the 90 total already
            // stops, giving 2 levels for 60.
            if (haveGold <= upgradePrice || m_maxLevel <= level)
            {
                upgradePrice -= price;
                level -= 1;
                break;
            }
            level += 1;
            upgradCount += 1;
            plusLevel += 1;
        }
        if (upgradePrice <= 0) { upgradePrice = 0; }

        int upgradeLevel = (int)m_item.m_level + plusLevel;
        m_labGoldPriceMax.text = KString.FormatSubstring("{0:N}", ".", upgradePrice);
        // With no level gained only the current level is shown; otherwise the target follows an
        // NGUI [00FF00] color tag, so it is drawn green.
        if ((int)m_item.m_level == upgradeLevel)
        {
            m_labGoldMaxLevel.text = KString.Format("Lv.{0}", m_item.m_level);
        }
        else
        {
            m_labGoldMaxLevel.text = KString.Format("Lv.{0} -> [00FF00]Lv.{1}", m_item.m_level, upgradeLevel);
        }

        // 정련석 몇개까지
        int levelGapMax = m_maxLevel - (int)m_item.m_level;
        if (levelGapMax <= 0) { levelGapMax = 0; }
        int haveStone = KMy.Instance.User.GetRefineStoneCount();

     
        // The stone max is the smaller of the stones held and the levels left. Example: level 15
        // and cap 20 give a gap of 5, so 8 stones show x 5 and Lv.15 -> Lv.20, while 3 stones show
        // x 3 and Lv.18.
        if (haveStone > levelGapMax)
        {
            upgradeLevel = (int)m_item.m_level + levelGapMax;
            m_labStonePriceMax.text = KString.Format("x {0}", levelGapMax);
            if ((int)m_item.m_level == upgradeLevel)
            {
                m_labStoneMaxLevel.text = KString.Format("Lv.{0}", m_item.m_level);
            }
            else
            {
                m_labStoneMaxLevel.text = KString.Format("Lv.{0} -> [00FF00]Lv.{1}", m_item.m_level, upgradeLevel);
            }
        }
        else
        {
            upgradeLevel = (int)m_item.m_level +  haveStone;
            m_labStonePriceMax.text = KString.Format("x {0}", haveStone);
            if ((int)m_item.m_level == upgradeLevel)
            {
                m_labStoneMaxLevel.text = KString.Format("Lv.{0}", m_item.m_level);
            }
            else
            {
                m_labStoneMaxLevel.text = KString.Format("Lv.{0} -> [00FF00]Lv.{1}", m_item.m_level, upgradeLevel);
            }
        }
    }

    /// <summary>
    /// Stores the item and refreshes the price labels at once; the gold and stone counts are
    /// refreshed only by UpdateWindow.
    /// </summary>
    public void SetItem(KItem item)
    {
        m_item = item;
        UpdateNeedPrice();
    }

    /// <summary>
    /// Only the cap and the price of one level are checked here; the request carries -1 as the
    /// count.
    /// </summary>
    void OnClickGoldRefineMax(GameObject go)
    {
        if (m_maxLevel <= (int)m_item.m_level)
        {
            KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox( eMASSEGE_TYPE.OK, KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(200), KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(28));
            return;
        }
        int price = KDataManager.Instance.GetPriceItemGlow((int)m_item.m_level);
        if (KMy.Instance.User.m_gold < price)
        {
            KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox( eMASSEGE_TYPE.OK, KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(200), KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(18));
            return;
        }
        KMonoSingletonGeneratable<KNetwork>.Instance.REQ_ITEM_GROW(m_item.m_ID, -1);
    }

    void OnClickGoldRefineTen(GameObject go)
    {

        int price = 0;
        int level = (int)m_item.m_level;
        for (int i = 0; i < 10; i += 1) price += KDataManager.Instance.GetPriceItemGlow(level++);
        // A ten refine is refused unless the cap is strictly above the current level plus 10; at
        // level 10 with cap 20, the cap message is shown.
        if (m_maxLevel <= (int)m_item.m_level + 10)
        {
            KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox( eMASSEGE_TYPE.OK, KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(200),  KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(28));
            return;
        }
        // Gold below the summed ten-level price shows a message box instead of sending the
        // request.
        if (KMy.Instance.User.m_gold < price)
        {
            KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox( eMASSEGE_TYPE.OK, KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(200), KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(18));
            return;
        }
        KMonoSingletonGeneratable<KNetwork>.Instance.REQ_ITEM_GROW(m_item.m_ID, 10);
    }

    void OnClickGoldRefine(GameObject go)
    {
        if (m_maxLevel <= (int)m_item.m_level)
        {
            KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox( eMASSEGE_TYPE.OK, KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(200), KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(28));
            return;
        }
        int price = KDataManager.Instance.GetPriceItemGlow((int)m_item.m_level);
        if (KMy.Instance.User.m_gold < price)
        {
            KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox( eMASSEGE_TYPE.OK, KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(200), KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(18));
            return;
        }
        KMonoSingletonGeneratable<KNetwork>.Instance.REQ_ITEM_GROW(m_item.m_ID, 1);
    }

    /// <summary>
    /// Needs the cap above the current level and at least one stone; the count sent is -1.
    /// </summary>
    void OnClickStoneRefineMax(GameObject go)
    {
        if (m_maxLevel <= (int)m_item.m_level)
        {
            KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox( eMASSEGE_TYPE.OK, KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(200), KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(28));
            return;
        }
        int haveStone = KMy.Instance.User.GetRefineStoneCount();
        if (haveStone < 1)
        {
            KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox( eMASSEGE_TYPE.OK, KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(200), KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(6));
            return;
        }
        KMonoSingletonGeneratable<KNetwork>.Instance.REQ_ITEM_GROW_STONE(m_item.m_ID, -1);
    }

    void OnClickStoneRefineTen(GameObject go)
    {
        // Same cap rule as the gold ten refine, and at least 10 stones are required.
        if (m_maxLevel <= (int)m_item.m_level + 10)
        {
            KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox( eMASSEGE_TYPE.OK, KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(200),  KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(28));
            return;
        }
        int haveStone = KMy.Instance.User.GetRefineStoneCount();
        if (haveStone < 10)
        {
            KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox( eMASSEGE_TYPE.OK, KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(200), KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(6));
            return;
        }
        KMonoSingletonGeneratable<KNetwork>.Instance.REQ_ITEM_GROW_STONE(m_item.m_ID, 10);
    }

    /// <summary>
    /// A single stone refine needs the cap above the current level and at least one stone.
    /// </summary>
    void OnClickStoneRefine(GameObject go)
    {
        if (m_maxLevel <= (int)m_item.m_level)
        {
            KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox( eMASSEGE_TYPE.OK, KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(200), KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(28));
            return;
        }
        int haveStone = KMy.Instance.User.GetRefineStoneCount();
        if (haveStone < 1)
        {
            KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox( eMASSEGE_TYPE.OK, KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(200), KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(6));
            return;
        }
        KMonoSingletonGeneratable<KNetwork>.Instance.REQ_ITEM_GROW_STONE(m_item.m_ID, 1);
    }
}
