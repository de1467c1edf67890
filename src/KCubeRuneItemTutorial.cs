/*
 * Drives a tutorial version of the cube window, using item and rune lists held by KTutorialManager
 * rather than a live inventory. The window has two modes: item mix, where three warehouse items
 * are picked and animated, and rune-item mix, where one base item and up to eight runes are picked
 * and then a new item is requested. Init builds every slot button once, and UpdateWindow then
 * applies the mode, the category and the counts. Both modes share the warehouse grid, whose clicks
 * route through OnClickWarehouseItem by the current m_manu. Input is blocked in OnClickMix and
 * released only when SetMixItemID has started CoMixItemEnd.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class KCubeRuneItemTutorial : KWindow
{
	const int RUNE_WORD_CATEGORY = 4;
	/// <summary>
	/// Index MAX_CATEGORY - 1 of m_tabs is the fifth tab, which SetManu shows only in rune-item
	/// mode.
	/// </summary>
	const int MAX_CATEGORY = 5;	// weapon, armor, acccessory, consumable, rune item 전체
	/// <summary>
	/// One toggle per eCUBE_MANU value, indexed by casting the enum to int.
	/// </summary>
	const int MANU_MAX_COUNT = 2;
	/// <summary>
	/// Sizes m_warehouseItemBtns and m_warehouseSlots; UpdateRune fills one of these buttons per
	/// rune by position.
	/// </summary>
	const int RUNE_SLOT_COUNT = 30;		// 룬 슬롯 갯수(30으로 고정)
	private GameObject m_goBgItem;
	private GameObject m_goBgRune;
	private GameObject m_goItemCountSlot;
	private GameObject m_goWarehouseSlot;

	private GameObject m_goitemMix;
	private GameObject m_goRuneItemMix;
	/// <summary>
	/// Base item for rune-item mix, shown on the main slot; a new non-rune, non-consumable click
	/// replaces it.
	/// </summary>
	private KItem m_selectedRuneItem;
	private GameObject m_goSlotTab;
	private KItemButton m_mainItemBtn = null;
	private GameObject m_goBtnMix;
	private GameObject m_goMixResult;
	private KItemButton m_mixItemBtn = null;
	private UIToggle[] m_manuTabs = new UIToggle[MANU_MAX_COUNT];

	/// <summary>
	/// Set when the first item of an item-mix selection is chosen and cleared when the selection
	/// empties.
	/// </summary>
	private KItem m_firstItem;

	private UILabel m_slotCount;

	private List<KItem> m_runeItems = new List<KItem>();
	private List<KItemButton> m_equipItemBtns = new List<KItemButton>();
	/// <summary>
	/// Runes queued for rune-item mix, capped at eight by AddMixRune to match the eight rune slot
	/// buttons, shown by position.
	/// </summary>
	private List<KItem> m_mixRunes = new List<KItem>();
	private eCUBE_MANU m_manu;

	private UIButton[] m_tabs = new UIButton[MAX_CATEGORY];
	private UIButton[] m_slotTabs = new UIButton[DEFINE.WAREHOUSE_MAX_COUNT];
	/// <summary>
	/// One tween per selected mix item; each mix button is attached under its tween object so the
	/// button moves with it.
	/// </summary>
	private TweenPosition[] m_mixTweens = new TweenPosition[3];
	private List<GameObject> m_runeStorageSlot = new List<GameObject>();
	private List<GameObject> m_warehouseSlots = new List<GameObject>();
	private List<KItemButton> m_warehouseItemBtns = new List<KItemButton>();
	/// <summary>
	/// Item-mix selection, capped at three by ToggleSelectItem and matched by m_ID rather than by
	/// reference.
	/// </summary>
	private List<KItem> m_selectedItems = new List<KItem>();
	private List<KItemButton> m_mixItemBtns = new List<KItemButton>();
	/// <summary>
	/// One-based page number; UpdateWarehouse turns it into an offset into m_sortWarehouseItems.
	/// </summary>
	private int m_page = 1;
	private eITEM_CATEGORY m_currentCategory = eITEM_CATEGORY.NONE;
	/// <summary>
	/// Warehouse items reordered by SetCategory so that the chosen category comes first.
	/// </summary>
	private List<KItem> m_sortWarehouseItems = new List<KItem>();

	/// <summary>
	/// Working copy of rune counts; IsHaveItem spends from it, and the two Clear methods rebuild it
	/// from the tutorial runes.
	/// </summary>
	private List<KRuneInfo> m_haveRuneInfos = new List<KRuneInfo>();

	public override bool Init()
	{
		m_goBgItem = KUtil.FindGameObjectByName(gameObject, "item_bg");
		m_goBgRune = KUtil.FindGameObjectByName(gameObject, "rune_bg");
		m_goItemCountSlot = KUtil.FindGameObjectByName(gameObject, "slot_frame");
		m_goWarehouseSlot = KUtil.FindGameObjectByName(gameObject, "pos_tab_slot");

		m_goitemMix = KUtil.FindGameObjectByName(gameObject, "pos_itemmix");
		m_goRuneItemMix = KUtil.FindGameObjectByName(gameObject, "pos_runeitemmix");
		m_goitemMix.SetActive(false);
		m_goRuneItemMix.SetActive(false);

		GameObject mainSlot = KUtil.FindGameObjectByName(gameObject, "main_slot");

		// Every slot in this window uses a fresh clone of the same cell_item prefab with a
		// KItemButton added at runtime.
		GameObject goItemBtn = KMonoSingletonGeneratable<KResourceManager>.Instance.GetClone("gui/cell_item");
		KItemButton mainBtn = goItemBtn.AddComponent<KItemButton>();
		mainBtn.Init();
		m_mainItemBtn = mainBtn;
		KUtil.AttachNodeIdentity(mainSlot, goItemBtn);
		goItemBtn.SetActive(true);

		UIEventListener.Get(m_mainItemBtn.gameObject).onClick = this.OnClickMainItem;

		GameObject runeSlot = KUtil.FindGameObjectByName(gameObject, "rune_slot");

		// Rune slot children are named "1" to "8", one-based, unlike the zero-based warehouse
		// slots below.
		for (int i = 0; i < 8; ++i)
		{
			int cnt = i + 1;
			GameObject slot = KUtil.FindGameObjectByName(runeSlot, cnt.ToString());
			GameObject goItem = KMonoSingletonGeneratable<KResourceManager>.Instance.GetClone("gui/cell_item");
			KItemButton item = goItem.AddComponent<KItemButton>();
			item.Init();
			m_equipItemBtns.Add(item);
			KUtil.AttachNodeIdentity(slot, goItem);
			goItem.SetActive(true);
		}

		GameObject btnRuneMix = KUtil.FindGameObjectByName(gameObject, "btn_runemix");
		UIEventListener.Get(btnRuneMix).onClick = this.OnClickRuneItemMix;

		for (int i = 0; i < MANU_MAX_COUNT; ++i)
		{
			m_manuTabs[i] = KUtil.FindComponentByName<UIToggle>(gameObject, KString.Format("manu_tab{0}", i + 1));
			eCUBE_MANU manu = (eCUBE_MANU)i;
			// Renaming each toggle to its enum name ties the scene object to its mode.
			m_manuTabs[i].name = manu.ToString();
		}

		// Rune-item mix is the mode the window opens in, matching m_manu set at the end of Init.
		m_manuTabs[(int)eCUBE_MANU.ITEM_MIX].startsActive = false;
		m_manuTabs[(int)eCUBE_MANU.RUNE_ITEM_MIX].startsActive = true;

		// Tab index equals the category's int value, and each tab is renamed to its enum name so
		// OnClickTab can Enum.Parse the name back.
		for (int i = (int)eITEM_CATEGORY.WEAPON; i <= (int)eITEM_CATEGORY.CONSUMABLE; ++i)
		{
			int index = (int)i;
			m_tabs[index] = KUtil.FindComponentByName<UIButton>(gameObject, KString.Format("tab{0}", index + 1));
			UIEventListener.Get(m_tabs[index].gameObject).onClick = OnClickTab;
			m_tabs[index].name = ((eITEM_CATEGORY)i).ToString();
		}

		m_tabs[(int)MAX_CATEGORY - 1] = KUtil.FindComponentByName<UIButton>(gameObject, KString.Format("tab{0}", MAX_CATEGORY));
		UIEventListener.Get(m_tabs[(int)MAX_CATEGORY - 1].gameObject).onClick = OnClickTab;
		// The fifth tab is named "4"; Enum.Parse accepts numeric strings, so clicking it yields
		// whichever eITEM_CATEGORY has the value 4.
		m_tabs[(int)MAX_CATEGORY - 1].name = ((int)4).ToString();

		GameObject objSlots = KUtil.FindGameObjectByName(gameObject, "warehouse_slots");

		for (int i = 0; i < RUNE_SLOT_COUNT; ++i)
		{
			// Warehouse slot children are looked up by zero-based names "0" to "29".
			GameObject slot = KUtil.FindGameObjectByName(objSlots, i.ToString());
			GameObject itemBtn = KMonoSingletonGeneratable<KResourceManager>.Instance.GetClone("gui/cell_item");
			KItemButton item = itemBtn.AddComponent<KItemButton>();
			item.Init();
			m_warehouseItemBtns.Add(item);
			KUtil.AttachNodeIdentity(slot, itemBtn);
			UIEventListener.Get(itemBtn).onClick = this.OnClickWarehouseItem;
			itemBtn.SetActive(true);
			m_warehouseSlots.Add(slot);
		}

		m_goSlotTab = KUtil.FindGameObjectByName(gameObject, "pos_tab_slot");
		for (int i = 0; i < DEFINE.WAREHOUSE_MAX_COUNT; ++i)
		{
			int index = i + 1;
			// Page tabs are named "1", "2", and so on; OnClickSlotTab parses that name as the page
			// number.
			m_slotTabs[i] = KUtil.FindComponentByName<UIButton>(m_goSlotTab, index.ToString());
			UIEventListener.Get(m_slotTabs[i].gameObject).onClick = OnClickSlotTab;
		}

		m_slotCount = KUtil.FindComponentByName<UILabel>(gameObject, "slot_count");

		m_goBtnMix = KUtil.FindGameObjectByName(gameObject, "btn_mix");
		UIEventListener.Get(m_goBtnMix).onClick = OnClickMix;

		m_goBtnMix.SetActive(false);
		for (int i = 0; i < 3; ++i)
		{
			int index = i + 1;
			m_mixTweens[i] = KUtil.FindComponentByName<TweenPosition>(gameObject, KString.Format("mix{0}", index));
			GameObject itemBtn = KMonoSingletonGeneratable<KResourceManager>.Instance.GetClone("gui/cell_item");
			KItemButton item = itemBtn.AddComponent<KItemButton>();
			item.Init();
			KUtil.AttachNodeIdentity(m_mixTweens[i].gameObject, itemBtn);
			m_mixItemBtns.Add(item);
			// Mix buttons stay hidden until UpdateMixSlot shows one per selected item.
			itemBtn.SetActive(false);
		}

		m_goMixResult = KUtil.FindGameObjectByName(gameObject, "mix_result");
		GameObject itemResultBtn = KMonoSingletonGeneratable<KResourceManager>.Instance.GetClone("gui/cell_item");
		m_mixItemBtn = itemResultBtn.AddComponent<KItemButton>();
		m_mixItemBtn.Init();
		KUtil.AttachNodeIdentity(m_goMixResult, itemResultBtn);
		// The result slot stays hidden until CoMixItemEnd shows it.
		m_goMixResult.SetActive(false);

		m_currentCategory = eITEM_CATEGORY.WEAPON;
		m_manu = eCUBE_MANU.RUNE_ITEM_MIX;

		KMonoSingletonGeneratable<KTutorialManager>.Instance.InitCubeRuneItemData();

		return true;
	}

	public override void Complete()
	{
		KMonoSingletonGeneratable<KTutorialManager>.Instance.Load(3);
	}

	public override void UpdateWindow()
	{
		// SetManu already resets the category to WEAPON, so the next call re-applies WEAPON rather
		// than any earlier category.
		SetManu(m_manu);

		SetCategory(m_currentCategory);
		UpdateItemCount();

		UpdateEquipRuneSlot();
	}

	private void UpdateEquipRuneSlot()
	{
		// Hiding every slot first keeps stale runes from showing after m_mixRunes shrinks or is
		// cleared.
		m_mainItemBtn.gameObject.SetActive(false);

		for (int i = 0; i < m_equipItemBtns.Count; ++i)
		{
			m_equipItemBtns[i].gameObject.SetActive(false);
		}

		if (m_selectedRuneItem != null)
		{
			m_mainItemBtn.SetItem(m_selectedRuneItem);
			m_mainItemBtn.gameObject.SetActive(true);
		}

		for (int i = 0; i < m_mixRunes.Count; ++i)
		{
			KItem item = m_mixRunes[i];
			KItemButton itemBtn = m_equipItemBtns[i];
			itemBtn.SetItem(item);
			itemBtn.SetVisibleItemCount(false);
			itemBtn.gameObject.SetActive(true);
		}
	}

	private void UpdateItemCount()
	{
		// For MAX only the rune count is shown; otherwise the text is used versus capacity, e.g.
		// 12 stored of 40 reads "12/40".
		if (m_currentCategory == eITEM_CATEGORY.MAX)
		{
			m_slotCount.text = KString.Format("{0}", m_runeItems.Count);
			return;
		}

		m_slotCount.text = KString.Format("{0}/{1}", KMonoSingletonGeneratable<KTutorialManager>.Instance.m_warehouse.Count,
			KMonoSingletonGeneratable<KTutorialManager>.Instance.m_warehouseCount);
	}

	private void VisibleWearhouseSlotCount(int count)
	{
		for (int i = 0; i < RUNE_SLOT_COUNT; ++i)
		{
			int slotNum = i + 1;
			// Slot numbers are one-based here, so a count of 20 shows slots 0 to 19 and hides 20
			// to 29.
			if (slotNum <= count)
			{
				m_warehouseSlots[i].gameObject.SetActive(true);
				continue;
			}

			m_warehouseSlots[i].gameObject.SetActive(false);
		}
	}

	public void SetManu(eCUBE_MANU manu)
	{
		m_manu = manu;
		
		switch (manu)
		{
			case eCUBE_MANU.ITEM_MIX:
				// Entering a mode clears the other mode's picks; both Clear methods also rebuild
				// the spendable rune counts.
				ClearRuneMixItem();
				m_goitemMix.SetActive(true);
				m_goRuneItemMix.SetActive(false);
				m_tabs[(int)MAX_CATEGORY - 1].gameObject.SetActive(false);
				SetCategory(eITEM_CATEGORY.WEAPON);
				UpdateMixSlot();
				break;
			case eCUBE_MANU.RUNE_ITEM_MIX:
				ClearMixItem();
				m_goitemMix.SetActive(false);
				m_goRuneItemMix.SetActive(true);
				m_tabs[(int)MAX_CATEGORY - 1].gameObject.SetActive(true);
				UpdateEquipRuneSlot();
				SetCategory(eITEM_CATEGORY.WEAPON);
				break;
			default:
				break;
		}

		// The first tab's toggle is turned on and the rest off, to match the category just set.
		for (int i = 0; i < m_tabs.Length; ++i)
		{
			if (i == 0)
			{
				m_tabs[i].GetComponent<UIToggle>().Set(true);
				continue;
			}

			m_tabs[i].GetComponent<UIToggle>().Set(false);
		}

		UpdateWarehouse();
	}

	public void SetCategory(eITEM_CATEGORY category)
	{
		m_currentCategory = category;

		// The rune view shows all 30 slots and hides the page tabs and item count frame, since
		// runes are not paged.
		if (eITEM_CATEGORY.RUNE_ITEM == m_currentCategory)
		{
			m_goBgItem.SetActive(false);
			m_goBgRune.SetActive(true);
			m_goItemCountSlot.SetActive(false);
			m_goWarehouseSlot.SetActive(false);
			m_goSlotTab.SetActive(false);
			VisibleWearhouseSlotCount(RUNE_SLOT_COUNT);
			UpdateRune();
		}
		else
		{
			m_goBgItem.SetActive(true);
			m_goBgRune.SetActive(false);
			m_goItemCountSlot.SetActive(true);
			m_goWarehouseSlot.SetActive(true);
			m_goSlotTab.SetActive(true);
			VisibleWearhouseSlotCount(DEFINE.WAREHOUSE_SLOT_MAX_COUNT);

			List<KItem> helmetItems = new List<KItem>();
			List<KItem> armorItems = new List<KItem>();
			List<KItem> glovesItems = new List<KItem>();
			List<KItem> bootsItems = new List<KItem>();
			List<KItem> necklaceItems = new List<KItem>();
			List<KItem> earringItems = new List<KItem>();
			List<KItem> ringItems = new List<KItem>();
			// Five buckets, indexed by category value, later joined into one list starting at the
			// chosen category.
			List<KItem>[] inven = new List<KItem>[5];
			for (int i = 0; i < 5; i++)
			{
				inven[i] = new List<KItem>();
			}

			for (int i = 0; i < KMonoSingletonGeneratable<KTutorialManager>.Instance.m_warehouse.Count; i++)
			{
				KItem item = KMonoSingletonGeneratable<KTutorialManager>.Instance.m_warehouse[i];
				switch (item.GetCategory())
				{
					case eITEM_CATEGORY.WEAPON:
						inven[(int)item.GetCategory()].Add(item);
						continue;
					// Wear items whose type is not one of these four cases are dropped from the
					// listing.
					case eITEM_CATEGORY.WEAR:
						switch (item.m_type)
						{
							case eITEM_TYPE.HELMET:
								helmetItems.Add(item);
								break;
							case eITEM_TYPE.ARMOR:
								armorItems.Add(item);
								break;
							case eITEM_TYPE.GLOVES:
								glovesItems.Add(item);
								break;
							case eITEM_TYPE.BOOTS:
								bootsItems.Add(item);
								break;
						}
						continue;
					case eITEM_CATEGORY.ACCESSORY:
						switch (item.m_type)
						{
							case eITEM_TYPE.NECKLACE:
								necklaceItems.Add(item);
								break;
							case eITEM_TYPE.EARRING:
								earringItems.Add(item);
								break;
							case eITEM_TYPE.RING:
								ringItems.Add(item);
								break;
						}
						continue;
					case eITEM_CATEGORY.CONSUMABLE:
						break;
					default:
						continue;
				}
				inven[(int)item.GetCategory()].Add(item);
			}
			// Buckets 1 and 2 receive wear items ordered helmet, armor, gloves, boots, then
			// accessories ordered necklace, earring, ring.
			inven[1].AddRange(helmetItems);
			inven[1].AddRange(armorItems);
			inven[1].AddRange(glovesItems);
			inven[1].AddRange(bootsItems);
			inven[2].AddRange(necklaceItems);
			inven[2].AddRange(earringItems);
			inven[2].AddRange(ringItems);
			m_sortWarehouseItems.Clear();

			// Buckets are read from the chosen category onward and wrap at 5; for category value 2
			// the order is 2, 3, 4, 0, 1.
			int cnt = (int)category;
			for (int i = 0; i < 5; i++)
			{
				for (int j = 0; j < inven[cnt].Count; j++)
				{
					m_sortWarehouseItems.Add(inven[cnt][j]);
				}
				cnt++;
				if (cnt >= 5)
					cnt = 0;
			}
			UpdateWarehouse();

			UpdateItemCount();
		}
	}

	private void SortRune()
	{
		m_runeItems.Clear();

		for (int i = 0; i < KMonoSingletonGeneratable<KTutorialManager>.Instance.m_runes.Count; ++i)
		{
			KItem item = KMonoSingletonGeneratable<KTutorialManager>.Instance.m_runes[i];
			m_runeItems.Add(item);
		}
	}

	private void UpdateRune()
	{
		SortRune();

		for (int i = 0; i < m_warehouseItemBtns.Count; ++i)
		{
			m_warehouseItemBtns[i].gameObject.SetActive(false);
		}

		for (int i = 0; i < m_runeItems.Count; ++i)
		{
			KItem item = m_runeItems[i];
			KItemButton item_btn = m_warehouseItemBtns[i];
			item_btn.SetItem(item);
			item_btn.gameObject.SetActive(true);
			item_btn.name = KString.Format("inven_{0}", i);
			item_btn.SetDisable(false);
		}

		UpdateItemCount();
	}

	public void UpdateWarehouse()
	{
		for (int i = 0; i < m_warehouseItemBtns.Count; ++i)
		{
			m_warehouseItemBtns[i].gameObject.SetActive(false);
		}

		// With a page size of P, page 3 starts at index 2P, and button i - offset is reused for
		// item i.
		int currentWarehouseIndex = (m_page - 1) * DEFINE.WAREHOUSE_SLOT_MAX_COUNT;
		int remainList = DEFINE.WAREHOUSE_SLOT_MAX_COUNT;
		for (int i = currentWarehouseIndex; i < m_sortWarehouseItems.Count; ++i)
		{
			KItem item = m_sortWarehouseItems[i];
			KItemButton item_btn = m_warehouseItemBtns[i - currentWarehouseIndex];
			item_btn.SetItem(item);
			item_btn.gameObject.SetActive(true);
			item_btn.name = KString.Format("inven_{0}", i);
			item_btn.SetDisable(false);
			item_btn.SetActiveSelected(IsSelectedItem(item));

			// A button ends up enabled only when IsPossibleRuneItem accepts the item's index and
			// level and the item is not locked; this replaces the SetDisable(false) above.
			if (KMonoSingletonGeneratable<KDataManager>.Instance.IsPossibleRuneItem(item.m_index, (int)item.m_level) == true)
			{
				if (item.m_isLock == false)
				{
					item_btn.SetDisable(false);
				}
				else
				{
					item_btn.SetDisable(true);
				}
			}
			else
			{
				item_btn.SetDisable(true);
			}

			
			// Stops after one page of buttons has been filled.
			if (--remainList <= 0)
			{
				break;
			}
		}

		// Integer division, so with a page size of 20 a capacity of 45 gives 2 page tabs and the
		// remainder gets none.
		int allPage = KMonoSingletonGeneratable<KTutorialManager>.Instance.m_warehouseCount / DEFINE.WAREHOUSE_SLOT_MAX_COUNT;
		for (int i = 0; i < m_slotTabs.Length; ++i)
		{
			if (i < allPage)
			{
				m_slotTabs[i].gameObject.SetActive(true);
				continue;
			}

			m_slotTabs[i].gameObject.SetActive(false);
		}
	}

	private KItem GetSelectedItem(ulong itemID)
	{
		for (int i = 0; i < m_selectedItems.Count; i++)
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
	/// An empty selection records this item as m_firstItem and redraws the grid before the toggle
	/// is applied.
	/// </summary>
	private void ToggleSelectItem(KItem item)
	{
		if ( m_selectedItems.Count == 0 )
		{
			m_firstItem = item;
			UpdateWarehouse();
		}

		KItem selected = GetSelectedItem(item.m_ID);
		if (selected != null)
		{
			// Items already selected are removed, so a second click deselects.
			m_selectedItems.Remove(item);
		}
		else
		{
			int MIX_NEEDED_ITEM_COUNT = 3;
			// A fourth pick shows a message box and returns before the mix slots, button or sound
			// are updated.
			if (MIX_NEEDED_ITEM_COUNT == m_selectedItems.Count)
			{
				KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(eMASSEGE_TYPE.OK, KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(200), KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(10), null, null, false);
				return;
			}
			m_selectedItems.Add(item);
		}

		if (m_selectedItems.Count == 0)
		{
			m_firstItem = null;
			UpdateWarehouse();
		}

		// The mix button is visible only with exactly three items chosen.
		if (m_selectedItems.Count == 3)
		{
			m_goBtnMix.SetActive(true);
		}
		else
		{
			m_goBtnMix.SetActive(false);
		}

		UpdateMixSlot();
		
		KSoundManager soundMgr = KMonoSingletonGeneratable<KSoundManager>.Instance;
		soundMgr.PlaySoundFx("kfx_equip_0001");
	}

	private void UpdateMixSlot()
	{
		for (int i = 0; i < m_mixItemBtns.Count; ++i)
		{
			m_mixItemBtns[i].gameObject.SetActive(false);
		}

		// Buttons are filled by position, so at most three can show because m_selectedItems is
		// capped at three.
		for (int i = 0; i < m_selectedItems.Count; ++i)
		{
			KItem item = m_selectedItems[i];
			KItemButton item_btn = m_mixItemBtns[i];
			item_btn.SetItem(item);
			item_btn.gameObject.SetActive(true);
		}
	}

	private bool IsSelectedItem(KItem item)
	{
		KItem selected = GetSelectedItem(item.m_ID);
		return !(null == selected);
	}

	public void OnClickTab(GameObject go)
	{
		// Relies on the tab names set in Init: enum names for the first four tabs, and the numeric
		// "4" for the fifth.
		eITEM_CATEGORY type = (eITEM_CATEGORY)Enum.Parse(typeof(eITEM_CATEGORY), go.name);
		SetCategory(type);
	}

	public void OnClickWarehouseItem(GameObject go)
	{
		KItemButton itemBtn = go.GetComponent<KItemButton>();
		KItem item = itemBtn.m_item;

		KMonoSingletonGeneratable<KSoundManager>.Instance.PlaySoundFx("kfx_menu_click_0001");

		switch (m_manu)
		{
			case eCUBE_MANU.ITEM_MIX:
				// In item mix, blocked buttons ignore clicks; the button's highlight is then
				// synced to the new selection state.
				if (itemBtn.IsBlock())
					return;
				ToggleSelectItem(item);
				itemBtn.SetActiveSelected(IsSelectedItem(item));
                break;
			case eCUBE_MANU.RUNE_ITEM_MIX:
				// In rune mode a rune is queued; any other non-consumable item becomes the base
				// item, and consumables are ignored.
				if (KMonoSingletonGeneratable<KTutorialManager>.Instance.IsRuneItem(item) == true)
				{
					AddMixRune(item);
				}
				else if (item.GetCategory() != eITEM_CATEGORY.CONSUMABLE)
				{
					m_selectedRuneItem = item;
				}

				UpdateEquipRuneSlot();
				break;
			default:
				break;
		}
	}

	private void GeneratorHaveRuneInfos()
	{
		m_haveRuneInfos.Clear();
		// One entry per tutorial rune, copying its index and count so picks can be spent without
		// changing the tutorial data.
		for (int i = 0; i < KMonoSingletonGeneratable<KTutorialManager>.Instance.m_runes.Count; ++i)
		{
			KItem item = KMonoSingletonGeneratable<KTutorialManager>.Instance.m_runes[i];
			KRuneInfo runeInfo = new KRuneInfo();
			runeInfo.m_index = item.m_index;
			runeInfo.m_count = (int)item.m_count;
			m_haveRuneInfos.Add(runeInfo);
		}
	}

	private bool IsHaveItem(int itemIdx)
	{
		for (int i = 0; i < m_haveRuneInfos.Count; ++i)
		{
			KRuneInfo item = m_haveRuneInfos[i];

			if (item == null)
			{
				continue;
			}

			// Spends one unit of the first entry for this index that still has stock; an entry at
			// zero is passed over in favour of a later entry with the same index. A rune with
			// count 2 can be queued twice, and the third attempt returns false.
			if (item.m_index == itemIdx)
			{
				if (item.m_count <= 0)
				{
					continue;
				}
				item.m_count--;
				return true;
			}
		}

		return false;
	}

	private void AddMixRune(KItem item)
	{
		// Eight matches the number of rune slot buttons built in Init.
		if (m_mixRunes.Count >= 8)
		{
			return;
		}

		// A rune is queued only if an unspent unit is left in m_haveRuneInfos.
		if (IsHaveItem(item.m_index) == true)
		{
			m_mixRunes.Add(item);
		}
	}

	public void OnClickSlotTab(GameObject go)
	{
		// Page tab names are "1" upward, matching the one-based m_page.
		m_page = (int)int.Parse(go.name);
		UpdateWarehouse();
	}

	public void OnClickMix(GameObject go)
	{
		// Input stays blocked through the animation until CoMixItemEnd releases it.
		KMonoSingletonGeneratable<KGUI>.Instance.SetBlockUIInput(true);
		StartCoroutine("CoMixItem");
	}

	public void ClearMixItem()
	{
		m_firstItem = null;
		m_selectedItems.Clear();
		// Rebuilding the rune counts returns any units spent by earlier rune picks.
		GeneratorHaveRuneInfos();
	}

	public void ClearRuneMixItem()
	{
		m_selectedRuneItem = null;
		m_mixRunes.Clear();
		GeneratorHaveRuneInfos();
	}

	public void OnClickMainItem(GameObject go)
	{
		// Nothing is shown until a base item has been chosen.
		if (m_selectedRuneItem == null)
		{
			return;
		}
		KMonoSingletonGeneratable<KGUI>.Instance.CreateUIItem();
		KMonoSingletonGeneratable<KGUI>.Instance.ItemWindow.VisibleSelectItem(m_selectedRuneItem);
	}

	public void OnClickRuneItemMix(GameObject go)
	{
		List<int> addRunes = new List<int>();
		for (int i = 0; i < m_mixRunes.Count; ++i)
		{
			addRunes.Add(m_mixRunes[i].m_index);
		}
		// Clearing resets the base item, queued runes and rune counts before the new item is
		// created.
		ClearRuneMixItem();

		// The tutorial manager creates the item and returns its ID, which is then used to look the
		// item up and show it.
		ulong newItemID = (ulong)KMonoSingletonGeneratable<KTutorialManager>.Instance.CreateCubeRuneItem();
		KItem newItem = KMonoSingletonGeneratable<KTutorialManager>.Instance.GetItemByItemID(newItemID);

		KMonoSingletonGeneratable<KGUI>.Instance.CreateUIItem();
		KMonoSingletonGeneratable<KGUI>.Instance.ItemWindow.VisibleItem(newItem);

		// A successful mix advances the tutorial to its next step.
		KMonoSingletonGeneratable<KTutorialManager>.Instance.NextStep();
	}

	private IEnumerator CoMixItem()
	{
		KMonoSingletonGeneratable<KSoundManager>.Instance.PlaySoundFx("kfx_ui_cube_begin");

		// Rewinds and starts the three slot tweens, then waits one second.
		for (int i = 0; i < m_mixTweens.Length; ++i)
		{
			m_mixTweens[i].ResetToBeginning();
			m_mixTweens[i].enabled = true;
		}

		yield return new WaitForSeconds(1.0f);

		List<ulong> itemIDs = new List<ulong>();
		for (int i = 0; i < m_selectedItems.Count; ++i)
		{
			KItem item = m_selectedItems[i];
			itemIDs.Add(item.m_ID);
		}
	}

	public void SetMixItemID(ulong itemID)
	{
		// The selection is cleared before the result shows, so UpdateMixSlot in CoMixItemEnd
		// leaves all three mix slots empty.
		ClearMixItem();

		m_mixItemBtn.SetItem(KMonoSingletonGeneratable<KTutorialManager>.Instance.GetItemByItemID(itemID));
		StartCoroutine("CoMixItemEnd");
	}

	private IEnumerator CoMixItemEnd()
	{
		KMonoSingletonGeneratable<KSoundManager>.Instance.PlaySoundFx("kfx_ui_cube_result");

		// Hides the mix button and the three slots, then plays the result's scale and alpha tweens
		// together for one second.
		m_goBtnMix.SetActive(false);

		for (int i = 0; i < m_mixItemBtns.Count; ++i)
		{
			m_mixItemBtns[i].gameObject.SetActive(false);
		}

		m_goMixResult.SetActive(true);

		TweenScale ts = m_goMixResult.GetComponent<TweenScale>();
		ts.ResetToBeginning();
		ts.enabled = true;
		TweenAlpha ta = m_goMixResult.GetComponent<TweenAlpha>();
		ta.ResetToBeginning();
		ta.enabled = true;

		yield return new WaitForSeconds(1.0f);

		ResetFx();
		// Releases the input block set in OnClickMix, then refreshes the grid so the consumed
		// items drop out before the result window opens.
		KMonoSingletonGeneratable<KGUI>.Instance.SetBlockUIInput(false);

		UpdateMixSlot();
		SetCategory(m_currentCategory);

		KMonoSingletonGeneratable<KGUI>.Instance.CreateUIItem();
		KMonoSingletonGeneratable<KGUI>.Instance.ItemWindow.VisibleItem(m_mixItemBtn.m_item);
	}

	private void ResetFx()
	{
		for (int i = 0; i < m_mixTweens.Length; ++i)
		{
			// Rewinds the slot tweens without re-enabling them, so they rest at their start until
			// the next mix.
			m_mixTweens[i].ResetToBeginning();
		}

		m_goMixResult.SetActive(false);
	}

}
