/*
 * Drives a tabbed window with an item-book page and a mileage-buff page. Init finds the widgets
 * and wires the tab clicks, and InitItemBookTab builds the book grid and the warehouse slot cells
 * once. After that, UpdateWindow or a tab click goes through SetManu, which shows one panel and
 * rebuilds its contents. The book page compares the static holy-item table, the player's collected
 * book entries and the warehouse items. From these it grays uncollected entries, marks entries the
 * player could register, totals the stat bonuses and shows the registerable items one page at a
 * time. The mileage page lists buff tiers against the user's points.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

#region uibase

public class KHolyWindow : KWindow
{
	/// <summary>
	/// Array size for the menu tab buttons; Init looks up tabs named manu_tab1 up to manu_tabN.
	/// </summary>
	private const int WARE_HOUSE_RUNE_SLOT_COUNT = 30;
	private const int MENU_MAX = 3;
	private const int MAX_HOLY_THINGS_COUNT = 8;
	
	private UIGrid m_grid;
	private UIScrollView m_scrollView;
	private UILabel m_labIsPossibleRegisterItemCount;
	private UILabel m_labATK;
	private UILabel m_labDEF;
	private UILabel m_labRES;
	private UILabel m_labHP;
	
	private UIGrid m_gridMBuff;
	private UIScrollView m_svMBuff;
	private UILabel m_labMBuffpoint;
	private UILabel m_labMBuffIncreaseRatio;

	private UIButton[] m_manuTabs = new UIButton[MENU_MAX];
	private GameObject m_goItemBook;
	private GameObject m_goMileageBuff;
	private List<KItemButton> m_holyItemBtns = new List<KItemButton>();
	private List<KItemButton> m_storageHaveItemBtns = new List<KItemButton>();
	private List<KHolyItemData> m_unregisterHolyItemDatas = new List<KHolyItemData>();

	private eHOLY_MENU m_manu;
	/// <summary>
	/// One-based page of registerable warehouse items; OnClickSlotTab sets it from the tab's name.
	/// </summary>
	private int m_page = 1;
	
	public override bool Init()
	{
		base.Init();

		m_goMileageBuff = KUtil.FindGameObjectByName( this.gameObject, "pos_m_buff", true);
		m_goMileageBuff.SetActive( false);
		m_gridMBuff		= KUtil.FindComponentByName<UIGrid>( m_goMileageBuff, "grid_mbuff");
		m_svMBuff		= KUtil.FindComponentByName<UIScrollView>( m_goMileageBuff, "sv_mbuff");
		m_labMBuffpoint = KUtil.FindComponentByName<UILabel>( m_goMileageBuff, "lab_mbuffpoint");
		m_labMBuffIncreaseRatio = KUtil.FindComponentByName<UILabel>( m_goMileageBuff, "lab_increaseValue");
		
		m_goItemBook = KUtil.FindGameObjectByName(this.gameObject, "pos_itemBook", true );
		m_goItemBook.SetActive( true);
		
		for (int i = 0; i < MENU_MAX; ++i) {
			// Tab i is tied to eHOLY_MENU value i, and renaming the object to that enum name lets
			// OnClickMenuTab recover the menu with Enum.Parse.
			m_manuTabs[i] = KUtil.FindComponentByName<UIButton>(gameObject, KString.Format("manu_tab{0}", i + 1));
			UIEventListener.Get (m_manuTabs[i].gameObject).onClick = OnClickMenuTab;
			eHOLY_MENU temp = (eHOLY_MENU)i;
			m_manuTabs[i].name = temp.ToString();
        }
        m_labATK = KUtil.FindComponentByName<UILabel>(gameObject, "lab_ATK");
        m_labDEF = KUtil.FindComponentByName<UILabel>(gameObject, "lab_DEF");
        m_labRES = KUtil.FindComponentByName<UILabel>(gameObject, "lab_RES");
        m_labHP = KUtil.FindComponentByName<UILabel>(gameObject, "lab_HP");

		GameObject temp2 = KUtil.FindGameObjectByName(this.gameObject, "btn_help", true  );
		UIEventListener.Get( temp2).onClick =OnClickHelp;

		// The grid buttons and storage cells must exist before the first SetManu, because
		// OpenItemBookTab only updates existing buttons.
		InitItemBookTab();

		m_manu = eHOLY_MENU.HOLY_ITEM_BOOK;
		return true;
	}

	public override void Complete()
	{
	}

	#region manu_itemBook
	public void InitItemBookTab()
	{
		m_grid = KUtil.FindComponentByName<UIGrid>(m_goItemBook, "grid");
		m_scrollView = KUtil.FindComponentByName<UIScrollView>(m_goItemBook, "scroll view");

		NGUITools.DestroyChildren(m_grid.transform);
		m_holyItemBtns.Clear();
		// Each row of the holy-item table gets one grid cell in table order. Rows with item index
		// 0 become empty placeholder cells, so the grid keeps the table's layout.
		for (int i = 0; i < KMonoSingletonGeneratable<KDataManager>.Instance.m_holyItemDataTable.Count; i++) {
			KHolyItemData data = KMonoSingletonGeneratable<KDataManager>.Instance.m_holyItemDataTable[i];
			if (data.m_itemIndex != 0) {
				GameObject item = KMonoSingletonGeneratable<KResourceManager>.Instance.GetClone("gui/cell_item_small");
				KUtil.AttachNodeIdentity(m_grid.gameObject, item);
				KItemButton itembtn = item.AddComponent<KItemButton>();
				itembtn.Init(); 
				KItemData itemData = KMonoSingletonGeneratable<KDataManager>.Instance.GetItemData(data.m_itemIndex);
				itembtn.SetItem(itemData);
				// The button name holds the item index so OnClickHolyItem can parse it back with
				// int.Parse.
				itembtn.name = data.m_itemIndex.ToString();
				
				UIEventListener.Get(itembtn.gameObject).onClick = OnClickHolyItem;

                m_holyItemBtns.Add(itembtn);

                // Adding the drag component lets the grid scroll when a drag starts on a cell.
                UIDragScrollView dragScroll = KUtil.AddComponet<UIDragScrollView>(item);
                dragScroll.scrollView = m_scrollView;
            } else {
                GameObject empty = KMonoSingletonGeneratable<KResourceManager>.Instance.GetClone("gui/cell_emptyitem");
                KUtil.AttachNodeIdentity(m_grid.gameObject, empty);
                KItemButton emptyBtn = empty.AddComponent<KItemButton>();
                // Placeholder cells get no click listener and no SetItem call. OpenItemBookTab
                // passes over any button whose m_itemData is null.
                m_holyItemBtns.Add(emptyBtn);

                UIDragScrollView dragScroll = KUtil.AddComponet<UIDragScrollView>(empty);
                dragScroll.scrollView = m_scrollView;
            }
		}

		m_grid.Reposition();

		GameObject slotRoot = KUtil.FindGameObjectByName(this.gameObject, "Item_storage_slots", true);
		// Creates one storage cell for each named slot under Item_storage_slots. OpenItemBookTab
		// fills these by position for the current page, so it needs exactly one page's worth of
		// buttons.
		for (int i = 0; i < DEFINE.WAREHOUSE_SLOT_MAX_COUNT; ++i) {
			GameObject temp = KUtil.FindGameObjectByName(slotRoot, i.ToString(), true);
			GameObject cell  = KMonoSingletonGeneratable<KResourceManager>.Instance.GetClone("gui/cell_item");
			KItemButton itemBtn = cell.AddComponent<KItemButton>();
			itemBtn.Init ();
			m_storageHaveItemBtns.Add(itemBtn);
			KUtil.AttachNodeIdentity(temp, cell);
			cell.SetActive(true);
		}
		m_labIsPossibleRegisterItemCount = KUtil.FindComponentByName<UILabel>(this.gameObject, "slot_count");
	}

	/// <summary>
	/// Rebuilds the list of holy entries that have no matching collected book entry.
	/// IsPossibleRegisterItem relies on this list, so it must run first.
	/// </summary>
	private void UpdateUnregisterHolyItem()
	{
		m_unregisterHolyItemDatas.Clear();
		for (int i = 0; i < KMonoSingletonGeneratable<KDataManager>.Instance.m_holyItemDataTable.Count; i++) {
			KHolyItemData data = KMonoSingletonGeneratable<KDataManager>.Instance.m_holyItemDataTable[i];
			if (IsRegisterBookIdx(data.m_idx) == false) {
				//안 등록 되어 있다면.
				m_unregisterHolyItemDatas.Add(data);
			}
		}


		List<KItem> container = new List<KItem> ();
		for (int i = 0; i < KMonoSingletonGeneratable<KMy>.Instance.User.m_warehouse.Count; i++) {
			KItem item = KMonoSingletonGeneratable<KMy>.Instance.User.m_warehouse[i];
			if(item.GetCategory() == eITEM_CATEGORY.CONSUMABLE)
				continue;
			container.Add (item);
		}
		
	}
	
	/// <summary>
	/// An item counts as registerable only if it is not consumable, it is identified, and its item
	/// index matches a holy entry not yet collected.
	/// </summary>
	private bool IsPossibleRegisterItem(KItem item)
	{
		if (item.GetCategory() == eITEM_CATEGORY.CONSUMABLE)
			return false;

		if (!(bool)item.m_identify)
			return false;

		for (int i = 0; i < m_unregisterHolyItemDatas.Count; i++) {
			KHolyItemData data = m_unregisterHolyItemDatas[i];
			if (data.m_itemIndex == item.m_index) {
				return true;
			}
		}

		return false;
	}

	/// <summary>
	/// Linear search of the champion's collected book entries by book index; returns false when the
	/// collection is empty.
	/// </summary>
	private bool IsRegisterBookIdx(int bookIdx)
	{
		for (int i = 0; i < KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_collectedItemBookInfo.Count; i++) {
			TypeDefine.W2CollectedItemBookInfo itemData = KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_collectedItemBookInfo[i];
			if (itemData.m_bookIndex == bookIdx) {
				return true;
			}
		}
		return false;
	}
	#endregion

	#region manu_mileagebuff
	private void OpenMileageBuffTab()
	{
		NGUITools.DestroyChildren(m_gridMBuff.transform);

		// User points are cast to int here and again in the comparison below.
		int mileagePoint = (int)KMonoSingletonGeneratable<KMy>.Instance.User.m_vPoint;
		int totalIncreaseBuff = 0;

		for (int i = 0; i < KMonoSingletonGeneratable<KDataManager>.Instance.m_mileageBuffTable.Count; ++i) {
			KMileageBuffData data = KMonoSingletonGeneratable<KDataManager>.Instance.m_mileageBuffTable[i];
			GameObject cell = KMonoSingletonGeneratable<KResourceManager>.Instance.GetClone("gui/cell_mbuff");
			KUtil.AttachNodeIdentity( m_gridMBuff.gameObject, cell);
			
			UILabel lbNeed	= KUtil.FindComponentByName<UILabel>(cell, "need_point");
			UILabel lbIncr	= KUtil.FindComponentByName<UILabel>(cell, "value");
			
			string str = KString.FormatSubstring("{0:N}", ".", data.m_buffPoint );
			lbNeed.text = KString.Format("{0} P", str);
			lbIncr.text = KString.Format("{0} %", data.m_increaseValue);
			
			//need point
			if ((int)KMonoSingletonGeneratable<KMy>.Instance.User.m_vPoint >= (int)data.m_buffPoint) {
				// Plain assignment, so the shown bonus comes from the last affordable row in table
				// order. For example, rows needing 100 and 500 points with a user at 600 show the
				// 500 row's value.
				totalIncreaseBuff = (int)data.m_increaseValue;
			} else {
				// disable
				lbNeed.color = Color.gray;
				lbIncr.color = Color.gray;
			}
		}
		m_gridMBuff.Reposition();
		
		string lb = KString.FormatSubstring("{0:N} P", ".", KMonoSingletonGeneratable<KMy>.Instance.User.m_vPoint );
		m_labMBuffpoint.text = KString.Format("{0} P", lb);
		m_labMBuffIncreaseRatio.text = KString.Format("+ {0} %", totalIncreaseBuff);
	}
	#endregion

	private void OpenItemBookTab()
    {
        // This refreshes the uncollected list used by IsPossibleRegisterItem below.
        UpdateUnregisterHolyItem();

        for (int i = 0; i < m_holyItemBtns.Count; i++) {
            KItemButton itemBtn = m_holyItemBtns[i];
            itemBtn.gameObject.SetActive(true);
            // Every real book entry starts grayed out. The collected-entry loop further down
            // clears the gray for entries the player has collected.
            if (itemBtn.m_itemData != null) {
                itemBtn.IsGrayscale = true;
            }
        }

        GameObject slotRoot = KUtil.FindGameObjectByName(this.gameObject, "pos_tab_bottom_slot", true);

		// 보관 슬롯 개수 버튼.
        for (int i = 0; i < DEFINE.WAREHOUSE_MAX_COUNT; i++) {
			UIButton buyTab = KUtil.FindComponentByName<UIButton>(slotRoot, KString.Format( "btn_buy_{0}", i + 1));
			if ((bool)buyTab) buyTab.gameObject.SetActive(false);
			
			UIButton tab = KUtil.FindComponentByName<UIButton>(slotRoot, KString.Format( "{0}", i + 1));
			if ((bool)tab) tab.gameObject.SetActive(false);
		}

		// One tab is shown for each full page of warehouse capacity, using integer division. For
		// example, a capacity of 75 with 30 slots per page gives 2 tabs.
		for (int i = 0; i < KMonoSingletonGeneratable<KMy>.Instance.User.m_warehouseCount / DEFINE.WAREHOUSE_SLOT_MAX_COUNT; i++) {
			UIButton tab = KUtil.FindComponentByName<UIButton>(slotRoot, KString.Format( "{0}", i + 1));
			if ((bool)tab)
			{
				tab.gameObject.SetActive(true);
				// The page number is written into the name so OnClickSlotTab can parse it back.
				tab.gameObject.name = (i+1).ToString();
				UIEventListener.Get (tab.gameObject).onClick = OnClickSlotTab;
			}
		}

		List<KItem> container = new List<KItem> ();
		
		container.Clear();
		for (int i = 0; i < KMonoSingletonGeneratable<KMy>.Instance.User.m_warehouse.Count; i++) {
			KItem item = KMonoSingletonGeneratable<KMy>.Instance.User.m_warehouse[i];
			if( IsPossibleRegisterItem( item))
				container.Add (item);
		}

		// Sorting by item index keeps the paging order the same across refreshes. Items with equal
		// indexes may still swap, because List.Sort is not stable.
		container.Sort(delegate(KItem a, KItem b) {
			return a.m_index.CompareTo(b.m_index);
		});

        for (int i = 0; i < container.Count; i++) {
            KItem item = container[i];
            for (int j = 0; j < m_holyItemBtns.Count; j++) {
                KItemButton holyItemBtn = m_holyItemBtns[j];
                if (holyItemBtn.m_itemData != null && item.m_index == holyItemBtn.m_itemData.m_index) {
                    // A book entry gets the new mark when a registerable item matches it and the
                    // button has no m_item of its own.
                    if (holyItemBtn.m_item == null)
                        holyItemBtn.SetActiveNewMark( true);
                }
            }
        }

		int atk = 0;
		int def = 0;
		int tenacity = 0;
		int hp = 0;
		
		// 집중 효과.
		for( int i = 0; i < KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_collectedItemBookInfo.Count;i++)
		{
			TypeDefine.W2CollectedItemBookInfo  temp = KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_collectedItemBookInfo[i];
			KHolyItemData holyData = KMonoSingletonGeneratable<KDataManager>.Instance.GetHolyItemData( temp.m_bookIndex);
			if (holyData == null) {
				continue;
			}
            for (int j = 0; j < m_holyItemBtns.Count; j++) {
                KItemButton btn = m_holyItemBtns[j];   
                if (btn.m_itemData == null)
                    continue;

                if (btn.m_itemData.m_index != holyData.m_itemIndex)
                    continue;

                // The bonus is the first m_min value of the entry's option, cast to int. Only the
                // four listed option types add to a total; any other type only updates the button.
                KOptionData od = KMonoSingletonGeneratable<KDataManager>.Instance.GetOptionData(holyData.m_optionIndex);
				switch(od.m_type)
				{
				case eOPTION_TYPE.ATK_PER:
					atk += (int)(float)od.m_min[0];
					break;
				case eOPTION_TYPE.DEF_PER:
					def +=(int)(float)od.m_min[0];
					break;
				case eOPTION_TYPE.RES_ALL:
					tenacity += (int)(float)od.m_min[0];
					break;
				case eOPTION_TYPE.ADD_HP:
					hp+= (int)(float)od.m_min[0];
					break;
				}

				btn.SetActiveNewMark(false);
				btn.IsGrayscale = false;
			}
		}

		m_labATK.text = KString.Format( "{0} : {1} %", KMonoSingletonGeneratable<KLanguageManager>.Instance.GetUiText(1005), atk);
		m_labDEF.text = KString.Format( "{0} : {1} %", KMonoSingletonGeneratable<KLanguageManager>.Instance.GetUiText(1006), def);
		m_labRES.text = KString.Format( "{0} : {1} %", KMonoSingletonGeneratable<KLanguageManager>.Instance.GetUiText(1007), tenacity);
		m_labHP.text = KString.Format( "{0} : {1} %", KMonoSingletonGeneratable<KLanguageManager>.Instance.GetUiText(1008), hp);

		// All storage cells are hidden first, so cells past the last item on the page stay hidden.
		for (int i = 0; i < m_storageHaveItemBtns.Count; i++) {
			m_storageHaveItemBtns[i].gameObject.SetActive(false);
		}
		// Page p starts at (p-1) times the slot count. For example, page 2 with 30 slots starts at
		// item 30. A page past the end leaves every cell hidden.
		int startIndex = (m_page -1) * DEFINE.WAREHOUSE_SLOT_MAX_COUNT;
		int count = DEFINE.WAREHOUSE_SLOT_MAX_COUNT;
		for (int i = startIndex; i < container.Count; i++) {
			KItem item = container[i];
			// The count check below stops the loop after one page. That keeps this index within
			// the storage buttons made in InitItemBookTab.
			KItemButton itemBtn = m_storageHaveItemBtns[i - startIndex];
			itemBtn.SetItem(item);
			itemBtn.gameObject.SetActive(true);
			itemBtn.SetDisable( false);
			
			UIEventListener.Get (itemBtn.gameObject).onClick = OnClickHaveItem;
			--count;
			if (count == 0)
				break;
		}

		// This shows the number of registerable items across all pages, not only the current page.
		m_labIsPossibleRegisterItemCount.text = KString.Format( "{0}", container.Count);
	}

	public override void UpdateWindow()
	{
		SetManu (m_manu);
	}
	/// <summary>
	/// The menu is stored before the switch, so UpdateWindow and OnClickSlotTab redraw the same
	/// tab. HOLY_QUEST changes neither panel.
	/// </summary>
	public void SetManu(eHOLY_MENU manu)
	{
		m_manu = manu;
		switch( manu)
		{
			case eHOLY_MENU.HOLY_ITEM_BOOK:
				m_goItemBook.SetActive( true);
				m_goMileageBuff.SetActive( false);
				OpenItemBookTab();
			break;
			case eHOLY_MENU.HOLY_QUEST:
			break;
			case eHOLY_MENU.HOLY_PACKAGE:
				m_goItemBook.SetActive( false);
				m_goMileageBuff.SetActive( true);
				OpenMileageBuffTab();
				break;
		}
	}

	public void OnClickMenuTab(GameObject go)
	{
		eHOLY_MENU eMenu = (eHOLY_MENU)Enum.Parse(typeof(eHOLY_MENU), go.name);

		// The quest tab only shows a message box and returns, so m_manu and the visible panel stay
		// the same.
		if (eMenu == eHOLY_MENU.HOLY_QUEST) {
			KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox( eMASSEGE_TYPE.OK, KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(200), KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(160), null, null, false);
			return;
		}
		
		SetManu(eMenu);
	}

	public void OnClickSlotTab(GameObject go)
	{
		// Only tabs named by OpenItemBookTab call this, so the name parses as a page number. The
		// current menu is then redrawn.
		m_page = int.Parse(go.name);

		SetManu(m_manu);
	}
	
	/// <summary>
	/// Only real book cells have this listener, and each one is named with its item index. A
	/// missing item entry does nothing.
	/// </summary>
	public void OnClickHolyItem(GameObject go)
	{
        int itemIndex = int.Parse(go.name);
        KItemData itemdata = KMonoSingletonGeneratable<KDataManager>.Instance.GetItemData(itemIndex);
        if (itemdata == null)
            return;

        KMonoSingletonGeneratable<KGUI>.Instance.CreateUIHolyItem();

        KMonoSingletonGeneratable<KGUI>.Instance.HolyItemWindow.VisibleBookItem( itemdata);

        
    }

    /// <summary>
    /// Storage cells get this listener only after SetItem, so the component's m_item holds the
    /// shown warehouse item.
    /// </summary>
    public void OnClickHaveItem(GameObject go)
    {
        KItemButton itembtn = go.GetComponent<KItemButton>();

        KMonoSingletonGeneratable<KGUI>.Instance.CreateUIHolyItem();

        KMonoSingletonGeneratable<KGUI>.Instance.HolyItemWindow.VisibleHaveItem( itembtn.m_item);

    }

    public void OnClickHelp(GameObject go)
    {
        // The help tutorial opens only while the item-book menu is active.
        if (m_manu == eHOLY_MENU.HOLY_ITEM_BOOK)
            KMonoSingletonGeneratable<KGUI>.Instance.CreateTutorialItembook();
    }
}
#endregion
