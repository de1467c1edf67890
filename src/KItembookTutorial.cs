/*
 * Runs the tutorial form of the holy-item book, a grid listing each holy item in the data table
 * beside warehouse slots listing the items that can still be registered. Item tables come from
 * KDataManager, while the warehouse, its count and the collected book entries come from
 * KTutorialManager. Init builds the cells once through InitItemBookTab. UpdateWindow then goes
 * through SetManu to OpenItemBookTab, which rebuilds the unregistered list and greys out every
 * holy cell. It next marks new matches, restores registered cells while summing their option
 * bonuses, and pages the registrable items into the slots. m_page and m_manu persist between
 * clicks so that slot tabs and menu tabs can redraw the same view.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class KItembookTutorial : KWindow
{
	private const int WARE_HOUSE_RUNE_SLOT_COUNT = 30;
	private const int MENU_MAX = 3;
	private const int MAX_HOLY_THINGS_COUNT = 8;
	/// <summary>
	/// Holds one button per menu tab. Index i stands for the menu value (eHOLY_MENU)i.
	/// </summary>
	private UIButton[] m_manuTabs = new UIButton[MENU_MAX];
	private UIGrid m_grid;
	private UIScrollView m_scrollView;
	/// <summary>
	/// Holds one entry per row of m_holyItemDataTable, in table order, including rows with no item.
	/// </summary>
	private List<KItemButton> m_holyItemBtns = new List<KItemButton>();
	/// <summary>
	/// Slot buttons reused for every page of registrable items.
	/// </summary>
	private List<KItemButton> m_storageHaveItemBtns = new List<KItemButton>();
	private UILabel m_labIsPossibleRegisterItemCount;
	private UILabel m_labATK;
	private UILabel m_labDEF;
	private UILabel m_labRES;
	private UILabel m_labHP;
	private GameObject m_goItemBook;
	
	private eHOLY_MENU m_manu;
	/// <summary>
	/// Filled by UpdateUnregisterHolyItem and read by IsPossibleRegisterItem, so the fill has to
	/// happen before any check.
	/// </summary>
	private List<KHolyItemData> m_unregisterHolyItemDatas = new List<KHolyItemData>();
	/// <summary>
	/// Page numbers start at 1, matching the names given to the slot tabs.
	/// </summary>
	int m_page = 1;
	public override bool Init()
	{
		base.Init();
		
		m_goItemBook = KUtil.FindGameObjectByName(gameObject, "pos_itemBook", true);
		m_goItemBook.SetActive(true);
		for(int i = 0; i < MENU_MAX; i++)
		{
			m_manuTabs[i] = KUtil.FindComponentByName<UIButton>(gameObject, KString.Format("manu_tab{0}", i + 1));
			UIEventListener.Get(m_manuTabs[i].gameObject).onClick = OnClickManuTab;
			eHOLY_MENU menu = (eHOLY_MENU)i;
			// Renames each tab after its enum value so that OnClickManuTab can turn go.name back
			// into the menu with Enum.Parse.
			m_manuTabs[i].name = menu.ToString();
		}
		m_labATK = KUtil.FindComponentByName<UILabel>(gameObject, "lab_ATK");
		m_labDEF = KUtil.FindComponentByName<UILabel>(gameObject, "lab_DEF");
		m_labRES = KUtil.FindComponentByName<UILabel>(gameObject, "lab_RES");
		m_labHP = KUtil.FindComponentByName<UILabel>(gameObject, "lab_HP");
		
		InitItemBookTab();
		
		m_manu = eHOLY_MENU.HOLY_ITEM_BOOK;
		
		// Runs after the cells are built. Nothing is drawn until UpdateWindow calls
		// OpenItemBookTab.
		KMonoSingletonGeneratable<KTutorialManager>.Instance.InitItemBookData();
		
		return true;
	}
	
	public override void Complete()
	{
		// Passes 4u to the tutorial manager's Load when this step completes.
		KMonoSingletonGeneratable<KTutorialManager>.Instance.Load(4u);
	}
	#region 아이템 도감 관련
	public void InitItemBookTab()
	{
		m_grid = KUtil.FindComponentByName<UIGrid>(m_goItemBook, "grid");
		m_scrollView = KUtil.FindComponentByName<UIScrollView>(m_goItemBook, "scroll view");
		
		// Clears old grid children and buttons first, so a rebuild does not stack a second set of
		// cells.
		NGUITools.DestroyChildren(m_grid.transform);
		m_holyItemBtns.Clear();
		
		for(int i = 0; i < KMonoSingletonGeneratable<KDataManager>.Instance.m_holyItemDataTable.Count; i++)
		{
			KHolyItemData holyItemData = KMonoSingletonGeneratable<KDataManager>.Instance.m_holyItemDataTable[i];
			// A row with item index 0 gets an empty cell instead.
			if(holyItemData.m_itemIndex != 0)
			{
				GameObject go = KMonoSingletonGeneratable<KResourceManager>.Instance.GetClone("gui/cell_item_small");
				KUtil.AttachNodeIdentity(m_grid.gameObject, go);
				KItemButton itemButton = go.AddComponent<KItemButton>();
				itemButton.Init();			
				KItemData itemData = KMonoSingletonGeneratable<KDataManager>.Instance.GetItemData(holyItemData.m_itemIndex);
				
				itemButton.SetItem(itemData);
				// Names the cell by item index so that OnClickHolyItem can read the index back
				// with int.Parse.
				itemButton.name = holyItemData.m_itemIndex.ToString();
				UIEventListener.Get(itemButton.gameObject).onClick = OnClickHolyItem;
				m_holyItemBtns.Add(itemButton);
				
				UIDragScrollView drag = KUtil.AddComponet<UIDragScrollView>(go);
				drag.scrollView = m_scrollView;
			}
			else
			{
				// Empty cells get no Init, no SetItem and no click handler. They are still added
				// to m_holyItemBtns, which keeps the list one entry per table row.
				GameObject go = KMonoSingletonGeneratable<KResourceManager>.Instance.GetClone("gui/cell_emptyitem");
				KUtil.AttachNodeIdentity(m_grid.gameObject, go);
				KItemButton btn = go.AddComponent<KItemButton>();
				m_holyItemBtns.Add(btn);
				
				UIDragScrollView drag = KUtil.AddComponet<UIDragScrollView>(go);
				drag.scrollView = m_scrollView;
			}
		}
		m_grid.Reposition();
		
		GameObject goSlot = KUtil.FindGameObjectByName(gameObject, "Item_storage_slots", true);
		// Places one slot button under each child named "0", "1" and so on inside
		// Item_storage_slots. These buttons are filled again for each page.
		for(int i = 0; i < DEFINE.WAREHOUSE_SLOT_MAX_COUNT ; i++)
		{
			GameObject pos = KUtil.FindGameObjectByName(goSlot, i.ToString(), true);
			GameObject go = KMonoSingletonGeneratable<KResourceManager>.Instance.GetClone("gui/cell_item");
			KItemButton btn = go.AddComponent<KItemButton>();
			btn.Init();
			
			m_storageHaveItemBtns.Add(btn);
			KUtil.AttachNodeIdentity(pos, go);
			go.SetActive(true);
		}
		m_labIsPossibleRegisterItemCount = KUtil.FindComponentByName<UILabel>(gameObject, "slot_count");
	}
	
	
	//아직 등록되지않은 성물 목록
	private void UpdateUnregisterHolyItem()
	{
		// Cleared first because every opening of the tab rebuilds the list from the current
		// collected entries.
		m_unregisterHolyItemDatas.Clear();
		
		for(int i = 0; i < KMonoSingletonGeneratable<KDataManager>.Instance.m_holyItemDataTable.Count; i++)
		{
			KHolyItemData holyData = KMonoSingletonGeneratable<KDataManager>.Instance.m_holyItemDataTable[i];
			
			// Compares the table row's m_idx against each collected entry's m_bookIndex, one
			// linear scan per row.
			if(!IsRegisterBookIdx(holyData.m_idx))
				m_unregisterHolyItemDatas.Add(holyData);
		}
		
		//현재 보유중인 아이템
		List<KItem> haveItems = new List<KItem>();
		for(int i = 0; i < KMonoSingletonGeneratable<KTutorialManager>.Instance.m_warehouse.Count; i++)
		{
			KItem item = KMonoSingletonGeneratable<KTutorialManager>.Instance.m_warehouse[i];
			
			if(item.GetCategory() == eITEM_CATEGORY.CONSUMABLE)
				continue;
			
			haveItems.Add(item);
		}
	}	
	///지금 등록이 가능한 것인지 검산하는것
	private bool IsPossibleRegisterItem(KItem item)
	{
		// Consumables and unidentified items never qualify. Otherwise an item qualifies when any
		// unregistered row has the same item index.
		if(item.GetCategory() == eITEM_CATEGORY.CONSUMABLE)
			return false;
		
		if(!item.m_identify)
			return false;
		
		for(int j =0 ; j < m_unregisterHolyItemDatas.Count; j++)
		{
			KHolyItemData holyData = m_unregisterHolyItemDatas[j];
			
			if(holyData.m_itemIndex == item.m_index)
				return true;
		}
		
		return false;
	}
	
	private bool IsRegisterBookIdx(int bookIdx)
	{
		for(int i = 0; i < KMonoSingletonGeneratable<KTutorialManager>.Instance.m_collectedItemBookInfo.Count; i++)
		{
			TypeDefine.W2CollectedItemBookInfo bookInfo = KMonoSingletonGeneratable<KTutorialManager>.Instance.m_collectedItemBookInfo[i];
			if(bookInfo.m_bookIndex == bookIdx)
				return true;
		}
		return false;
	}
	
	void OpenItemBookTab()
	{
		// Must come first, because IsPossibleRegisterItem below reads the list this call builds.
		UpdateUnregisterHolyItem();
		
		for(int i = 0; i < m_holyItemBtns.Count; i++)
		{
			KItemButton btn = m_holyItemBtns[i];
			btn.gameObject.SetActive(true);
			// Every cell with item data starts greyed out. The bonus loop further down turns
			// registered cells back to color.
			if(btn.m_itemData != null)
				btn.IsGrayscale = true;
		}
		
		GameObject pos = KUtil.FindGameObjectByName(gameObject, "pos_tab_bottom_slot", true);
		// Hides every buy button and page tab first, so only the tabs enabled below are left
		// showing.
		for(int i = 0; i < DEFINE.WAREHOUSE_MAX_COUNT; i++)
		{
			UIButton slot_btn_buy = KUtil.FindComponentByName<UIButton>(pos, KString.Format("btn_buy_{0}", i+1));
			if(slot_btn_buy)
				slot_btn_buy.gameObject.SetActive(false);
			
			UIButton slot_tab = KUtil.FindComponentByName<UIButton>(pos, KString.Format("{0}", i+1));
			if(slot_tab)
				slot_tab.gameObject.SetActive(false);
		}
		// Uses integer division, so a partial page gets no tab. For example, 75 items with 30
		// slots per page gives 2 tabs, and the last 15 items have no tab of their own.
		for(int i = 0; i < KMonoSingletonGeneratable<KTutorialManager>.Instance.m_warehouseCount/DEFINE.WAREHOUSE_SLOT_MAX_COUNT; i++)
		{
			UIButton slot_tab = KUtil.FindComponentByName<UIButton>(pos, KString.Format("{0}", i+1));
			if(slot_tab)
			{
				slot_tab.gameObject.SetActive(true);
				// Names the tab with its 1-based page number, which OnClickSlotTab parses into
				// m_page.
				slot_tab.gameObject.name = (i + 1).ToString();
				UIEventListener.Get(slot_tab.gameObject).onClick = OnClickSlotTab;
			}
		}
		
		List<KItem> posibleRegisterItems = new List<KItem> ();
		posibleRegisterItems.Clear ();
		
		for(int i = 0; i < KMonoSingletonGeneratable<KTutorialManager>.Instance.m_warehouse.Count; i++)
		{
			KItem item = KMonoSingletonGeneratable<KTutorialManager>.Instance.m_warehouse[i];
			if(IsPossibleRegisterItem(item))
				posibleRegisterItems.Add (item);
		}
		
		// Sorts by item index so that each page shows the same items in the same order on every
		// redraw.
		posibleRegisterItems.Sort (delegate(KItem a, KItem b) {
			return a.m_index.CompareTo(b.m_index);
		});

		for(int i = 0; i < posibleRegisterItems.Count; i++) {
			KItem item = posibleRegisterItems[i];
			for(int j = 0; j < m_holyItemBtns.Count; j++)
			{
				KItemButton holyItemBtn = m_holyItemBtns[j];
				if(holyItemBtn.m_itemData != null &&
				   item.m_index == holyItemBtn.m_itemData.m_index &&
				   holyItemBtn.m_item == null	// 이미 꺼내져 있는 상태가 아닌것
				   )
				{
					holyItemBtn.SetActiveNewMark(true);
				}
			}
		}
		
		int atkBonus = 0;
		int defBonus = 0;
		int resBonus = 0;
		int hpBonus = 0;
		// Each collected entry brings its holy row's option value into the matching total. Every
		// cell showing that item also loses its new mark and its grey, which overrides the marks
		// set just above.
		for(int i = 0; i < KMonoSingletonGeneratable<KTutorialManager>.Instance.m_collectedItemBookInfo.Count; i++)
		{
			TypeDefine.W2CollectedItemBookInfo bookInfo = KMonoSingletonGeneratable<KTutorialManager>.Instance.m_collectedItemBookInfo[i];
			KHolyItemData holyItemData = KMonoSingletonGeneratable<KDataManager>.Instance.GetHolyItemData(bookInfo.m_bookIndex);
			// Skips a collected entry whose book index has no holy row.
			if(holyItemData == null)
				continue;

			for(int j = 0; j < m_holyItemBtns.Count; j++)
			{
				KItemButton holyItemBtn = m_holyItemBtns[j];
				if(holyItemBtn.m_itemData == null)
					continue;
				
				if(holyItemBtn.m_itemData.m_index != holyItemData.m_itemIndex)
					continue;
				
				KOptionData optionData = KMonoSingletonGeneratable<KDataManager>.Instance.GetOptionData(holyItemData.m_optionIndex);
				eOPTION_TYPE optionType = optionData.m_type;
				// Only the first m_min value counts. TENACITY and any unlisted option types add to
				// no label.
				switch(optionType)
				{
				case eOPTION_TYPE.ATK_PER:
					// The (int) cast drops any fraction, so a value of 2.7 adds 2.
					atkBonus+=(int)(float)optionData.m_min[0];		
					break;
				case eOPTION_TYPE.DEF_PER:
					defBonus+=(int)(float)optionData.m_min[0];	
					break;
				case eOPTION_TYPE.TENACITY:
					break;
				case eOPTION_TYPE.RES_ALL:
					resBonus+=(int)(float)optionData.m_min[0];	
					break;
				case eOPTION_TYPE.ADD_HP:
					hpBonus+=(int)(float)optionData.m_min[0];	
					break;
				}
				
				holyItemBtn.SetActiveNewMark(false);
				holyItemBtn.IsGrayscale = false;
			}
		}

		m_labATK.text = KString.Format("{0} : {1} %", 
		                               KMonoSingletonGeneratable<KLanguageManager>.Instance.GetUiText(1005),// 공격력
		                               atkBonus);
		m_labDEF.text = KString.Format("{0} : {1} %", 
		                               KMonoSingletonGeneratable<KLanguageManager>.Instance.GetUiText(1006),// 방어력
		                               defBonus);
		m_labRES.text = KString.Format("{0} : {1} %", 
		                               KMonoSingletonGeneratable<KLanguageManager>.Instance.GetUiText(1007),// 저항력
		                               resBonus);
		m_labHP.text = KString.Format("{0} : {1} %", 
		                              KMonoSingletonGeneratable<KLanguageManager>.Instance.GetUiText(1008), // 체력
		                              hpBonus);
		
		///소유하고 있는 아이템 보여주기
		for(int i = 0; i < m_storageHaveItemBtns.Count; i++)
		{
			m_storageHaveItemBtns[i].gameObject.SetActive(false);
		}
		// Converts the 1-based page into the first list position. For example, page 2 with 30
		// slots starts at item 30 and fills buttons 0 to 29.
		int pivot = (m_page-1) * DEFINE.WAREHOUSE_SLOT_MAX_COUNT;
		int count = DEFINE.WAREHOUSE_SLOT_MAX_COUNT;
		for(int i = pivot; i < posibleRegisterItems.Count; i++)
		{
			KItem item = posibleRegisterItems[i];
			KItemButton btn = m_storageHaveItemBtns[i - pivot];
			btn.SetItem(item);
			btn.gameObject.SetActive(true);
			// Names the button with its position in the whole sorted list, not its position on the
			// page.
			btn.name = KString.Format("inven_{0}", i);
			btn.SetDisable (false);
			UIEventListener.Get(btn.gameObject).onClick = OnClickHaveItem;
			
			--count;
			// Stops after one page of buttons, so a page never writes past the slot count.
			if(count == 0)
				break;
		}
		
		// Shows the total number of registrable items across all pages, not just the current page.
		m_labIsPossibleRegisterItemCount.text = KString.Format("{0}", posibleRegisterItems.Count);
	}
	
	public override void UpdateWindow ()
	{
		SetManu(m_manu);
	}
	#endregion
	
	
	public void SetManu(eHOLY_MENU manu)
	{
		this.m_manu = manu;
		switch(manu)
		{
		// Only the item book menu does any work. The other two menus change m_manu and draw
		// nothing.
		case eHOLY_MENU.HOLY_ITEM_BOOK			:	m_goItemBook.SetActive(true); OpenItemBookTab();	break;
		case eHOLY_MENU.HOLY_QUEST				:		break;
		case eHOLY_MENU.HOLY_PACKAGE			:		break;
		}
	}
	
	public void OnClickManuTab(GameObject go)
	{
		// Works because Init named each tab after its enum value.
		eHOLY_MENU selectTab = (eHOLY_MENU)Enum.Parse(typeof(eHOLY_MENU), go.name);
		// These two menus show a message box and leave the current view unchanged.
		if(selectTab == eHOLY_MENU.HOLY_QUEST || selectTab == eHOLY_MENU.HOLY_PACKAGE)
		{
			KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(eMASSEGE_TYPE.OK, KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(200), KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(160), null);
			return;
		}
		
		SetManu(selectTab);
	}
	
	
	public void OnClickSlotTab(GameObject go)
	{
		// The tab name is the page number that OpenItemBookTab gave it. Redrawing applies the new
		// page.
		m_page = int.Parse(go.name);
		SetManu(m_manu);
	}
	
	
	public void OnClickHolyItem(GameObject go)
	{
		// The name is the item index set in InitItemBookTab.
		int itemIndex = int.Parse(go.name);
		KItemData itemData = KMonoSingletonGeneratable<KDataManager>.Instance.GetItemData(itemIndex);
		if(itemData == null)
			return;
		
		// Creates the holy-item UI before HolyItemWindow is used on the next line.
		KMonoSingletonGeneratable<KGUI>.Instance.CreateUIHolyItem();
		
		KMonoSingletonGeneratable<KGUI>.Instance.HolyItemWindow.VisibleBookItem(itemData);
	}
	
	public void OnClickHaveItem(GameObject go)
	{
		KItemButton holyItemBtn = go.GetComponent<KItemButton>();
		
		KMonoSingletonGeneratable<KGUI>.Instance.CreateUIHolyItem();
		
		// Passes the button's m_item to VisibleHaveItem.
		KMonoSingletonGeneratable<KGUI>.Instance.HolyItemWindow.VisibleHaveItem(holyItemBtn.m_item);
	}
}
