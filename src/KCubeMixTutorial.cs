/*
 * Runs the tutorial version of the cube mix window. Init clones item buttons for 8 equip slots, 30
 * warehouse slots, 3 mix slots and one result slot, and wires the tab, page and mix clicks.
 * SetCategory sorts the tutorial manager's warehouse, starting with the chosen category, and
 * UpdateWarehouse shows one page of that list. Clicking warehouse items builds a selection of up
 * to three matching items, and three selected items reveal the mix button. OnClickMix blocks UI
 * input and runs CoMixItem, then SetMixItemID, then CoMixItemEnd. That last step shows the result,
 * unblocks input, refreshes the window and advances the tutorial.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class KCubeMixTutorial : KWindow
{
    /// <summary>
    /// Categories whose int value is below RUNE_WORD_CATEGORY get tabs in the Init loop. Category
    /// int values also index m_tabs and the per-category lists, which are sized by MAX_CATEGORY.
    /// </summary>
    const int RUNE_WORD_CATEGORY = 4;
    const int MAX_CATEGORY = 5;
    const int RUNE_SLOT_COUNT = 30;

    private GameObject  m_goBgItem;
    private GameObject  m_goBgRune;
    private GameObject  m_goItemCountSlot;
    private GameObject  m_goWarehouseSlot;

    private GameObject  m_goitemMix;
    private GameObject  m_goRuneItemMix;
    private GameObject  m_goSlotTab;


    private GameObject              m_goBtnMix;

    // equip item part
    private List<KItemButton>       m_equipItemBtns = new List<KItemButton>();

    // tab part
    private UIButton[]              m_tabs  = new UIButton[MAX_CATEGORY];

    // warehouse part
    private List<GameObject>        m_warehouseSlots = new List<GameObject>();
    private List<KItemButton>       m_warehouseItemBtns = new List<KItemButton>();
    private UIButton[]              m_slotTabs = new UIButton[DEFINE.WAREHOUSE_MAX_COUNT];
    /// <summary>
    /// The page number is 1-based. UpdateWarehouse turns it into a list offset of (m_page - 1) *
    /// WAREHOUSE_SLOT_MAX_COUNT.
    /// </summary>
    private int                     m_page = 1;

    //
    private List<KItem>             m_selectedItems = new List<KItem>();
    /// <summary>
    /// This is the first item picked. While it is set, warehouse items of a different class or type
    /// are disabled.
    /// </summary>
    private KItem                   m_firstItem = null;
    private List<KItemButton>       m_mixItemBtns = new List<KItemButton>();      
    private UILabel                 m_slotCount;

    // mix result
    private TweenPosition[]         m_mixTweens = new TweenPosition[3];
    private GameObject              m_goMixResult;
    private KItemButton             m_mixItemBtn;

    // house state
    private eITEM_CATEGORY             m_currentCategory = eITEM_CATEGORY.NONE;
    private eCUBE_MANU                 m_manu;

    /// <summary>
    /// This is the flat list UpdateWarehouse pages through. It is rebuilt by SetCategory for every
    /// category except RUNE_ITEM.
    /// </summary>
    List<KItem>                     m_sortWarehouseItems = new List<KItem>();
    List<KRuneInfo>                 m_haveRuneInfos = new List<KRuneInfo>();

    public override bool Init()
    {
        m_goBgItem = KUtil.FindGameObjectByName(gameObject, "item_bg", true);
        m_goBgRune = KUtil.FindGameObjectByName(gameObject, "rune_bg", true);
        m_goItemCountSlot = KUtil.FindGameObjectByName(gameObject, "slot_frame", true);
        m_goWarehouseSlot = KUtil.FindGameObjectByName(gameObject, "pos_tab_slot", true);

        m_goitemMix = KUtil.FindGameObjectByName(gameObject, "pos_itemmix", true);
        m_goRuneItemMix = KUtil.FindGameObjectByName(gameObject, "pos_runeitemmix", true);

        m_goitemMix.SetActive(false);
        m_goRuneItemMix.SetActive(false);

        GameObject goRuneSlot = KUtil.FindGameObjectByName(gameObject, "rune_slot", true);
        // The equip slots are named "1" to "8". Their buttons get no click handler.
        for (int i = 0; i < 8; ++i)
        {
            int idx = i + 1;
            GameObject goSlot = KUtil.FindGameObjectByName(goRuneSlot, idx.ToString(), true);

            GameObject goBtn = KMonoSingletonGeneratable<KResourceManager>.Instance.GetClone("gui/cell_item");
            KItemButton itemBtn = goBtn.AddComponent<KItemButton>();
            itemBtn.Init();
            m_equipItemBtns.Add(itemBtn);

            KUtil.AttachNodeIdentity(goSlot, goBtn);
            goBtn.SetActive(true);
        }

        // Each tab object is renamed to its enum name so OnClickTab can turn it back into a
        // category with Enum.Parse.
        for (eITEM_CATEGORY category = eITEM_CATEGORY.WEAPON; (int)category < RUNE_WORD_CATEGORY; ++category)
        {
            int categoryNum = (int)category;
            m_tabs[categoryNum] = KUtil.FindComponentByName<UIButton>(gameObject, KString.Format("tab{0}", categoryNum + 1));
            UIEventListener.Get(m_tabs[categoryNum].gameObject).onClick = OnClickTab;

            m_tabs[categoryNum].name = category.ToString();
        }

        m_tabs[(int)eITEM_CATEGORY.RUNE_ITEM] = KUtil.FindComponentByName<UIButton>(gameObject, KString.Format("tab{0}", (int)eITEM_CATEGORY.RUNE_ITEM + 1));
        UIEventListener.Get(m_tabs[(int)eITEM_CATEGORY.RUNE_ITEM].gameObject).onClick = OnClickTab;

        // The RUNE_ITEM tab is named by its numeric value instead. Enum.Parse accepts numeric
        // strings, so OnClickTab still resolves it.
        m_tabs[(int)eITEM_CATEGORY.RUNE_ITEM].name = ((int)eITEM_CATEGORY.RUNE_ITEM).ToString();

        // warehouse slots create
        GameObject goWarehouseSlots = KUtil.FindGameObjectByName(gameObject, "warehouse_slots", true);
        // Warehouse slot nodes are named from "0", unlike the other slots. Button i is the i-th
        // item on the current page in UpdateWarehouse.
        for( int i = 0; i < RUNE_SLOT_COUNT; ++i )
        {
            GameObject goSlot = KUtil.FindGameObjectByName(goWarehouseSlots, i.ToString(), true);

            GameObject go = KMonoSingletonGeneratable<KResourceManager>.Instance.GetClone("gui/cell_item");
            KItemButton itemBtn = go.AddComponent<KItemButton>();
            itemBtn.Init();

            m_warehouseItemBtns.Add(itemBtn);

            KUtil.AttachNodeIdentity(goSlot, go);


            UIEventListener.Get(go).onClick = OnClickWarehouseItem;
            go.SetActive(true);

            m_warehouseSlots.Add(goSlot);
        }

        m_goSlotTab = KUtil.FindGameObjectByName(gameObject, "pos_tab_slot", true);
        // The page tabs are named "1", "2" and so on, and OnClickSlotTab parses that name as the
        // page number.
        for( int i = 0; i < DEFINE.WAREHOUSE_MAX_COUNT; ++i )
        {
            int idx = i + 1;
            m_slotTabs[i] = KUtil.FindComponentByName<UIButton>(m_goSlotTab, idx.ToString());
            UIEventListener.Get(m_slotTabs[i].gameObject).onClick = OnClickSlotTab;
        }

        m_slotCount = KUtil.FindComponentByName<UILabel>(gameObject, "slot_count");

        // Mix Part
        m_goBtnMix = KUtil.FindGameObjectByName(gameObject, "btn_mix", true);
        UIEventListener.Get(m_goBtnMix).onClick = OnClickMix;
        m_goBtnMix.SetActive(false);
        // Each mix button is attached under a mix tween object so the tween moves it. The buttons
        // stay hidden until UpdateMixSlot shows them.
        for( int i = 0; i < 3; ++i )
        {
            int idx = i + 1;
            m_mixTweens[i] = KUtil.FindComponentByName<TweenPosition>(gameObject, KString.Format("mix{0}", idx));

            GameObject go = KMonoSingletonGeneratable<KResourceManager>.Instance.GetClone("gui/cell_item");
            KItemButton itemBtn = go.AddComponent<KItemButton>();
            itemBtn.Init();

            KUtil.AttachNodeIdentity(m_mixTweens[i].gameObject, go);

            m_mixItemBtns.Add(itemBtn);
            go.SetActive(false);
        }

        m_goMixResult = KUtil.FindGameObjectByName(gameObject, "mix_result", true);

        GameObject goMix = KMonoSingletonGeneratable<KResourceManager>.Instance.GetClone("gui/cell_item");
        m_mixItemBtn = goMix.AddComponent<KItemButton>();
        m_mixItemBtn.Init();

        KUtil.AttachNodeIdentity(m_goMixResult, goMix);
        m_goMixResult.SetActive(false);

        // These defaults only take effect when UpdateWindow applies them.
        m_manu = eCUBE_MANU.ITEM_MIX;

        // tutorial update
        m_currentCategory = eITEM_CATEGORY.WEAPON;

        KMonoSingletonGeneratable<KTutorialManager>.Instance.InItCubeMixData();
        return true;
    }

    public override void Complete()
    {
        KMonoSingletonGeneratable<KTutorialManager>.Instance.Load(2);
    }

    public override void UpdateWindow()
    {
        // SetManu itself selects WEAPON, so by the next line m_currentCategory is WEAPON and the
        // list is rebuilt for that category.
        SetManu(m_manu);
        SetCategory(m_currentCategory);
    }

    #region Tutorial Code

    /// <summary>
    /// set warehouse slot count visible true/false
    /// </summary>
    /// <param name="count"></param>
    private void VisibleWearhouseSlotCount(int count)
    {
        // Slot visibility is compared with a 1-based index. A count of 0 hides every slot, and 30
        // or more shows them all.
        for (int i = 0; i < RUNE_SLOT_COUNT; ++i)
        {
            int idx = i + 1;
            if (idx <= count)
            {
                m_warehouseSlots[i].gameObject.SetActive(true);
            }
            else
            {
                m_warehouseSlots[i].gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// 매뉴를 변경하는 함수 : ItemMix, RuneItemMix
    /// </summary>
    /// <param name="manu">eCUBE_MANU</param>
    public void SetManu(eCUBE_MANU manu)
    {
        m_manu = manu;

        // Item mix keeps the current selection and refreshes the mix slots. Rune item mix clears
        // the selection first; ClearMixItem does not touch the buttons.
        switch (manu)
        {
            case eCUBE_MANU.ITEM_MIX:
                m_goitemMix.SetActive(true);
                m_goRuneItemMix.SetActive(false);

                m_tabs[(int)eITEM_CATEGORY.RUNE_ITEM].gameObject.SetActive(false);
                SetCategory(eITEM_CATEGORY.WEAPON);
                UpdateMixSlot();
                break;

            case eCUBE_MANU.RUNE_ITEM_MIX:
                ClearMixItem();
                m_goitemMix.SetActive(false);
                m_goRuneItemMix.SetActive(true);

                m_tabs[(int)eITEM_CATEGORY.RUNE_ITEM].gameObject.SetActive(true);
                SetCategory(eITEM_CATEGORY.WEAPON);
                break;
        }

        // Only the WEAPON tab's toggle is set on, matching the category picked in the switch
        // above.
        for (int i = 0; i < m_tabs.Length; ++i)
        {
            if (i == (int)eITEM_CATEGORY.WEAPON)
            {
                m_tabs[i].GetComponent<UIToggle>().Set(true, false);
            }
            else
            {
                m_tabs[i].GetComponent<UIToggle>().Set(false, false);
            }
        }

        UpdateWarehouse();
    }

    public void SetCategory(eITEM_CATEGORY category)
    {
        m_currentCategory = category;
        // The rune category hides the item frames and page tabs and shows all 30 slots. It returns
        // before the list is rebuilt, so the buttons keep the last items shown.
        if( m_currentCategory == eITEM_CATEGORY.RUNE_ITEM )
        {
            m_goBgItem.SetActive(false);
            m_goBgRune.SetActive(true);
            m_goItemCountSlot.SetActive(false);
            m_goWarehouseSlot.SetActive(false);
            m_goSlotTab.SetActive(false);
            VisibleWearhouseSlotCount(RUNE_SLOT_COUNT);
            return;
        }

        m_goBgItem.SetActive(true);
        m_goBgRune.SetActive(false);
        m_goItemCountSlot.SetActive(true);
        m_goWarehouseSlot.SetActive(true);
        m_goSlotTab.SetActive(true);
        VisibleWearhouseSlotCount(DEFINE.WAREHOUSE_SLOT_MAX_COUNT);

        // Wear and accessory items are gathered by type and appended in a fixed type order. Items
        // of those categories with any other type are left out, as are categories the switch does
        // not handle.
        List<KItem> helmets = new List<KItem>();
        List<KItem> armors = new List<KItem>();
        List<KItem> gloves = new List<KItem>();
        List<KItem> boots = new List<KItem>();

        List<KItem> necklaces = new List<KItem>();
        List<KItem> earrings = new List<KItem>();
        List<KItem> rings = new List<KItem>();

        List<KItem>[] items = new List<KItem>[MAX_CATEGORY];
        for (int i = 0; i < MAX_CATEGORY; ++i)
        {
            items[i] = new List<KItem>();
        }


        for (int i = 0; i < KMonoSingletonGeneratable<KTutorialManager>.Instance.m_warehouse.Count; ++i)
        {
            KItem item = KMonoSingletonGeneratable<KTutorialManager>.Instance.m_warehouse[i];

            switch (item.GetCategory())
            {
                case eITEM_CATEGORY.WEAPON:
                    {
                        items[(int)item.GetCategory()].Add(item);
                    }
                    break;

                case eITEM_CATEGORY.WEAR:
                    {
                        eITEM_TYPE type = item.m_type;
                        switch (type)
                        {
                            case eITEM_TYPE.HELMET:
                                helmets.Add(item);
                                break;

                            case eITEM_TYPE.ARMOR:
                                armors.Add(item);
                                break;

                            case eITEM_TYPE.GLOVES:
                                gloves.Add(item);
                                break;

                            case eITEM_TYPE.BOOTS:
                                boots.Add(item);
                                break;
                        }
                    }
                    break;

                case eITEM_CATEGORY.ACCESSORY:
                    {
                        switch (item.m_type)
                        {
                            case eITEM_TYPE.NECKLACE:
                                necklaces.Add(item);
                                break;

                            case eITEM_TYPE.EARRING:
                                earrings.Add(item);
                                break;

                            case eITEM_TYPE.RING:
                                rings.Add(item);
                                break;
                        }
                    }
                    break;

                case eITEM_CATEGORY.CONSUMABLE:
                    {
                        items[(int)item.GetCategory()].Add(item);
                    }
                    break;
            }

        }

        items[(int)eITEM_CATEGORY.WEAR].AddRange(helmets);
        items[(int)eITEM_CATEGORY.WEAR].AddRange(armors);
        items[(int)eITEM_CATEGORY.WEAR].AddRange(gloves);
        items[(int)eITEM_CATEGORY.WEAR].AddRange(boots);

        items[(int)eITEM_CATEGORY.ACCESSORY].AddRange(necklaces);
        items[(int)eITEM_CATEGORY.ACCESSORY].AddRange(earrings);
        items[(int)eITEM_CATEGORY.ACCESSORY].AddRange(rings);

        m_sortWarehouseItems.Clear();
        // The list starts at the chosen category and wraps around. For example, category 2 with 5
        // categories gives the order 2, 3, 4, 0, 1. Here i only counts the passes.
        for (int i = 0, categoryNum = (int)category; i < MAX_CATEGORY; ++i)
        {
            for (int k = 0; k < items[categoryNum].Count; ++k)
            {
                m_sortWarehouseItems.Add(items[categoryNum][k]);
            }

            ++categoryNum;
            if (categoryNum >= MAX_CATEGORY)
            {
                categoryNum = 0;
            }
        }

        UpdateWarehouse();
    }

    public void UpdateWarehouse()
    {
        for (int i = 0; i < m_warehouseItemBtns.Count; ++i)
        {
            m_warehouseItemBtns[i].gameObject.SetActive(false);
        }

        // Page 3 starts two full pages into the sorted list.
        int start = (m_page - 1) * DEFINE.WAREHOUSE_SLOT_MAX_COUNT;
        int visibleItemCount = DEFINE.WAREHOUSE_SLOT_MAX_COUNT;

        for (int i = start; i < m_sortWarehouseItems.Count; ++i)
        {
            KItem item = m_sortWarehouseItems[i];

            // set item
            KItemButton itemBtn = m_warehouseItemBtns[i - start];
            itemBtn.SetItem(item);

            itemBtn.gameObject.SetActive(true);
            itemBtn.name = KString.Format("inven_{0}", i);

            // disable check
            itemBtn.SetDisable(false);
            itemBtn.SetActiveSelected(IsSelectedItem(item));
            if (item.m_type == eITEM_TYPE.CONSUMABLE || item.m_isLock || !item.m_identify )
            {
                itemBtn.SetDisable(true);
            }
            else if (null != m_firstItem)
            {
                if (m_firstItem.m_class != item.m_class || m_firstItem.m_type != item.m_type)
                {
                    itemBtn.SetDisable(true);
                }
            }

            // The loop stops after one page's worth of items.
            visibleItemCount--;
            if (visibleItemCount == 0)
                break;
        }


        // The page tab count uses integer division, so a partly filled last page gets no tab. A
        // warehouse smaller than one page shows no tabs at all.
        int count = KMonoSingletonGeneratable<KTutorialManager>.Instance.m_warehouseCount / DEFINE.WAREHOUSE_SLOT_MAX_COUNT;

        for (int i = 0; i < m_slotTabs.Length; ++i)
        {
            if (i < count)
            {
                m_slotTabs[i].gameObject.SetActive(true);
            }
            else
            {
                m_slotTabs[i].gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// 아이템 찾는 함수 : Item ID가 일치하면 Select 상태.
    /// </summary>
    /// <param name="itemID">찾고하는 아이템 아이디</param>
    /// <returns></returns>
    private KItem GetSelectedItem(ulong itemID)
    {
        // This is a linear search by m_ID. It returns null when the item is not selected.
        for (int i = 0; i < m_selectedItems.Count; ++i)
        {
            KItem item = m_selectedItems[i];

            if (item.m_ID == itemID)
            {
                return item;
            }
        }

        return null;
    }

    /// <summary>
    /// 아이템 선택한 상태로 변경하는 함수
    /// </summary>
    /// <param name="item">선택하고자하는 아이템 정보</param>
    private void ToggleSelectItem(KItem item)
    {
        // On the first pick, m_firstItem is set and the warehouse redrawn before the item joins
        // the selection, so the class and type filter appears at once.
        if (m_selectedItems.Count == 0)
        {
            m_firstItem = item;
            UpdateWarehouse();
        }

        KItem selectedItem = GetSelectedItem(item.m_ID);
        if (selectedItem != null)
        {
            m_selectedItems.Remove(item);
        }
        else
        {
            int maxCount = 3;

            // When three items are already selected, a new pick shows a message box and returns.
            // The selection, mix button and slots stay as they were, and no equip sound plays.
            if (maxCount == m_selectedItems.Count)
            {
                KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(eMASSEGE_TYPE.OK,
                                                          KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(200),
                                                          KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(10),
                                                          null, null, false);
                return;
            }

            m_selectedItems.Add(item);

        }

        // Deselecting the last item clears the filter, and the redraw re-enables every item.
        if (m_selectedItems.Count == 0)
        {
            m_firstItem = null;
            UpdateWarehouse();
        }

        // The mix button is shown only when exactly three items are selected.
        if (m_selectedItems.Count == 3)
        {
            m_goBtnMix.SetActive(true);
        }
        else
        {
            m_goBtnMix.SetActive(false);
        }

        UpdateMixSlot();

        KMonoSingletonGeneratable<KSoundManager>.Instance.PlaySoundFx("kfx_equip_0001");
    }

    /// <summary>
    /// All three mix buttons are hidden, then one is shown per selected item in selection order.
    /// This relies on the selection never exceeding three.
    /// </summary>
    private void UpdateMixSlot()
    {
        for (int i = 0; i < m_mixItemBtns.Count; ++i)
        {
            m_mixItemBtns[i].gameObject.SetActive(false);
        }

        for (int i = 0; i < m_selectedItems.Count; ++i)
        {
            KItem item = m_selectedItems[i];

            KItemButton itemBtn = m_mixItemBtns[i];
            itemBtn.SetItem(item);
            itemBtn.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// 선택한 리스트에 가지고 있는 아이템인지 체크하는 함수
    /// </summary>
    /// <param name="item"></param>
    /// <returns></returns>
    private bool IsSelectedItem(KItem item)
    {
        KItem selectedItem = GetSelectedItem(item.m_ID);

        return (null != selectedItem);
    }

    #endregion

    #region Tutorial event

    public void OnClickTab(GameObject go)
    {
        // The tab names set in Init are what make this parse work.
        eITEM_CATEGORY category = (eITEM_CATEGORY)System.Enum.Parse(typeof(eITEM_CATEGORY), go.name);

        SetCategory(category);
    }

    public void OnClickWarehouseItem(GameObject go)
    {
        KItemButton btn = go.GetComponent<KItemButton>();
        KItem item = btn.m_item;

        KMonoSingletonGeneratable<KSoundManager>.Instance.PlaySoundFx("kfx_menu_click_0001");

        // The click sound plays even when the button is blocked and the click does nothing else.
        if (btn.IsBlock())
            return;

        ToggleSelectItem(item);
        btn.SetActiveSelected( IsSelectedItem(item) );
    }

    /// <summary>
    /// KUIRuneWord에 동일한 함수
    /// </summary>
    /// <param name="itemIdx">rune index</param>
    /// <returns></returns>
    private bool IsHaveItem(int itemIdx)
    {
        // The first matching entry that still has a count above zero gives up one unit. Repeated
        // calls therefore count down what is owned, and null entries are skipped.
        for (int k = 0; k < m_haveRuneInfos.Count; k++)
        {
            KRuneInfo info = m_haveRuneInfos[k];
            if (null == info)
                continue;

            if (info.m_index == itemIdx &&
                info.m_count > 0)
            {
                info.m_count--;
                return true;
            }
        }

        return false;
    }

    public void OnClickSlotTab(GameObject go)
    {
        // The tab name "1", "2" and so on becomes the 1-based page number.
        m_page = int.Parse(go.name);

        UpdateWarehouse();
    }

    public void OnClickMix(GameObject go)
    {
        // Input stays blocked until CoMixItemEnd unblocks it. The coroutine is started by name,
        // which also allows it to be stopped by name.
        KMonoSingletonGeneratable<KGUI>.Instance.SetBlockUIInput(true);
        StartCoroutine("CoMixItem");
    }
    #endregion


    #region Tutorial Mix Result
    /// <summary>
    /// This only clears the data. The mix and warehouse buttons keep their look until UpdateMixSlot
    /// or SetCategory runs.
    /// </summary>
    public void ClearMixItem()
    {
        m_firstItem = null;
        m_selectedItems.Clear();
    }

    IEnumerator CoMixItem()
    {
        KMonoSingletonGeneratable<KSoundManager>.Instance.PlaySoundFx("kfx_ui_cube_begin");

        // Each tween is rewound and re-enabled so the animation replays from the start every time.
        for (int i = 0; i < m_mixTweens.Length; ++i)
        {
            m_mixTweens[i].ResetToBeginning();
            m_mixTweens[i].enabled = true;
        }

        // WaitForSeconds uses scaled time, so Time.timeScale stretches this one-second pause.
        yield return new WaitForSeconds(1);

        List<ulong> itemIDs = new List<ulong>();
        for (int i = 0; i < m_selectedItems.Count; ++i)
        {
            KItem item = m_selectedItems[i];
            itemIDs.Add(item.m_ID);
        }

        // The result ID comes from CreateCubeMixItem, which takes no arguments.
        ulong mixItemID = KMonoSingletonGeneratable<KTutorialManager>.Instance.CreateCubeMixItem();
        SetMixItemID(mixItemID);
    }

    public void SetMixItemID(ulong itemID)
    {
        // The selection is cleared before the result is shown, so the later UpdateMixSlot hides
        // every mix slot.
        ClearMixItem();

        m_mixItemBtn.SetItem(KMonoSingletonGeneratable<KTutorialManager>.Instance.GetItemByItemID(itemID));
        StartCoroutine("CoMixItemEnd");
    }

    IEnumerator CoMixItemEnd()
    {
        KMonoSingletonGeneratable<KSoundManager>.Instance.PlaySoundFx("kfx_ui_cube_result");

        m_goBtnMix.SetActive(false);

        for (int i = 0; i < m_mixItemBtns.Count; ++i)
        {
            m_mixItemBtns[i].gameObject.SetActive(false);
        }

        m_goMixResult.SetActive(true);

        // The result's scale and alpha tweens are rewound so they replay on every mix.
        TweenScale ts = m_goMixResult.GetComponent<TweenScale>();
        ts.ResetToBeginning();
        ts.enabled = true;

        TweenAlpha ta = m_goMixResult.GetComponent<TweenAlpha>();
        ta.ResetToBeginning();
        ta.enabled = true;

        yield return new WaitForSeconds(1);

        // After the pause, the result node is hidden and input unblocked. The warehouse is then
        // rebuilt from the tutorial manager for the current category.
        ResetFx();

        KMonoSingletonGeneratable<KGUI>.Instance.SetBlockUIInput(false);
        UpdateMixSlot();
        SetCategory(m_currentCategory);

        // show mixed item
        KMonoSingletonGeneratable<KGUI>.Instance.CreateUIItem();
        // m_mixItemBtn still holds the result item after its node is hidden, so the item window
        // can show it.
        KMonoSingletonGeneratable<KGUI>.Instance.ItemWindow.VisibleItem(m_mixItemBtn.m_item);

        // next step tutorial
        KMonoSingletonGeneratable<KTutorialManager>.Instance.NextStep();
    }

    /// <summary>
    /// The mix tweens are rewound but not re-enabled. CoMixItem enables them again on the next mix.
    /// </summary>
    void ResetFx()
    {
        for (int i = 0; i < m_mixTweens.Length; ++i)
        {
            m_mixTweens[i].ResetToBeginning();
        }

        m_goMixResult.SetActive(false);
    }

    #endregion
}
