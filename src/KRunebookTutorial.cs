/*
 * Runebook tutorial window with three tabs: mixing runes, equipping runes into typed slots, and
 * browsing runewords. Init builds every cell button once and wires the click handlers.
 * UpdateWindow then calls SetMenu, which toggles the panels and refills the chosen tab from the
 * KTutorialManager singleton's runes, warehouse and equipped items. Mixing shares two pieces of
 * state: m_mixRunes, the runes placed in the mix slots, and m_haveRuneInfos, a snapshot of owned
 * rune counts that each placement decrements. Tab buttons, page tabs and buy buttons carry their
 * data in their GameObject names, which the click handlers parse back.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class KRunebookTutorial : KWindow
{
	private const int RUNE_STORAGE_SLOT_MAX_COUNT = 30;
	private const int MENU_MAX = 3;

	/// <summary>
	/// One tab button per eRUNE_MENU value; Init renames each one to its enum name so
	/// OnClickMenuTab can parse it back.
	/// </summary>
	private UIButton[] m_manuTabs = new UIButton[MENU_MAX];
	
	private GameObject m_goRuneStorage;
	private GameObject m_goItemStorage;
	
	private GameObject m_goRuneMix;
	private KButton m_btnRuneMix;
	
	private GameObject m_goRuneEquip;
	private GameObject m_goRuneBook;
	private UIGrid m_gridRuneBook;

	private List<KItemButton> m_runeStorageBtns = new List<KItemButton>();
	private List<KItemButton> m_itemStorageBtns = new List<KItemButton>();

	private List<KItemButton> m_mixSlotBtns = new List<KItemButton>();
	private List<GameObject> m_goRuneSlotBuys = new List<GameObject>();
	private List<GameObject> m_goRuneSlotLocks = new List<GameObject>();
	private Dictionary<int, List<KItemButton>> m_equipRuneSlotBtns = new Dictionary<int, List<KItemButton>>();

	/// <summary>
	/// Runes placed in the mix slots, in click order. AddMixRune keeps it at no more than 8
	/// entries, matching the 8 mix slot buttons it is drawn into.
	/// </summary>
	private List<KItem> m_mixRunes = new List<KItem>();
	private List<KItem> m_selectedItems = new List<KItem>();

	private List<KItemButton> m_mixItemBtns = new List<KItemButton>();

	private eRUNE_MENU m_menu;

	/// <summary>
	/// Per-rune remaining counts copied from the manager's rune list. IsHaveItem spends them, so
	/// the snapshot must be regenerated whenever m_mixRunes is cleared.
	/// </summary>
	private List<KRuneInfo> m_haveRuneInfos = new List<KRuneInfo>();

	/// <summary>
	/// One-based warehouse page shown by UpdateItemStorage, set from the page tab's name.
	/// </summary>
	int m_page = 1;

	public KRunebookTutorial()
	{
	}

	public override bool Init()
	{
		base.Init();

		m_goRuneStorage = KUtil.FindGameObjectByName(gameObject, "pos_rune_storage");
		m_goItemStorage = KUtil.FindGameObjectByName(gameObject, "pos_warehouse");

		m_goRuneMix = KUtil.FindGameObjectByName(gameObject, "pos_runeitemmix");
		m_goRuneEquip = KUtil.FindGameObjectByName(gameObject, "pos_runeitemEquip");
		m_goRuneBook = KUtil.FindGameObjectByName(gameObject, "pos_runebook");

		m_goRuneMix.SetActive(true);
		m_goRuneEquip.SetActive(false);
		m_goRuneBook.SetActive(false);

		// Tab i is bound to the enum value with ordinal i, so the order of the manu_tab1..3
		// objects must match the enum order.
		for (int i = 0; i < MENU_MAX; ++i){
			m_manuTabs[i] = KUtil.FindComponentByName<UIButton>(gameObject, KString.Format("manu_tab{0}", (i+1)));
			UIEventListener.Get(m_manuTabs[i].gameObject).onClick = OnClickMenuTab;
			eRUNE_MENU menu = (eRUNE_MENU)i;
			m_manuTabs[i].name = menu.ToString();
		}

		InitRuneMixTab();
		InitRuneEquipTab();
		InitRuneBookTab();

		// Only records the starting tab; the panels are filled when UpdateWindow calls SetMenu.
		m_menu = eRUNE_MENU.RUNE_MIX;

		KMonoSingletonGeneratable<KTutorialManager>.Instance.InitRunebookData();
		return true;
	}

	public override void Complete(){
		KMonoSingletonGeneratable<KTutorialManager>.Instance.Load(7);
	}

	public void InitRuneMixTab()
	{
		GameObject goMixSlot = KUtil.FindGameObjectByName(m_goRuneMix, "rune_slot");

		// Creates the 8 mix slot cells under children named "1" to "8"; list order matches slot
		// order.
		for (int slot = 0; slot < 8; ++slot)
		{
			int slotIndex = slot+1;

			GameObject goSlot = KUtil.FindGameObjectByName(goMixSlot, slotIndex.ToString());
			GameObject goCell = KMonoSingletonGeneratable<KResourceManager>.Instance.GetClone("gui/cell_item");
			KItemButton btnItem = goCell.AddComponent<KItemButton>();
			btnItem.Init();
			m_mixSlotBtns.Add(btnItem);
			
			KUtil.AttachNodeIdentity(goSlot, goCell);
			goCell.SetActive(true);
		}
		m_btnRuneMix = KUtil.FindComponentByName<KButton>(m_goRuneMix, "btn_runemix");

		UIEventListener.Get(m_btnRuneMix.gameObject).onClick = OnClickRuneMix;

		GameObject goBtn = null;
		goBtn = KUtil.FindGameObjectByName(m_goRuneMix, "btn_reset");
		UIEventListener.Get(goBtn).onClick = OnClickResetRuneMix;
		goBtn = KUtil.FindGameObjectByName(m_goRuneMix, "btn_hint");
		UIEventListener.Get(goBtn).onClick = OnClickHint;


		GameObject goRuneStorage = KUtil.FindGameObjectByName(gameObject, "pos_rune_storage");
		// Storage cells go under children named "0" to "29", and their list index equals the
		// position of the rune they show.
		for (int index = 0; index < RUNE_STORAGE_SLOT_MAX_COUNT; ++index)
		{
			GameObject goSlot = KUtil.FindGameObjectByName(goRuneStorage, index.ToString());
			GameObject goItem = KMonoSingletonGeneratable<KResourceManager>.Instance.GetClone("gui/cell_item");

			KItemButton btnItem = goItem.AddComponent<KItemButton>();
			btnItem.Init();
			m_runeStorageBtns.Add(btnItem);

			KUtil.AttachNodeIdentity(goSlot, goItem);

			UIEventListener.Get(goItem).onClick = OnClickWarehouseRuneItem;
			goItem.SetActive(true);
		}
	}
	/// <summary>
	/// Returns the button list for a slot type, creating and registering an empty list the first
	/// time that type is asked for, so callers never get null.
	/// </summary>
	private List<KItemButton> GetEquipSlotButtonBySlotTypeIdx(int typeIdx, int slotIdx)
	{
		List<KItemButton> list = null;

		m_equipRuneSlotBtns.TryGetValue(typeIdx, out list);
		if (list == null)
		{
			list = new List<KItemButton>();
			m_equipRuneSlotBtns.Add(typeIdx, list);
		}
		return list;
	}

	private void AddEquipSlotButton(KItemButton btn, int typeIdx, int slotIdx)
	{
		List<KItemButton> list = GetEquipSlotButtonBySlotTypeIdx(typeIdx, slotIdx);
		btn.m_slotIndex = slotIdx;
		list.Add(btn);
	}

	/// <summary>
	/// Finds the slot type through the item's data, then shows the item on the first button in that
	/// type's list whose m_slotIndex equals the item's slot index; if none matches, nothing is
	/// shown.
	/// </summary>
	private void SetEquipRuneSlotItem(KRuneItem item)
	{
		KRuneItemData data = (KRuneItemData)KMonoSingletonGeneratable<KDataManager>.Instance.GetItemData(item.m_index);
		
		List<KItemButton> list = GetEquipSlotButtonBySlotTypeIdx(data.m_slotTypeIdx, item.m_slotIndex);
		for (int i = 0; i < list.Count; ++i)
		{
			KItemButton btn = list[i];
			if (btn.m_slotIndex == item.m_slotIndex)
			{
				btn.SetItem(item);
				btn.SetVisibleItemCount(false);
				btn.gameObject.SetActive(true);
				btn.name = KString.Format("equip_{0}", item.m_slotIndex);

				break;
			}
		}
	}

	public void InitRuneEquipTab()
	{
		Dictionary<int, UIGrid> gridList = new Dictionary<int, UIGrid>();
		// Grids are keyed 1 to 5, so every m_typeIdx in the rune slot table must be in that range
		// or the lookup below throws KeyNotFoundException.
		for (int typeIdx = 0; typeIdx < 5; ++typeIdx)
		{
			int idx = typeIdx + 1;
			UIGrid grid = KUtil.FindComponentByName<UIGrid>(m_goRuneEquip, KString.Format("grid_{0}", idx));
			NGUITools.DestroyChildren(grid.transform);

			gridList.Add(idx, grid);
		}

		int runeSlotCount = KMonoSingletonGeneratable<KDataManager>.Instance.m_runeSlotTable.Count;
		// Slot table row i becomes slot number i+1, and its buy and lock objects land at index i
		// of their lists; OpenRuneEquipTab relies on that index match.
		for (int i = 0; i < runeSlotCount; ++i)
		{
			int slotIndex = i+1;
			KRuneSlotData data = KMonoSingletonGeneratable<KDataManager>.Instance.m_runeSlotTable[i];
			
			UIGrid grid = gridList[data.m_typeIdx];
			
			GameObject slot = KMonoSingletonGeneratable<KResourceManager>.Instance.GetClone("gui/cell_rune_slot");
			KUtil.AttachNodeIdentity(grid.gameObject, slot);
			slot.name = slotIndex.ToString();

			UISprite image = slot.GetComponent<UISprite>();
			image.spriteName = data.m_slotImageName;

			GameObject goItem = KMonoSingletonGeneratable<KResourceManager>.Instance.GetClone("gui/cell_item");
			KUtil.AttachNodeIdentity(slot, goItem);

			KItemButton btnItem = goItem.AddComponent<KItemButton>();
			btnItem.Init();
			btnItem.SetVisibleGrade(false);
			AddEquipSlotButton(btnItem, data.m_typeIdx, slotIndex);

			UIEventListener.Get(goItem).onClick = OnClickEquipRuneItem;

			GameObject buy = KUtil.FindGameObjectByName(slot, "btn_buy");
			KUtil.AttachNodeIdentity(slot, buy);

			// The buy button's name is later parsed by OnClickBuyRuneSlot as the slot index for
			// the purchase window.
			buy.name = KString.Format("{0}", 2100 + i);

			UIEventListener.Get(buy).onClick = OnClickBuyRuneSlot;
			m_goRuneSlotBuys.Add(buy);

			GameObject goLock = KUtil.FindGameObjectByName(slot, "lock");
			m_goRuneSlotLocks.Add(goLock);
		}

		// Grids are repositioned once, after all slots are added, so each layout is computed only
		// once.
		foreach (var item in gridList)
		{
			item.Value.Reposition();
		}

		GameObject goItemStorage = KUtil.FindGameObjectByName(gameObject, "pos_warehouse");
		for (int index = 0; index < DEFINE.WAREHOUSE_SLOT_MAX_COUNT; ++index)
		{
			GameObject goSlot = KUtil.FindGameObjectByName(goItemStorage, index.ToString());
			GameObject goItem = KMonoSingletonGeneratable<KResourceManager>.Instance.GetClone("gui/cell_item");
			KItemButton btnItem = goItem.AddComponent<KItemButton>();
			btnItem.Init();
			m_itemStorageBtns.Add(btnItem);
			KUtil.AttachNodeIdentity(goSlot, goItem);
			UIEventListener.Get(goItem).onClick = OnClickRuneItem;
			goItem.SetActive(true);
		}
	}
	public void InitRuneBookTab()
	{
		m_gridRuneBook = KUtil.FindComponentByName<UIGrid>(m_goRuneBook, "grid_rune");
	}

	private void OpenRuneMixTab()
	{
		GeneratorHaveRuneInfos();

		UpdateMixSlot();
	}

	private void OpenRuneEquipTab()
	{
		// Leaving the mix tab discards any runes placed there.
		m_mixRunes.Clear();
		GeneratorHaveRuneInfos();

		GameObject pos_Slot = KUtil.FindGameObjectByName(gameObject, "pos_tab_slot");

		for(int i = 0; i < DEFINE.WAREHOUSE_MAX_COUNT; ++i)
		{
			UIButton btnSlot = KUtil.FindComponentByName<UIButton>(pos_Slot, KString.Format("{0}", i + 1));

			if(btnSlot)
				btnSlot.gameObject.SetActive(false);
		}


		// Integer division gives one page tab per full page of warehouse capacity; the earlier
		// loop hides all tabs first, so unused ones stay hidden.
		for(int row = 0; row < KMonoSingletonGeneratable<KTutorialManager>.Instance.m_warehouseCount / DEFINE.WAREHOUSE_SLOT_MAX_COUNT; ++row)
		{
			UIButton btnSlot = KUtil.FindComponentByName<UIButton>(pos_Slot, KString.Format("{0}", row + 1));

			if(btnSlot)
			{
				btnSlot.gameObject.SetActive(true);
				btnSlot.gameObject.name = (row + 1).ToString();
				UIEventListener.Get(btnSlot.gameObject).onClick = OnClickSlotTab;
			}
		}

		UpdateItemStorage();

		//Slot info
		{
			// Stays true until the first slot beyond m_runePageCount. For example, with a count of
			// 2 and five slots, slots 0 and 1 show neither overlay, slot 2 shows its buy button,
			// and slots 3 and 4 show the lock.
			bool isLock = true;
			int runeSlotCount = KMonoSingletonGeneratable<KDataManager>.Instance.m_runeSlotTable.Count;

			for (int i = 0; i < runeSlotCount; ++i)
			{
				if (KMonoSingletonGeneratable<KTutorialManager>.Instance.m_runePageCount > i)
				{
					m_goRuneSlotBuys[i].SetActive(false);
					m_goRuneSlotLocks[i].SetActive(false);
				}
				else
				{
					if (isLock)
					{
						m_goRuneSlotBuys[i].SetActive(true);
						m_goRuneSlotLocks[i].SetActive(false);
						
						isLock = false;
					}
					else
					{
						m_goRuneSlotBuys[i].SetActive(false);
						m_goRuneSlotLocks[i].SetActive(true);
					}
				}
			}
			
			//Set slot
			{
				// All equip buttons are hidden first, so only slots holding an equipped item
				// reappear.
				foreach (var item in m_equipRuneSlotBtns)
				{
					for (int i = 0; i < item.Value.Count; ++i)
					{
						KItemButton btn = item.Value[i];
						btn.gameObject.SetActive(false);
					}
				}

				for (int i = 0; i < KMonoSingletonGeneratable<KTutorialManager>.Instance.m_equipRuneItems.Count; ++i)
				{
					KRuneItem item = (KRuneItem)KMonoSingletonGeneratable<KTutorialManager>.Instance.m_equipRuneItems[i];
					SetEquipRuneSlotItem(item);
				}
			}
		}
	}

	/// <summary>
	/// Shows the rune-category warehouse items, sorted by ascending m_index, one page at a time.
	/// </summary>
	private void UpdateItemStorage()
	{
		List<KItem> items = new List<KItem>();
		items.Clear();
		
		for (int i = 0; i < KMonoSingletonGeneratable<KTutorialManager>.Instance.m_warehouse.Count; ++i)
		{
			KItem item = KMonoSingletonGeneratable<KTutorialManager>.Instance.m_warehouse[i];

			if (item.GetCategory() == eITEM_CATEGORY.RUNE_ITEM)
			{
				items.Add(item);
			}
		}

		items.Sort(delegate(KItem a, KItem b)
		{
			return a.m_index.CompareTo(b.m_index);
		});

		for (int i = 0; i < m_itemStorageBtns.Count; ++i)
		{
			m_itemStorageBtns[i].gameObject.SetActive(false);
		}

		// Page p starts at sorted item (p-1) times the page size. If the page size were 20, page 2
		// would show items 20 to 39, on buttons 0 to 19.
		int start_number = (m_page - 1) * DEFINE.WAREHOUSE_SLOT_MAX_COUNT;
		int max_number = DEFINE.WAREHOUSE_SLOT_MAX_COUNT;

		for (int i = start_number; i < items.Count; ++i)
		{
			KItem item = items[i];

			KItemButton btn = m_itemStorageBtns[i - start_number];
			btn.SetItem(item);
			btn.gameObject.SetActive(true);
			// The name uses the item's absolute sorted index, not its button index.
			btn.name = KString.Format("inven_{0}", i);
			btn.SetDisable(false);

			max_number--;

			if (max_number == 0)
				break;
		}
	}

	private void OpenRuneBook()
	{
		m_mixRunes.Clear();

		GeneratorHaveRuneInfos();
		// Old runeword cells are destroyed first, so reopening the tab does not duplicate them.
		NGUITools.DestroyChildren(m_gridRuneBook.transform);

		foreach (var item in KMonoSingletonGeneratable<KDataManager>.Instance.m_runewordTable)
		{
			KRunewordData data = item.Value;
			GameObject goCell = KMonoSingletonGeneratable<KResourceManager>.Instance.GetClone("gui/cell_rune_book");
			KUtil.AttachNodeIdentity(m_gridRuneBook.gameObject, goCell);

			KCellRuneBook cell = goCell.AddComponent<KCellRuneBook>();
			cell.SetRunewordData(data);
		}
		m_gridRuneBook.Reposition();

		UpdateMixSlot();
	}
	
	public override void UpdateWindow()
	{
		// Reapplies the current tab, so refreshing the window rebuilds that tab's contents.
		SetMenu(m_menu);
	}
	
	public void SetMenu(eRUNE_MENU menu)
	{
		m_menu = menu;

		switch (m_menu)
		{
			// Mix and book both show the rune storage panel; only the equip tab shows the
			// warehouse panel.
			case eRUNE_MENU.RUNE_MIX:
				m_goRuneStorage.SetActive(true);
				m_goItemStorage.SetActive(false);
				m_goRuneMix.SetActive(true);
				m_goRuneEquip.SetActive(false);
				m_goRuneBook.SetActive(false);
				OpenRuneMixTab();
				break;
			case eRUNE_MENU.RUNE_EQUIP:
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

	/// <summary>
	/// Redraws mix slot i from m_mixRunes[i], fills storage button i from the manager's rune i,
	/// then enables the mix button.
	/// </summary>
	private void UpdateMixSlot()
	{
		for (int i = 0; i < m_mixSlotBtns.Count; ++i)
		{
			m_mixSlotBtns[i].gameObject.SetActive(false);
		}
		
		for (int i = 0; i < m_mixRunes.Count; ++i)
		{
			KItem item = m_mixRunes[i];
			KItemButton btn = m_mixSlotBtns[i];

			btn.SetItem(item);
			btn.SetVisibleItemCount(false);
			btn.gameObject.SetActive(true);
		}

		List<KItem> items = new List<KItem>();
		items.Clear();

		for (int i = 0; i < KMonoSingletonGeneratable<KTutorialManager>.Instance.m_runes.Count; ++i)
		{
			KItem item = KMonoSingletonGeneratable<KTutorialManager>.Instance.m_runes[i];
			items.Add(item);
		}

		for (int i = 0; i < m_runeStorageBtns.Count; ++i)
		{
			m_runeStorageBtns[i].gameObject.SetActive(false);
		}

		for (int i = 0; i < items.Count; ++i)
		{
			KItem item = items[i];

			KItemButton btn = m_runeStorageBtns[i];

			btn.SetVisibleGrade(false);
			btn.SetItem(item);
			btn.gameObject.SetActive(true);
			btn.name = KString.Format("inven_{0}", i);
			btn.SetDisable(false);
		}

		// Mixing needs at least 4 placed runes. For example, 3 runes leave the button disabled and
		// a fourth enables it.
		if(m_mixRunes.Count >= 4)
		{
			m_btnRuneMix.SetEnableButton(true);
		}
		else
		{
			m_btnRuneMix.SetEnableButton(false);
		}	
	}

	public void OnClickMenuTab(GameObject go)
	{
		
		// Enum.Parse throws if the name is not an eRUNE_MENU member, so this relies on the
		// renaming done in Init.
		eRUNE_MENU menu = (eRUNE_MENU)Enum.Parse(typeof(eRUNE_MENU), go.name);
		SetMenu(menu);
	}

	public void OnClickWarehouseRuneItem(GameObject go)
	{
		KItemButton btn = go.GetComponent<KItemButton>();
		if (true == btn.GetDisiableButton())
			return;

		KItem item = btn.m_item;

		KMonoSingletonGeneratable<KSoundManager>.Instance.PlaySoundFx("kfx_menu_click_0001");
		// The same storage click adds the rune to the mix on the mix tab, opens the rune item
		// window on the equip tab, and does nothing on the book tab.
		switch (m_menu)
		{
			case eRUNE_MENU.RUNE_MIX:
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

	private void GeneratorHaveRuneInfos()
	{
		m_haveRuneInfos.Clear();

		// Copies index and count for each owned rune; the count is cast to int.
		for (int i = 0; i < KMonoSingletonGeneratable<KTutorialManager>.Instance.m_runes.Count; ++i)
		{
			KItem item = KMonoSingletonGeneratable<KTutorialManager>.Instance.m_runes[i];
			KRuneInfo info = new KRuneInfo();
			info.m_index = item.m_index;
			info.m_count = (int)item.m_count;
			m_haveRuneInfos.Add(info);
		}
	}

	/// <summary>
	/// Spends one use of the first snapshot entry with this index and a positive count. For
	/// example, with a count of 2, the first two calls return true and the third returns false.
	/// </summary>
	private bool IsHaveItem(int itemIdx)
	{
		for (int i = 0; i < m_haveRuneInfos.Count; ++i)
		{
			KRuneInfo info = m_haveRuneInfos[i];

			if (info == null)
				continue;

			if (info.m_index == itemIdx && 0 < info.m_count)
			{
				info.m_count--;
				return true;
			}
		}
		return false;
	}

	private void AddMixRune(KItem item)
	{
		if (m_mixRunes.Count >= 8)
			return;

		// A rune is placed only if a use remains in the snapshot, which caps how many times it can
		// appear.
		if (IsHaveItem(item.m_index))
		{
			m_mixRunes.Add(item as KItem);
		}
	}

	public void OnClickRuneItem(GameObject go)
	{
		KItemButton btn = go.GetComponent<KItemButton>();
		KItem item = btn.m_item;

		KMonoSingletonGeneratable<KGUI>.Instance.CreateUIRuneItem();
		KMonoSingletonGeneratable<KGUI>.Instance.RuneItemWindow.VisibleWareHouseItem(item);
	}

	private KRunewordData GetItemDataInCombinationTable(int itemIndex)
	{
		// Returns the first runeword whose legend, rare or normal item index matches, in the
		// dictionary's enumeration order, or null.
		foreach(var item in KMonoSingletonGeneratable<KDataManager>.Instance.m_runewordTable)
		{
			KRunewordData data = item.Value;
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

	private int GetItemIndexInCombinationWord(string alphabet)
	{
		var lst = KMonoSingletonGeneratable<KDataManager>.Instance.GetConsumableItemDataList();
		for (int i = 0; i < lst.Count; i++)
		{
			// Each entry is cast to KRuneAlphabetItemData, so any other type in the list throws
			// InvalidCastException.
			var data = (KRuneAlphabetItemData)lst[i];
			if (data.m_combinationName.Equals(alphabet))
			{
				return data.m_index;
			}
		}

		// Zero signals that no alphabet entry had this combination name.
		return 0;
	}

	private KItem FindStorageRuneAlphabet(int itemIndex)
	{

		// Returns the first owned rune with this item index, or null.
		for (int i = 0; i < KMonoSingletonGeneratable<KTutorialManager>.Instance.m_runes.Count; ++i)
		{
			KItem item = KMonoSingletonGeneratable<KTutorialManager>.Instance.m_runes[i];

			if (itemIndex == item.m_index)
			{
				return item;
			}
		}

		return null;
	}

	void OnClickEquipRuneItem(GameObject go)
	{
		KItemButton btn = go.GetComponent<KItemButton>();
		KItem item = btn.m_item;

		// Empty equip slots have no item and are ignored.
		if (item == null)
			return;

		KMonoSingletonGeneratable<KGUI>.Instance.CreateUIRuneItem();
		KMonoSingletonGeneratable<KGUI>.Instance.RuneItemWindow.VisibleEquipItem(item);
	}
	
	public void OnClickResetRuneMix(GameObject go)
	{
		KMonoSingletonGeneratable<KSoundManager>.Instance.PlaySoundFx("kfx_equip_0001");
		// Clearing the mix and regenerating the snapshot together restores the full owned counts.
		m_mixRunes.Clear();

		GeneratorHaveRuneInfos();
		UpdateMixSlot();
	}
	
	public void OnClickHint(GameObject go)
	{
		KMonoSingletonGeneratable<KGUI>.Instance.CreateWindow("root runebook_hint");
	}
	
	public void OnClickRuneMix(GameObject go)
	{
		// The manager creates the item and returns its ID, which is looked up to get the item
		// shown in the new-item window.
		ulong itemID = KMonoSingletonGeneratable<KTutorialManager>.Instance.CreateRuneboolItem();
		KItem item = KMonoSingletonGeneratable<KTutorialManager>.Instance.GetItemByItemID(itemID);

		KMonoSingletonGeneratable<KGUI>.Instance.CreateUIRuneItem();
		KMonoSingletonGeneratable<KGUI>.Instance.RuneItemWindow.VisibleNewItem(item);
		KMonoSingletonGeneratable<KGUI>.Instance.RuneNewWindow.UpdateWindow();
	}

	public void OnClickBuyRuneSlot(GameObject go)
	{
		// int.Parse throws FormatException if the name is not numeric; the name is set when the
		// equip tab is built.
		int slotIndex = int.Parse(go.name);

		KMonoSingletonGeneratable<KGUI>.Instance.CreateUIBuyRuneSlot();
		KMonoSingletonGeneratable<KGUI>.Instance.BuyRuneSlotWindow.SetSlotIndex(slotIndex);
	}

	public void OnClickSlotTab(GameObject go)
	{
		// Page tabs are named with their one-based row number, which becomes the warehouse page.
		m_page = int.Parse(go.name);
		UpdateItemStorage();
	}

	public void OnClickHelp(GameObject go)
	{
		KMonoSingletonGeneratable<KTutorialManager>.Instance.Load(7);
	}
}
