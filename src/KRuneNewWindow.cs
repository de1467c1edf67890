/*
 * Drives a rune screen with three tabs, mix, equip and book, sharing a rune storage grid and a
 * warehouse grid. Init builds the cells once and wires the click handlers. SetMenu, reached from
 * UpdateWindow or a tab click, shows the right panels and calls an Open* method that clears the
 * pending mix, rebuilds owned-rune counts and refreshes that tab. On the mix tab, storage clicks
 * add runes to up to eight slots, limited by owned counts, and four or more runes allow a
 * combination request. The equip tab builds slots from the rune slot table and pages the warehouse
 * rune items.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class KRuneNewWindow : KWindow
{
    /// <summary>
    /// Number of rune storage cells built in InitRuneMixTab; UpdateMixSlot places the sorted owned
    /// runes into these cells by position.
    /// </summary>
    private const int RUNE_STORAGE_SLOT_MAX_COUNT = 30;

    private const int MENU_MAX = 3;
    /// <summary>
    /// Index i holds the button found as "manu_tab{i+1}", which Init renames to eRUNE_MENU value i
    /// so that OnClickMenuTab can parse the name back.
    /// </summary>
    private UIButton[] m_manuTabs = new UIButton[MENU_MAX];

    private GameObject m_goRuneStorage = null;
    private GameObject m_goItemStorage = null;

    private List<KItemButton> m_runeStorageBtns = new List<KItemButton>();
    private List<KItemButton> m_itemStorageBtns = new List<KItemButton>();

    // Rune Mix Tab
    private GameObject m_goRuneMix = null;
    private List<KItemButton> m_mixSlotBtns = new List<KItemButton>();
    /// <summary>
    /// Runes chosen for the next combination, in click order, at most eight; cleared whenever a tab
    /// opens or the mix is reset.
    /// </summary>
    private List<KItem> m_mixRunes = new List<KItem>();
    private List<KItem> m_selectedItems = new List<KItem>();
    KButton m_btnRuneMix = null;

    // Rune Equip Tab
    private GameObject m_goRuneEquip = null;
    private List<GameObject> m_goRuneSlotBuys = new List<GameObject>();
    private List<GameObject> m_goRuneSlotLocks = new List<GameObject>();
    /// <summary>
    /// Equip slot buttons grouped by the slot table's type index; each button's m_slotIndex is its
    /// 1-based row in m_runeSlotTable.
    /// </summary>
    private Dictionary<int, List<KItemButton>> m_equipRuneSlotBtns = new Dictionary<int, List<KItemButton>>();
    private List<KItemButton> m_mixItemBtns = new List<KItemButton>();

    // Rune Book Tab
    private GameObject m_goRuneBook = null;
    UIGrid m_gridRuneBook = null;

    /// <summary>
    /// 1-based warehouse page shown by UpdateItemStorage, set from the page tab names.
    /// </summary>
    private int m_page = 1;

    eRUNE_MENU m_menu;
    /// <summary>
    /// Working copy of owned rune counts; IsHaveItem spends from it so a rune cannot enter the mix
    /// more times than it is owned.
    /// </summary>
    private List<KRuneInfo> m_haveRuneInfos = new List<KRuneInfo>();

    //------------------------------------------------------------------
    public KRuneNewWindow() : base() { }

    //------------------------------------------------------------------
    public override bool Init()
    {
        base.Init();

        m_goRuneStorage = KUtil.FindGameObjectByName(gameObject, "pos_rune_storage", true);
        m_goItemStorage = KUtil.FindGameObjectByName(gameObject, "pos_warehouse", true);

        m_goRuneMix = KUtil.FindGameObjectByName(gameObject, "pos_runeitemmix", true);
        m_goRuneEquip = KUtil.FindGameObjectByName(gameObject, "pos_runeitemEquip", true);
        m_goRuneBook = KUtil.FindGameObjectByName(gameObject, "pos_runebook", true);

        // init : default mix tab
        m_goRuneMix.SetActive(true);
        m_goRuneEquip.SetActive(false);
        m_goRuneBook.SetActive(false);

        // tab buttons
        for (int i = 0; i < MENU_MAX; ++i)
        {
            // The rename below is what OnClickMenuTab relies on, so the enum value order has to
            // match the tab order manu_tab1 to manu_tab3.
            m_manuTabs[i] = KUtil.FindComponentByName<UIButton>(gameObject, KString.Format("manu_tab{0}", i + 1));
            UIEventListener.Get(m_manuTabs[i].gameObject).onClick = OnClickMenuTab;

            eRUNE_MENU menu = (eRUNE_MENU)(i);
            m_manuTabs[i].name = menu.ToString();
        }

        // init : Rune Mix Tab
        InitRuneMixTab();

        // init : Rune Equip Tab
        InitRuneEquipTab();

        // init : Rune Book Tab
        InitRuneBookTab();

        // Only the field is set here; the tab contents are filled when SetMenu runs, for example
        // through UpdateWindow.
        m_menu = eRUNE_MENU.RUNE_MIX;

        GameObject goBtnHelp = KUtil.FindGameObjectByName(gameObject, "btn_help", true);
        UIEventListener.Get(goBtnHelp).onClick = OnClickHelp;
        return true;
    }

    //------------------------------------------------------------------
    public override void Complete()
    {
        // Lets the tutorial manager check the ICONFIRM_RUNEWORD tutorial step when the window
        // completes.
        KMonoSingletonGeneratable<KTutorialManager>.Instance.CheckCompleteTutorial(eTUTORIAL_TYPE.ICONFIRM_RUNEWORD);
    }

    //------------------------------------------------------------------
    public void InitRuneMixTab()
    {
        GameObject goRuneSlot = KUtil.FindGameObjectByName(m_goRuneMix, "rune_slot", true);
        {
            // 룬 조합 슬롯
            for (int idx = 0; idx < 8; ++idx)
            {
                // Mix slot objects are named 1 to 8, while the storage slots below are named from
                // 0.
                int slotnumber = idx + 1;
                GameObject goSlot = KUtil.FindGameObjectByName(goRuneSlot, slotnumber.ToString(), true);

                // Each slot gets a fresh cell_item clone with a KItemButton; m_mixSlotBtns follows
                // slot order so UpdateMixSlot can put mix position i into button i.
                GameObject newCellClone = KMonoSingletonGeneratable<KResourceManager>.Instance.GetClone("gui/cell_item");
                KItemButton newCell = newCellClone.AddComponent<KItemButton>();
                newCell.Init();
                m_mixSlotBtns.Add(newCell);

                KUtil.AttachNodeIdentity(goSlot, newCellClone);
                newCellClone.SetActive(true);
            }
        }

        m_btnRuneMix = KUtil.FindComponentByName<KButton>(m_goRuneMix, "btn_runemix");

        UIEventListener.Get(m_btnRuneMix.gameObject).onClick = OnClickRuneMix;

        GameObject goResetBtn = null;
        goResetBtn = KUtil.FindGameObjectByName(m_goRuneMix, "btn_reset", true);

        UIEventListener.Get(goResetBtn).onClick = OnClickResetRuneMix;

        goResetBtn = KUtil.FindGameObjectByName(m_goRuneMix, "btn_hint", true);
        UIEventListener.Get(goResetBtn).onClick = OnClickHint;

        // The variable now holds the rune storage root, the same object found earlier as
        // m_goRuneStorage.
        goResetBtn = KUtil.FindGameObjectByName(gameObject, "pos_rune_storage", true);
        {
            // 룬 보관함 슬롯
            for (int idx = 0; idx < RUNE_STORAGE_SLOT_MAX_COUNT; ++idx)
            {
                GameObject goSlot = KUtil.FindGameObjectByName(goResetBtn, idx.ToString(), true);

                GameObject newCellClone = KMonoSingletonGeneratable<KResourceManager>.Instance.GetClone("gui/cell_item");
                KItemButton newCell = newCellClone.AddComponent<KItemButton>();
                newCell.Init();
                m_runeStorageBtns.Add(newCell);

                KUtil.AttachNodeIdentity(goSlot, newCellClone);

                // Only storage cells get a click handler; mix slot cells get none, so clicking a
                // rune already placed in the mix does nothing.
                UIEventListener.Get(newCellClone).onClick = OnClickWarehouseRuneItem;

                newCellClone.SetActive(true);
            }
        }
    }

    //------------------------------------------------------------------
    private List<KItemButton> GetEquipSlotButtonBySlotTypeIdx(int typeIdx, int slotIdx)
    {
        List<KItemButton> btnList = null;
        // Creates the list for a type on first use, so callers always get a list they can add to.
        m_equipRuneSlotBtns.TryGetValue(typeIdx, out btnList);
        if (null == btnList)
        {
            btnList = new List<KItemButton>();
            m_equipRuneSlotBtns.Add(typeIdx, btnList);
        }

        return btnList;
    }

    //------------------------------------------------------------------
    private void AddEquipSlotButton(KItemButton btn, int typeIdx, int slotIdx)
    {
        List<KItemButton> btnList = GetEquipSlotButtonBySlotTypeIdx(typeIdx, slotIdx);
        // Stored on the button so that SetEquipRuneSlotItem can later match an equipped rune's
        // m_slotIndex.
        btn.m_slotIndex = slotIdx;
        btnList.Add(btn);
    }

    //------------------------------------------------------------------
    private void SetEquipRuneSlotItem(KRuneItem item)
    {
        // The rune's item data gives the slot type, which picks the button list; within that list,
        // the button with the same slot number gets the item. If no button matches, nothing is
        // shown.
        KRuneItemData data = (KRuneItemData)KMonoSingletonGeneratable<KDataManager>.Instance.GetItemData(item.m_index);
        List<KItemButton> btnList = GetEquipSlotButtonBySlotTypeIdx(data.m_slotTypeIdx, item.m_slotIndex);
        for (int idx = 0, cnt = btnList.Count; idx < cnt; ++idx)
        {
            KItemButton btn = btnList[idx];
            if (btn.m_slotIndex == item.m_slotIndex)
            {
                btn.SetItem(item);
                btn.SetVisibleItemCount(false);
                btn.gameObject.SetActive(true);
                break;
            }
        }
    }

    //------------------------------------------------------------------
    public void InitRuneEquipTab()
    {
        // Maps grid numbers 1 to 5 to their grids; every m_typeIdx in the slot table has to be one
        // of these keys, or the lookup below throws KeyNotFoundException.
        Dictionary<int, UIGrid> gridDictionary = new Dictionary<int, UIGrid>();

        // equip runeslot
        for (int i = 0; i < 5; ++i)
        {
            int gridNumber = i + 1;
            UIGrid grid = KUtil.FindComponentByName<UIGrid>(m_goRuneEquip, KString.Format("grid_{0}", gridNumber));
            // Removes existing children so that the grid ends up holding only the slot cells built
            // below.
            NGUITools.DestroyChildren(grid.transform);

            gridDictionary.Add(gridNumber, grid);
        }

        // One slot cell per slot table row; the row position i also indexes m_goRuneSlotBuys and
        // m_goRuneSlotLocks, which OpenRuneEquipTab relies on.
        for (int i = 0, count = KMonoSingletonGeneratable<KDataManager>.Instance.m_runeSlotTable.Count; i < count; ++i)
        {
            int slotNumber = i + 1;
            KRuneSlotData data = KMonoSingletonGeneratable<KDataManager>.Instance.m_runeSlotTable[i];

            // table-data
            UIGrid grid = gridDictionary[data.m_typeIdx];

            // runeslot-clone
            GameObject goSlotClone = KMonoSingletonGeneratable<KResourceManager>.Instance.GetClone("gui/cell_rune_slot");
            KUtil.AttachNodeIdentity(grid.gameObject, goSlotClone);
            goSlotClone.name = slotNumber.ToString();
            UISprite spRuneEquipSlot = goSlotClone.GetComponent<UISprite>();
            spRuneEquipSlot.spriteName = data.m_slotImageName;

            // cell_rune_item
            GameObject goCellItem = KMonoSingletonGeneratable<KResourceManager>.Instance.GetClone("gui/cell_item");
            KUtil.AttachNodeIdentity(goSlotClone, goCellItem);

            KItemButton newSlotButton = goCellItem.AddComponent<KItemButton>();
            newSlotButton.Init();
            newSlotButton.SetVisibleGrade(false);
            // slotNumber is 1-based, so row 0 becomes slot 1 of its type group.
            AddEquipSlotButton(newSlotButton, data.m_typeIdx, slotNumber);

            UIEventListener.Get(goCellItem).onClick = OnClickEquipRuneItem;

            // btn_buy
            GameObject goBuyBtn = KUtil.FindGameObjectByName(goSlotClone, "btn_buy", true);
            KUtil.AttachNodeIdentity(goSlotClone, goBuyBtn);
            // The buy button's name is 2100 plus the row index, so row 2 becomes "2102";
            // OnClickBuyRuneSlot parses it back to an int.
            goBuyBtn.name = KString.Format("{0}", 2100 + i);

            UIEventListener.Get(goBuyBtn.gameObject).onClick = OnClickBuyRuneSlot;

            m_goRuneSlotBuys.Add(goBuyBtn);

            GameObject goLock = KUtil.FindGameObjectByName(goSlotClone, "lock", true);
            m_goRuneSlotLocks.Add(goLock);
        }

        foreach (KeyValuePair<int, UIGrid> gridData in gridDictionary)
        {
            // Grids are laid out only after all slots are added, so each grid positions its
            // children in one pass.
            gridData.Value.Reposition();
        }

        // creat items-button
        GameObject goItemReset = KUtil.FindGameObjectByName(gameObject, "pos_warehouse", true);
        {
            // Warehouse cells cover one page of DEFINE.WAREHOUSE_SLOT_MAX_COUNT items;
            // UpdateItemStorage maps the current page's items onto them.
            for (int idx = 0; idx < DEFINE.WAREHOUSE_SLOT_MAX_COUNT; ++idx)
            {
                GameObject goSlot = KUtil.FindGameObjectByName(goItemReset, idx.ToString(), true);

                GameObject newCellClone = KMonoSingletonGeneratable<KResourceManager>.Instance.GetClone("gui/cell_item");
                KItemButton newCell = newCellClone.AddComponent<KItemButton>();
                newCell.Init();
                m_itemStorageBtns.Add(newCell);

                KUtil.AttachNodeIdentity(goSlot, newCellClone);

                UIEventListener.Get(newCellClone).onClick = OnClickRuneItem;

                newCellClone.SetActive(true);
            }
        }
    }

    //------------------------------------------------------------------
    public void InitRuneBookTab()
    {
        m_gridRuneBook = KUtil.FindComponentByName<UIGrid>(m_goRuneBook, "grid_rune");
    }

    //------------------------------------------------------------------
    private void OpenRuneMixTab()
    {
        // Discarding the pending mix and rebuilding the counts makes every owned rune available
        // again.
        m_mixRunes.Clear();

        GeneratorHaveRuneInfos();

        UpdateMixSlot();
    }

    //------------------------------------------------------------------
    private void OpenRuneEquipTab()
    {
        // 장착창을 열면 룬 조합 초기화
        m_mixRunes.Clear();

        GeneratorHaveRuneInfos();

        GameObject goItemSlotTable = KUtil.FindGameObjectByName(gameObject, "pos_tab_slot", true);
        // Hides every page tab first, then shows only the pages that the user's warehouse size
        // covers.
        for (int idx = 0; idx < DEFINE.WAREHOUSE_MAX_COUNT; ++idx)
        {
            UIButton btn = KUtil.FindComponentByName<UIButton>(goItemSlotTable, KString.Format("{0}", idx + 1));

            if (null != btn)
            {
                btn.gameObject.SetActive(false);
            }
        }

        // Integer division counts whole pages only, so a warehouse holding two and a half pages'
        // worth of slots shows two tabs.
        for (int idx = 0, cnt = KMonoSingletonGeneratable<KMy>.Instance.User.m_warehouseCount / DEFINE.WAREHOUSE_SLOT_MAX_COUNT; idx < cnt; ++idx)
        {
            UIButton btn = KUtil.FindComponentByName<UIButton>(goItemSlotTable, KString.Format("{0}", idx + 1));

            if (null != btn)
            {
                btn.gameObject.SetActive(true);
                // The tab's name is its 1-based page number, which OnClickSlotTab reads.
                btn.name = (idx + 1).ToString();
                UIEventListener.Get(btn.gameObject).onClick = OnClickSlotTab;
            }
        }

        UpdateItemStorage();

        {
            bool isBuyIconActive = true;
            // Rows below m_runePageCount are open, the first row at or above it shows the buy
            // button, and each later row shows the lock. With 5 rows and m_runePageCount 2, rows 0
            // and 1 are open, row 2 can be bought, and rows 3 and 4 are locked.
            for (int i = 0; i < KMonoSingletonGeneratable<KDataManager>.Instance.m_runeSlotTable.Count; ++i)
            {
                 if (KMonoSingletonGeneratable<KMy>.Instance.User.m_runePageCount > i)
                {                    
                    m_goRuneSlotBuys[i].SetActive(false);
                    m_goRuneSlotLocks[i].SetActive(false);

                    continue;
                }

                if(true == isBuyIconActive) {
                    m_goRuneSlotBuys[i].SetActive(true);
                    m_goRuneSlotLocks[i].SetActive(false);

                    isBuyIconActive = false;
                }
                else
                {
                    m_goRuneSlotBuys[i].SetActive(false);
                    m_goRuneSlotLocks[i].SetActive(true);                    
                }
            }


            // All equip slot buttons are hidden first, so only slots holding an equipped rune end
            // up visible.
            foreach (KeyValuePair<int, List<KItemButton>> slotData in m_equipRuneSlotBtns)
            {
                for (int i = 0; i < slotData.Value.Count; ++i)
                {
                    slotData.Value[i].gameObject.SetActive(false);
                }
            }

            // Each equipped item is cast to KRuneItem so that its slot index can be read.
            for (int i = 0, equipItemCnt = KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_equipRuneItems.Count; i < equipItemCnt; ++i)
            {
                KRuneItem rune = (KRuneItem)KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_equipRuneItems[i];
                SetEquipRuneSlotItem(rune);
            }
        }
    }

    //------------------------------------------
    // 아이템 보관함 갱신.
    //------------------------------------------
    private void UpdateItemStorage()
    {
        // 아이템 정렬
        List<KItem> listItem = new List<KItem>();
        listItem.Clear();
        for (int i = 0, itemCnt = KMonoSingletonGeneratable<KMy>.Instance.User.m_warehouse.Count; i < itemCnt; i++)
        {
            KItem item = KMonoSingletonGeneratable<KMy>.Instance.User.m_warehouse[i];
            // Only rune items from the warehouse are listed.
            if (item.GetCategory() != eITEM_CATEGORY.RUNE_ITEM)
                continue;
            listItem.Add(item);
        }

        // Sorting by item index keeps the order of each page stable.
        listItem.Sort((KItem a, KItem b)=>
        {
            return a.m_index.CompareTo(b.m_index);
        });

        for (int idx = 0, cnt = m_itemStorageBtns.Count; idx < cnt; ++idx)
        {
            m_itemStorageBtns[idx].gameObject.SetActive(false);
        }

        // For page 2, the start is list index WAREHOUSE_SLOT_MAX_COUNT, and that item lands on
        // button 0; the loop ends at the end of the list or after one full page.
        int startIndex = (m_page - 1) * DEFINE.WAREHOUSE_SLOT_MAX_COUNT;
        int remainCount = DEFINE.WAREHOUSE_SLOT_MAX_COUNT;

        for (int i = startIndex, itemCnt = listItem.Count; i < itemCnt; ++i)
        {
            KItem item = listItem[i];
            KItemButton btn = m_itemStorageBtns[i - startIndex];
            btn.SetItem(item);
            btn.gameObject.SetActive(true);

            btn.SetDisable(false);

            remainCount--;

            if (remainCount == 0) break;
        }
    }

    //------------------------------------------------------------------
    private void OpenRuneBook()
    {
        m_mixRunes.Clear();

        GeneratorHaveRuneInfos();

        // 재생성
        NGUITools.DestroyChildren(m_gridRuneBook.transform);

        // Builds one book cell per runeword table entry, in the dictionary's enumeration order;
        // the cells are rebuilt every time the book opens.
        Dictionary<int, KRunewordData>.Enumerator enumerator1 = KMonoSingletonGeneratable<KDataManager>.Instance.m_runewordTable.GetEnumerator();
        while (enumerator1.MoveNext())
        {
            KRunewordData data = enumerator1.Current.Value;

            GameObject goCellClone = KMonoSingletonGeneratable<KResourceManager>.Instance.GetClone("gui/cell_rune_book");
            KUtil.AttachNodeIdentity(m_gridRuneBook.gameObject, goCellClone);

            KCellRuneBook cell = goCellClone.AddComponent<KCellRuneBook>();
			cell.SetRunewordData(data);
        }

        m_gridRuneBook.Reposition();

        // The book tab also shows the rune storage panel, so it is refreshed here with the now
        // empty mix.
        UpdateMixSlot();
    }

    //------------------------------------------------------------------
    public override void UpdateWindow()
    {
        // Re-runs the current tab's Open* method, which also clears any pending mix.
        SetMenu(m_menu);
    }

    //------------------------------------------------------------------
    public void SetMenu(eRUNE_MENU menu)
    {
        // Stored first so that click handlers switching on m_menu act for the newly shown tab.
        m_menu = menu;

        switch (menu)
        {
            case eRUNE_MENU.RUNE_MIX:
                m_goRuneStorage.SetActive(true);
                m_goItemStorage.SetActive(false);

                m_goRuneMix.SetActive(true);
                m_goRuneEquip.SetActive(false);
                m_goRuneBook.SetActive(false);

                OpenRuneMixTab();
                break;
            case eRUNE_MENU.RUNE_EQUIP:
                // Only the equip tab swaps the rune storage panel for the warehouse panel.
                m_goRuneStorage.SetActive(false);
                m_goItemStorage.SetActive(true);

                m_goRuneMix.SetActive(false);
                m_goRuneEquip.SetActive(true);
                m_goRuneBook.SetActive(false);
                OpenRuneEquipTab();
                break;
            case eRUNE_MENU.RUNE_BOOK:
                m_goRuneStorage.SetActive(true);
                m_goItemStorage.SetActive(false);

                m_goRuneMix.SetActive(false);
                m_goRuneEquip.SetActive(false);
                m_goRuneBook.SetActive(true);

                OpenRuneBook();
                break;
        }
    }

    //------------------------------------------------------------------
    private void UpdateMixSlot()
    {
        // 모든 메스 슬론의 아이템을 삭제
        for (int i = 0, cnt = m_mixSlotBtns.Count; i < cnt; ++i)
        {
            m_mixSlotBtns[i].gameObject.SetActive(false);
        }

        // 슬롯에서 아이템을 보여줌
        for (int i = 0, cnt = m_mixRunes.Count; i < cnt; ++i)
        {
            // Mix position i always uses button i; m_mixRunes stays at eight or fewer because
            // AddMixRune stops there.
            KItem item = m_mixRunes[i];

            KItemButton btn = m_mixSlotBtns[i];
            btn.SetItem(item);

            btn.SetVisibleItemCount(false);
            btn.gameObject.SetActive(true);
        }

        // 아이템 정보를 창고안에서 정렬후 리스팅
        List<KItem> listItem = new List<KItem>();
        listItem.Clear();
        // The storage grid lists every owned rune entry, sorted by item index, whether or not it
        // is also in the mix.
        for (int i = 0; i < KMonoSingletonGeneratable<KMy>.Instance.User.m_runes.Count; ++i)
        {
            KItem item = KMonoSingletonGeneratable<KMy>.Instance.User.m_runes[i];
            listItem.Add(item);
        }

        listItem.Sort((KItem a, KItem b) =>
        {
            return a.m_index.CompareTo(b.m_index);
        });

        for (int i = 0; i < m_runeStorageBtns.Count; ++i)
        {
            m_runeStorageBtns[i].gameObject.SetActive(false);
        }

        for (int index = 0; index < listItem.Count; ++index)
        {
            KItem item = listItem[index];
            KItemButton btn = m_runeStorageBtns[index];
            btn.SetVisibleGrade(false);
            btn.SetItem(item);
            btn.gameObject.SetActive(true);

            // Re-enables each listed cell so that OnClickWarehouseRuneItem accepts its click.
            btn.SetDisable(false);
        }

        // At least four runes enable the mix button; OnClickRuneMix repeats the same check before
        // sending anything.
        if (m_mixRunes.Count >= 4)
        {
            m_btnRuneMix.SetEnableButton(true);
        }
        else
        {
            m_btnRuneMix.SetEnableButton(false);
        }
    }
    //------------------------------------------------------------------
    public void OnClickMenuTab(GameObject go)
    {
        // go.name is the eRUNE_MENU name set in Init; Enum.Parse throws on any other name.
        eRUNE_MENU menu = (eRUNE_MENU)Enum.Parse(typeof(eRUNE_MENU), go.name);
        SetMenu(menu);
    }

    //------------------------------------------------------------------
    public void OnClickWarehouseRuneItem(GameObject go)
    {
        KItemButton slotBtn = go.GetComponent<KItemButton>();
        // Clicks on disabled cells are ignored, before any sound plays or any action runs.
        if (slotBtn.GetDisiableButton())
        {
            return;
        }

        KItem item = slotBtn.m_item;

        KMonoSingletonGeneratable<KSoundManager>.Instance.PlaySoundFx("kfx_menu_click_0001");
        switch (m_menu)
        {
            case eRUNE_MENU.RUNE_MIX:
                // AddMixRune may refuse the rune; UpdateMixSlot redraws in either case.
                AddMixRune(item);
                UpdateMixSlot();
                break;
            case eRUNE_MENU.RUNE_EQUIP:
                KMonoSingletonGeneratable<KGUI>.Instance.CreateUIRuneItem();
                KMonoSingletonGeneratable<KGUI>.Instance.RuneItemWindow.VisibleWareHouseItem(item);
                break;
            case eRUNE_MENU.RUNE_BOOK:
                break;
        }
    }

    //------------------------------------------------------------------
    private void GeneratorHaveRuneInfos()
    {
        // Copies m_index and m_count for each owned rune entry; IsHaveItem decrements these
        // counts.
        m_haveRuneInfos.Clear();

        for (int index = 0; index < KMonoSingletonGeneratable<KMy>.Instance.User.m_runes.Count; ++index)
        {
            KItem item = KMonoSingletonGeneratable<KMy>.Instance.User.m_runes[index];
            KRuneInfo runeInfo = new KRuneInfo();
            runeInfo.m_index = item.m_index;
            runeInfo.m_count = (int)item.m_count;
            m_haveRuneInfos.Add(runeInfo);
        }
    }

    //------------------------------------------------------------------
    private bool IsHaveItem(int itemIdx)
    {
        // Spends one unit from the first entry with this index and a positive count. If the user
        // owns 2 of a rune, the first two clicks succeed and the third returns false until the
        // counts are rebuilt.
        for (int idx = 0; idx < m_haveRuneInfos.Count; ++idx)
        {
            KRuneInfo info = m_haveRuneInfos[idx];
            if (null == info)
            {
                continue;
            }

            if (info.m_index == itemIdx)
            {
                if (info.m_count > 0)
                {
                    info.m_count--;
                    return true;
                }
            }
        }

        return false;
    }

    //------------------------------------------------------------------
    private void AddMixRune(KItem item)
    {
        // Eight matches the number of mix slots built in InitRuneMixTab.
        if (m_mixRunes.Count >= 8)
        {
            return;
        }

        // Adding a rune also spends one owned count, so the mix cannot hold more copies than the
        // user has.
        if (true == IsHaveItem(item.m_index))
        {
            m_mixRunes.Add(item);
        }
    }

    //------------------------------------------------------------------
    public void OnClickRuneItem(GameObject go)
    {
        KItemButton btn = go.GetComponent<KItemButton>();
        KItem item = btn.m_item;

        KMonoSingletonGeneratable<KGUI>.Instance.CreateUIRuneItem();
        // The rune item window is created through KGUI before it is used, as in every detail view
        // here.
        KMonoSingletonGeneratable<KGUI>.Instance.RuneItemWindow.VisibleWareHouseItem(item);
    }

    //------------------------------------------------------------------
    private KRunewordData GetItemDataInCombinationTable(int itemIndex)
    {
        // Returns the first runeword, in dictionary order, whose legend, rare or normal item index
        // equals itemIndex, or null if none matches.
        Dictionary<int, KRunewordData>.Enumerator enumerator1 = KMonoSingletonGeneratable<KDataManager>.Instance.m_runewordTable.GetEnumerator();
        while (enumerator1.MoveNext())
        {
            KRunewordData data = enumerator1.Current.Value;
            if (data.m_itemIndexLegend == itemIndex)
            {
                return data;
            }
            else if (data.m_itemIndexRare == itemIndex)
            {
                return data;
            }
            else if (data.m_itemIndexNormal == itemIndex)
            {
                return data;
            }
        }

        return null;
    }

    //------------------------------------------------------------------
    private int GetItemIndexInCombinationWord(string alphabet)
    {
        // Returns the index of the first consumable item whose m_combinationName equals the given
        // string, or 0 when none matches; each entry is cast to KRuneAlphabetItemData.
        List<KItemData> itemList = KMonoSingletonGeneratable<KDataManager>.Instance.GetConsumableItemDataList();
        for (int i = 0; i < itemList.Count; ++i)
        {
            KItemData itemData = (KItemData)itemList[i];
            KRuneAlphabetItemData rune = (KRuneAlphabetItemData)itemData;
            if (rune.m_combinationName.Equals(alphabet))
            {
                return rune.m_index;
            }
        }

        return 0;
    }

    //------------------------------------------------------------------
    private KItem FindStorageRuneAlphabet(int itemIndex)
    {
        // Returns the first owned rune entry with this item index, or null if there is none.
        for (int i = 0; i < KMonoSingletonGeneratable<KMy>.Instance.User.m_runes.Count; ++i)
        {
            KItem item = KMonoSingletonGeneratable<KMy>.Instance.User.m_runes[i];
            if (itemIndex == item.m_index)
            {
                return item;
            }
        }

        return null;
    }


    //------------------------------------------------------------------
    private void OnClickEquipRuneItem(GameObject go)
    {
        KItemButton btn = go.GetComponent<KItemButton>();
        KItem item = btn.m_item;
        // Empty equip slots have no item, so the click is ignored.
        if (null == item)
            return;

        KMonoSingletonGeneratable<KGUI>.Instance.CreateUIRuneItem();
        KMonoSingletonGeneratable<KGUI>.Instance.RuneItemWindow.VisibleEquipItem(item);
    }

    //------------------------------------------------------------------
    public void OnClickResetRuneMix(GameObject go)
    {
        KMonoSingletonGeneratable<KSoundManager>.Instance.PlaySoundFx("kfx_equip_0001");

        // Takes the same steps as opening the mix tab: clear the mix, restore owned counts,
        // redraw.
        m_mixRunes.Clear();

        // 초기화 루틴 실행 실행
        GeneratorHaveRuneInfos();
        UpdateMixSlot();
    }

    //------------------------------------------------------------------
    public void OnClickHint(GameObject go)
    {
        KMonoSingletonGeneratable<KGUI>.Instance.CreateWindow("root runebook_hint");
    }

    //------------------------------------------------------------------
    public void OnClickRuneMix(GameObject go)
    {
        // 룬 조합 갯수가 4개 미만이면 처리
        if (m_mixRunes.Count < 4)
        {
            // With fewer than four runes, only an OK message box is shown and no request is sent.
            KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(eMASSEGE_TYPE.OK, KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(200), KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(40), null, null, false);
            return;
        }

        // A combination also needs at least one free bag slot according to GetRemainSlot.
        if (0 >= KMonoSingletonGeneratable<KMy>.Instance.User.GetRemainSlot())
        {
            // 안내 - 가방에 여유가 없습니다.

            KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(eMASSEGE_TYPE.OK, KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(200), KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(16), null, null, false);
            return;
        }

        // 조합을 시도 할 것인가?
        KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(eMASSEGE_TYPE.OK_CANCEL, KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(200), KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(173), delegate { 

            // Runs only when the user confirms: sends the item indexes in mix order, duplicates
            // included, through REQ_RUNE_COMBINATION. The mix itself is not cleared here.
            List<int> items = new List<int>();
            for (int idx = 0; idx < m_mixRunes.Count; ++idx)
            {
                items.Add(m_mixRunes[idx].m_index);
            }

            KMonoSingletonGeneratable<KNetwork>.Instance.REQ_RUNE_COMBINATION(1, items);
        }, null, false);
    }

    //------------------------------------------------------------------
    public void OnClickBuyRuneSlot(GameObject go)
    {
        // go.name is the buy button's 2100-plus-row name set in InitRuneEquipTab, and it is passed
        // on as the slot index.
        int slotIndex = int.Parse(go.name);
        KMonoSingletonGeneratable<KGUI>.Instance.CreateUIBuyRuneSlot();
        KMonoSingletonGeneratable<KGUI>.Instance.BuyRuneSlotWindow.SetSlotIndex(slotIndex);
    }

    //------------------------------------------------------------------
    public void OnClickSlotTab(GameObject go)
    {
        // The tab name is its 1-based page number; that page stays selected until another tab is
        // clicked.
        m_page = int.Parse(go.name);
        UpdateItemStorage();
    }

    //------------------------------------------------------------------
    public void OnClickHelp(GameObject go)
    {
        KMonoSingletonGeneratable<KGUI>.Instance.CreateTutorialRunebook();
    }
}
