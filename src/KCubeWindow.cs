/*
 * Drives the cube window, which has three modes: combining three warehouse items into one,
 * combining a chosen item with four to eight runes, and browsing the rune combination table. Init
 * builds every item cell once and wires the clicks. SetMenu switches the mode and resets the
 * category, and SetCategory then fills the shared 30-cell grid with either a page of sorted
 * warehouse items or the user's runes. Item picks live in m_selectedItems and rune picks in
 * m_mixRunes, which are checked against the counts in m_haveRuneInfos. A three-item mix runs
 * CoMixItem to send the request, and SetMixItemID must then be called with the result to run
 * CoMixItemEnd, which unblocks input.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class KCubeWindow : KWindow
{
	private const int RUNE_WORD_CATEGORY = 4;

	private const int MAX_CATEGORY = 5;

	private const int RUNE_SLOT_COUNT = 30;

	public KCubeWindow()
	{
	}

	public override bool Init()
	{
		base.Init();
		this.m_goBgItem = KUtil.FindGameObjectByName(base.gameObject, "item_bg", true);
		this.m_goBgRune = KUtil.FindGameObjectByName(base.gameObject, "rune_bg", true);
		this.m_goItemCountSlot = KUtil.FindGameObjectByName(base.gameObject, "slot_frame", true);
		this.m_goWarehouseSlot = KUtil.FindGameObjectByName(base.gameObject, "pos_tab_slot", true);
		this.m_goitemMix = KUtil.FindGameObjectByName(base.gameObject, "pos_itemmix", true);
		this.m_goRuneItemMix = KUtil.FindGameObjectByName(base.gameObject, "pos_runeitemmix", true);
		this.m_goRuneItemBook = KUtil.FindGameObjectByName(base.gameObject, "pos_runeitembook", true);
		// The three mode panels start hidden, and SetMenu shows exactly one of them.
		this.m_goitemMix.SetActive(false);
		this.m_goRuneItemMix.SetActive(false);
		this.m_goRuneItemBook.SetActive(false);
		this.m_gridRuneItemBook = KUtil.FindComponentByName<UIGrid>(base.gameObject, "grid_runeitem");
		// The hint button is looked up inside the rune-mix panel, so m_goRuneItemMix must already
		// be found at this point.
		GameObject goButton = KUtil.FindGameObjectByName(this.m_goRuneItemMix, "btn_hint", true);
		UIEventListener.Get(goButton).onClick = new UIEventListener.VoidDelegate(this.OnClickHint);
		GameObject goMainSlot = KUtil.FindGameObjectByName(base.gameObject, "main_slot", true);
		GameObject goMainItem = KMonoSingletonGeneratable<KResourceManager>.Instance.GetClone("gui/cell_item");
		KItemButton mainItemBtn = goMainItem.AddComponent<KItemButton>();
		mainItemBtn.Init();
		this.m_mainItemBtn = mainItemBtn;
		KUtil.AttachNodeIdentity(goMainSlot, goMainItem);
		goMainItem.SetActive(true);
		UIEventListener.Get(this.m_mainItemBtn.gameObject).onClick = new UIEventListener.VoidDelegate(this.OnClickMainItem);
		GameObject goRuneSlot = KUtil.FindGameObjectByName(base.gameObject, "rune_slot", true);
		// Builds eight cells for the queued runes, which matches the cap of 8 in AddMixRune, so
		// UpdateEquipRuneSlot can index these cells by queue position.
		for (int i = 0; i < 8; i++)
		{
			GameObject goSlot = KUtil.FindGameObjectByName(goRuneSlot, (i + 1).ToString(), true);
			GameObject goItem = KMonoSingletonGeneratable<KResourceManager>.Instance.GetClone("gui/cell_item");
			KItemButton equipItemBtn = goItem.AddComponent<KItemButton>();
			equipItemBtn.Init();
			this.m_equipItemBtns.Add(equipItemBtn);
			KUtil.AttachNodeIdentity(goSlot, goItem);
			goItem.SetActive(true);
		}
		goButton = KUtil.FindGameObjectByName(base.gameObject, "btn_runemix", true);
		UIEventListener.Get(goButton).onClick = new UIEventListener.VoidDelegate(this.OnClickRuneItemMix);
		goButton = KUtil.FindGameObjectByName(base.gameObject, "btn_reset", true);
		UIEventListener.Get(goButton).onClick = new UIEventListener.VoidDelegate(this.OnClickResetRuneItemMix);
		for (int j = 0; j < 3; j++)
		{
			this.m_manuTabs[j] = KUtil.FindComponentByName<UIToggle>(base.gameObject, KString.Format("manu_tab{0}", j + 1));
			UIEventListener.Get(this.m_manuTabs[j].gameObject).onClick = new UIEventListener.VoidDelegate(this.OnClickMenuTab);
			// Each mode tab is renamed to its enum name (0 → first eCUBE_MANU value, and so on),
			// because OnClickMenuTab turns the clicked object's name back into the mode with
			// Enum.Parse.
			this.m_manuTabs[j].name = ((eCUBE_MANU)j).ToString();
		}
		this.m_goHelpMix = KUtil.FindGameObjectByName(this.m_manuTabs[0].gameObject, "btn_help1", true);
		this.m_goHelpRuneItem = KUtil.FindGameObjectByName(this.m_manuTabs[1].gameObject, "btn_help2", true);
		UIEventListener.Get(this.m_goHelpMix).onClick = new UIEventListener.VoidDelegate(this.OnClickHelpMix);
		UIEventListener.Get(this.m_goHelpRuneItem).onClick = new UIEventListener.VoidDelegate(this.OnClickHelpRuneItem);
		this.m_goHelpMix.SetActive(true);
		this.m_goHelpRuneItem.SetActive(true);
		for (eITEM_CATEGORY category = eITEM_CATEGORY.WEAPON; category <= eITEM_CATEGORY.RELIC; category++)
		{
			int index = (int)category;
			this.m_tabs[index] = KUtil.FindComponentByName<UIButton>(base.gameObject, KString.Format("tab{0}", index + 1));
			UIEventListener.Get(this.m_tabs[index].gameObject).onClick = new UIEventListener.VoidDelegate(this.OnClickTab);
			// Each category tab is named after its category so that OnClickTab can parse the name
			// back into the category.
			this.m_tabs[index].name = category.ToString();
		}
		this.m_tabs[4] = KUtil.FindComponentByName<UIButton>(base.gameObject, KString.Format("tab{0}", 5));
		UIEventListener.Get(this.m_tabs[4].gameObject).onClick = new UIEventListener.VoidDelegate(this.OnClickTab);
		// Enum.Parse also accepts a numeric string, so this tab parses to the eITEM_CATEGORY whose
		// value is 4.
		this.m_tabs[4].name = "4";
		GameObject goWarehouseSlots = KUtil.FindGameObjectByName(base.gameObject, "warehouse_slots", true);
		// The warehouse slots are named "0" to "29". The same 30 cells show warehouse pages and
		// the rune list.
		for (int k = 0; k < 30; k++)
		{
			GameObject goSlot = KUtil.FindGameObjectByName(goWarehouseSlots, k.ToString(), true);
			GameObject goItem = KMonoSingletonGeneratable<KResourceManager>.Instance.GetClone("gui/cell_item");
			KItemButton warehouseItemBtn = goItem.AddComponent<KItemButton>();
			warehouseItemBtn.Init();
			this.m_warehouseItemBtns.Add(warehouseItemBtn);
			KUtil.AttachNodeIdentity(goSlot, goItem);
			UIEventListener.Get(goItem).onClick = new UIEventListener.VoidDelegate(this.OnClickWarehouseItem);
			goItem.SetActive(true);
			this.m_warehouseSlots.Add(goSlot);
		}
		this.m_goSlotTab = KUtil.FindGameObjectByName(base.gameObject, "pos_tab_slot", true);
		for (int l = 0; l < DEFINE.WAREHOUSE_MAX_COUNT; l++)
		{
			int tabNo = l + 1;
			// The page tabs are named "1", "2", …, and OnClickSlotTab parses that name as the
			// 1-based page number.
			this.m_slotTabs[l] = KUtil.FindComponentByName<UIButton>(this.m_goSlotTab, tabNo.ToString());
			UIEventListener.Get(this.m_slotTabs[l].gameObject).onClick = new UIEventListener.VoidDelegate(this.OnClickSlotTab);
		}
		this.m_slotCount = KUtil.FindComponentByName<UILabel>(base.gameObject, "slot_count");
		this.m_goBtnMix = KUtil.FindGameObjectByName(base.gameObject, "btn_mix", true);
		UIEventListener.Get(this.m_goBtnMix).onClick = new UIEventListener.VoidDelegate(this.OnClickMix);
		// The mix button stays hidden until exactly three items are selected (see
		// ToggleSelectItem).
		this.m_goBtnMix.SetActive(false);
		for (int m = 0; m < 3; m++)
		{
			int mixNo = m + 1;
			this.m_mixTweens[m] = KUtil.FindComponentByName<TweenPosition>(base.gameObject, KString.Format("mix{0}", mixNo));
			GameObject goMixItem = KMonoSingletonGeneratable<KResourceManager>.Instance.GetClone("gui/cell_item");
			KItemButton mixItemBtn = goMixItem.AddComponent<KItemButton>();
			mixItemBtn.Init();
			// Each mix cell is parented under its TweenPosition object, so the tweens in CoMixItem
			// move the selected items.
			KUtil.AttachNodeIdentity(this.m_mixTweens[m].gameObject, goMixItem);
			this.m_mixItemBtns.Add(mixItemBtn);
			goMixItem.SetActive(false);
		}
		this.m_goMixResult = KUtil.FindGameObjectByName(base.gameObject, "mix_result", true);
		GameObject goResultItem = KMonoSingletonGeneratable<KResourceManager>.Instance.GetClone("gui/cell_item");
		this.m_mixItemBtn = goResultItem.AddComponent<KItemButton>();
		this.m_mixItemBtn.Init();
		KUtil.AttachNodeIdentity(this.m_goMixResult, goResultItem);
		this.m_goMixResult.SetActive(false);
		this.m_currentCategory = eITEM_CATEGORY.WEAPON;
		this.m_manu = eCUBE_MANU.ITEM_MIX;
		this.m_isFirst = true;
		this.InitGlobal();
		return true;
	}

	/// <summary>
	/// Adjusts the position and size of two labels only when the current language index is 1. Every
	/// other language keeps the prefab layout.
	/// </summary>
	private void InitGlobal()
	{
		if (KMonoSingletonGeneratable<KLanguageManager>.Instance.CurrentLangIndex == 1)
		{
			GameObject gameObject = KUtil.FindGameObjectByName(base.gameObject, "RUNE_ITEM_MIX", true);
			UILabel uiLabel = KUtil.FindComponentByName<UILabel>(gameObject, "label");
			uiLabel.transform.localPosition = new Vector3(-24f, -2f, 0f);
			uiLabel.width = 160;
			uiLabel.height = 50;
			gameObject = KUtil.FindGameObjectByName(base.gameObject, "pos_runeitembook", true);
			uiLabel = KUtil.FindComponentByName<UILabel>(gameObject, "lab_desc");
			// In NGUI, a maxLineCount of 0 removes the line limit, so the description can wrap
			// freely inside 650×40.
			uiLabel.maxLineCount = 0;
			uiLabel.width = 650;
			uiLabel.height = 40;
		}
	}

	public override void UpdateWindow()
	{
		// SetMenu resets the category to WEAPON, so the SetCategory call that follows always sees
		// WEAPON here.
		this.SetMenu(this.m_manu);
		this.SetCategory(this.m_currentCategory);
		this.UpdateItemCount();
		switch (this.m_manu)
		{
		case eCUBE_MANU.ITEM_MIX:
			break;
		// Returns instead of breaking, so the rune-mix mode only refreshes its eight queued rune
		// cells.
		case eCUBE_MANU.RUNE_ITEM_MIX:
			this.UpdateEquipRuneSlot();
			return;
		case eCUBE_MANU.RUNE_ITEM_BOOK:
			this.UpdateRuneItemBook();
			break;
		default:
			return;
		}
	}

	/// <summary>
	/// Destroys and rebuilds one book cell for every entry in the rune combination table, then has
	/// the grid lay them out again. It runs on every book refresh, so the cell count always matches
	/// the table.
	/// </summary>
	private void UpdateRuneItemBook()
	{
		NGUITools.DestroyChildren(this.m_gridRuneItemBook.transform);
		Dictionary<int, KRuneCombinationItemData>.Enumerator enumerator = KMonoSingletonGeneratable<KDataManager>.Instance.m_runeCombinationItemTable.GetEnumerator();
		while (enumerator.MoveNext())
		{
			KRuneCombinationItemData value = enumerator.Current.Value;
			GameObject clone = KMonoSingletonGeneratable<KResourceManager>.Instance.GetClone("gui/cell_runeitem_book");
			KUtil.AttachNodeIdentity(this.m_gridRuneItemBook.gameObject, clone);
			KCellRuneItemBook kCellRuneItemBook = clone.AddComponent<KCellRuneItemBook>();
			kCellRuneItemBook.SetData(value);
		}
		this.m_gridRuneItemBook.Reposition();
	}

	/// <summary>
	/// Hides the target cell and all rune cells first, so that after a reset or removal no leftover
	/// cells stay visible. Then it shows the target (if any) and one cell per queued rune, in queue
	/// order.
	/// </summary>
	private void UpdateEquipRuneSlot()
	{
		this.m_mainItemBtn.gameObject.SetActive(false);
		for (int i = 0; i < this.m_equipItemBtns.Count; i++)
		{
			this.m_equipItemBtns[i].gameObject.SetActive(false);
		}
		if (this.m_selectedRuneItem != null)
		{
			this.m_mainItemBtn.SetItem(this.m_selectedRuneItem);
			this.m_mainItemBtn.gameObject.SetActive(true);
		}
		for (int j = 0; j < this.m_mixRunes.Count; j++)
		{
			KItem item = this.m_mixRunes[j];
			KItemButton kItemButton = this.m_equipItemBtns[j];
			kItemButton.SetItem(item);
			// Queued runes are shown one per cell, so their stack counts are hidden.
			kItemButton.SetVisibleItemCount(false);
			kItemButton.gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// In the MAX category only the number of runes is shown. In every other category the label
	/// shows used warehouse entries over capacity, e.g. "42/60".
	/// </summary>
	private void UpdateItemCount()
	{
		if (this.m_currentCategory == eITEM_CATEGORY.MAX)
		{
			this.m_slotCount.text = KString.Format("{0}", this.m_runeItems.Count);
		}
		else
		{
			this.m_slotCount.text = KString.Format("{0}/{1}", KMonoSingletonGeneratable<KMy>.Instance.User.m_warehouse.Count, KMonoSingletonGeneratable<KMy>.Instance.User.m_warehouseCount);
		}
	}

	/// <summary>
	/// Shows slots 1 through count and hides the rest. Example: with a count of 20, indices 0–19
	/// are active and 20–29 are hidden. A count of 30 or more shows all of them.
	/// </summary>
	private void VisibleWearhouseSlotCount(int count)
	{
		for (int i = 0; i < 30; i++)
		{
			int slotNo = i + 1;
			if (slotNo <= count)
			{
				this.m_warehouseSlots[i].gameObject.SetActive(true);
			}
			else
			{
				this.m_warehouseSlots[i].gameObject.SetActive(false);
			}
		}
	}

	public void SetMenu(eCUBE_MANU manu)
	{
		// Entering item mix clears the rune mix, and entering rune mix clears the item selection.
		// The book mode clears neither, so switching to the book and back keeps both.
		this.m_manu = manu;
		switch (manu)
		{
		case eCUBE_MANU.ITEM_MIX:
			this.m_manuTabs[0].value = true;
			this.ClearRuneMixItem();
			this.m_goitemMix.SetActive(true);
			this.m_goRuneItemMix.SetActive(false);
			this.m_goRuneItemBook.SetActive(false);
			this.m_tabs[4].gameObject.SetActive(false);
			this.SetCategory(eITEM_CATEGORY.WEAPON);
			this.UpdateMixSlot();
			break;
		case eCUBE_MANU.RUNE_ITEM_MIX:
			this.m_manuTabs[1].value = true;
			this.ClearMixItem();
			this.m_goitemMix.SetActive(false);
			this.m_goRuneItemMix.SetActive(true);
			this.m_goRuneItemBook.SetActive(false);
			this.m_tabs[4].gameObject.SetActive(true);
			this.UpdateEquipRuneSlot();
			this.SetCategory(eITEM_CATEGORY.WEAPON);
			// m_isFirst is set only in Init, so the rune-item tutorial is offered at most once per
			// window instance, and only if tutorial 3 is not yet complete.
			if (this.m_isFirst)
			{
				this.m_isFirst = false;
				if (!KMonoSingletonGeneratable<KTutorialManager>.Instance.IsCompleteTutorial(3u))
				{
					KMonoSingletonGeneratable<KGUI>.Instance.CreateTutorialRuneItem();
				}
			}
			break;
		case eCUBE_MANU.RUNE_ITEM_BOOK:
			this.m_goitemMix.SetActive(false);
			this.m_goRuneItemMix.SetActive(false);
			this.m_goRuneItemBook.SetActive(true);
			this.m_tabs[4].gameObject.SetActive(true);
			this.UpdateRuneItemBook();
			this.SetCategory(eITEM_CATEGORY.WEAPON);
			break;
		}
		// Highlights the first category tab and clears the rest, to match the WEAPON category that
		// every branch above sets.
		for (int i = 0; i < this.m_tabs.Length; i++)
		{
			if (i == 0)
			{
				this.m_tabs[i].GetComponent<UIToggle>().Set(true, false);
			}
			else
			{
				this.m_tabs[i].GetComponent<UIToggle>().Set(false, false);
			}
		}
		this.UpdateWarehouse();
	}

	public void SetCategory(eITEM_CATEGORY category)
	{
		this.m_currentCategory = category;
		// The rune view hides the warehouse background, the count frame and the page tabs, and
		// lists the user's runes in all 30 cells.
		if (this.m_currentCategory == eITEM_CATEGORY.RUNE_ITEM)
		{
			this.m_goBgItem.SetActive(false);
			this.m_goBgRune.SetActive(true);
			this.m_goItemCountSlot.SetActive(false);
			this.m_goWarehouseSlot.SetActive(false);
			this.m_goSlotTab.SetActive(false);
			this.VisibleWearhouseSlotCount(30);
			this.UpdateRune();
		}
		else
		{
			this.m_goBgItem.SetActive(true);
			this.m_goBgRune.SetActive(false);
			this.m_goItemCountSlot.SetActive(true);
			this.m_goWarehouseSlot.SetActive(true);
			this.m_goSlotTab.SetActive(true);
			this.VisibleWearhouseSlotCount(DEFINE.WAREHOUSE_SLOT_MAX_COUNT);
			// Rebuilds m_sortWarehouseItems for this category before paging, so UpdateWarehouse
			// always reads a fresh list.
			KMonoSingletonGeneratable<KMy>.Instance.User.GetSortItems(category, 5, ref this.m_sortWarehouseItems);
			this.UpdateWarehouse();
			this.UpdateItemCount();
		}
	}

	/// <summary>
	/// Copies the user's runes into m_runeItems and orders them by item index, so the same rune
	/// kinds sit next to each other.
	/// </summary>
	private void SortRune()
	{
		this.m_runeItems.Clear();
		for (int i = 0; i < KMonoSingletonGeneratable<KMy>.Instance.User.m_runes.Count; i++)
		{
			KItem item = KMonoSingletonGeneratable<KMy>.Instance.User.m_runes[i];
			this.m_runeItems.Add(item);
		}
		this.m_runeItems.Sort((KItem a, KItem b) => a.m_index.CompareTo(b.m_index));
	}

	private void UpdateRune()
	{
		this.SortRune();
		// Hides all 30 cells first, so any cell past the rune count stays empty.
		for (int i = 0; i < this.m_warehouseItemBtns.Count; i++)
		{
			this.m_warehouseItemBtns[i].gameObject.SetActive(false);
		}
		for (int j = 0; j < this.m_runeItems.Count; j++)
		{
			KItem item = this.m_runeItems[j];
			KItemButton kItemButton = this.m_warehouseItemBtns[j];
			kItemButton.SetItem(item);
			kItemButton.gameObject.SetActive(true);
			kItemButton.SetDisable(false);
		}
		this.UpdateItemCount();
	}

	public void UpdateWarehouse()
	{
		for (int i = 0; i < this.m_warehouseItemBtns.Count; i++)
		{
			this.m_warehouseItemBtns[i].gameObject.SetActive(false);
		}
		// m_page is 1-based. For example, with a page size of 30, page 2 starts at item 30 and
		// shows up to items 30–59. The remain counter stops the loop after one page.
		int startIndex = (this.m_page - 1) * DEFINE.WAREHOUSE_SLOT_MAX_COUNT;
		int remain = DEFINE.WAREHOUSE_SLOT_MAX_COUNT;
		for (int j = startIndex; j < this.m_sortWarehouseItems.Count; j++)
		{
			KItem kItem = this.m_sortWarehouseItems[j];
			KItemButton kItemButton = this.m_warehouseItemBtns[j - startIndex];
			kItemButton.SetItem(kItem);
			kItemButton.gameObject.SetActive(true);
			kItemButton.SetDisable(false);
			// Selection highlights are matched by item ID, so they survive rebuilds of the sorted
			// list.
			kItemButton.SetActiveSelected(this.IsSelectedItem(kItem));
			eCUBE_MANU manu = this.m_manu;
			if (manu != eCUBE_MANU.ITEM_MIX)
			{
				if (manu == eCUBE_MANU.RUNE_ITEM_MIX)
				{
					// In rune mix, a cell is enabled only if the data manager accepts its index
					// and level as a rune target, and the item is neither locked nor unidentified.
					if (KMonoSingletonGeneratable<KDataManager>.Instance.IsPossibleRuneItem(kItem.m_index, (int)kItem.m_level))
					{
						if (kItem.m_isLock || !(bool)kItem.m_identify)
						{
							kItemButton.SetDisable(true);
						}
						else
						{
							kItemButton.SetDisable(false);
						}
					}
					else
					{
						kItemButton.SetDisable(true);
					}
				}
			}
			else if (kItem.m_type == eITEM_TYPE.CONSUMABLE || kItem.m_type == eITEM_TYPE.RUNE || kItem.m_isLock || !(bool)kItem.m_identify)
			{
				kItemButton.SetDisable(true);
			}
			else if (this.m_firstItem != null && (this.m_firstItem.m_class != kItem.m_class || this.m_firstItem.m_type != kItem.m_type))
			{
				kItemButton.SetDisable(true);
			}
			remain--;
			if (remain == 0)
			{
				break;
			}
		}
		// Integer division: a capacity of 75 with a page size of 30 shows 2 page tabs.
		int tabCount = KMonoSingletonGeneratable<KMy>.Instance.User.m_warehouseCount / DEFINE.WAREHOUSE_SLOT_MAX_COUNT;
		for (int k = 0; k < this.m_slotTabs.Length; k++)
		{
			if (k < tabCount)
			{
				this.m_slotTabs[k].gameObject.SetActive(true);
			}
			else
			{
				this.m_slotTabs[k].gameObject.SetActive(false);
			}
		}
	}

	private KItem GetSelectedItem(ulong itemID)
	{
		for (int i = 0; i < this.m_selectedItems.Count; i++)
		{
			KItem kItem = this.m_selectedItems[i];
			if (kItem.m_ID == itemID)
			{
				return kItem;
			}
		}
		return null;
	}

	/// <summary>
	/// Clicking a selected item removes it, and clicking another item adds it, up to three. At the
	/// fourth pick a message box appears and nothing changes. The first pick becomes m_firstItem
	/// and the warehouse is redrawn so that non-matching items turn disabled. When the selection
	/// empties, m_firstItem is cleared and the grid is redrawn again.
	/// </summary>
	private void ToggleSelectItem(KItem item)
	{
		if (this.m_selectedItems.Count == 0)
		{
			this.m_firstItem = item;
			this.UpdateWarehouse();
		}
		if (this.GetSelectedItem(item.m_ID) != null)
		{
			// GetSelectedItem matches by ID, but Remove deletes this exact item from the list.
			this.m_selectedItems.Remove(item);
		}
		else
		{
			int maxCount = 3;
			if (maxCount == this.m_selectedItems.Count)
			{
				KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(eMASSEGE_TYPE.OK, KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(200), KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(10), null, null, false);
				return;
			}
			this.m_selectedItems.Add(item);
		}
		if (this.m_selectedItems.Count == 0)
		{
			this.m_firstItem = null;
			this.UpdateWarehouse();
		}
		// The mix button appears only when the selection holds exactly three items.
		if (this.m_selectedItems.Count == 3)
		{
			this.m_goBtnMix.SetActive(true);
		}
		else
		{
			this.m_goBtnMix.SetActive(false);
		}
		this.UpdateMixSlot();
		KMonoSingletonGeneratable<KSoundManager>.Instance.PlaySoundFx("kfx_equip_0001");
	}

	/// <summary>
	/// Hides all three mix cells, then fills one cell per selected item, in the order they were
	/// picked.
	/// </summary>
	private void UpdateMixSlot()
	{
		for (int i = 0; i < this.m_mixItemBtns.Count; i++)
		{
			this.m_mixItemBtns[i].gameObject.SetActive(false);
		}
		for (int j = 0; j < this.m_selectedItems.Count; j++)
		{
			KItem kItem = this.m_selectedItems[j];
			KItemButton kItemButton = this.m_mixItemBtns[j];
			kItemButton.SetItem(kItem);
			kItemButton.gameObject.SetActive(true);
		}
	}

	private bool IsSelectedItem(KItem item)
	{
		KItem selectedItem = this.GetSelectedItem(item.m_ID);
		return !(null == selectedItem);
	}

	public void OnClickMenuTab(GameObject go)
	{
		eCUBE_MANU manu = (eCUBE_MANU)Enum.Parse(typeof(eCUBE_MANU), go.name);
		this.SetMenu(manu);
	}

	public void OnClickTab(GameObject go)
	{
		eITEM_CATEGORY category = (eITEM_CATEGORY)Enum.Parse(typeof(eITEM_CATEGORY), go.name);
		this.SetCategory(category);
	}

	public void OnClickWarehouseItem(GameObject go)
	{
		KItemButton component = go.GetComponent<KItemButton>();
		KItem item = component.m_item;
		KMonoSingletonGeneratable<KSoundManager>.Instance.PlaySoundFx("kfx_menu_click_0001");
		// In item mix, disabled cells are ignored. In rune mix, a rune goes into the rune queue,
		// and any other enabled non-consumable becomes the target item.
		switch (this.m_manu)
		{
		case eCUBE_MANU.ITEM_MIX:
			if (!component.IsBlock())
			{
				this.ToggleSelectItem(item);
				component.SetActiveSelected(this.IsSelectedItem(item));
			}
			break;
		case eCUBE_MANU.RUNE_ITEM_MIX:
			if (KMonoSingletonGeneratable<KMy>.Instance.User.IsRuneItem(item))
			{
				this.AddMixRune(item);
			}
			else if (item.GetCategory() != eITEM_CATEGORY.CONSUMABLE && !component.GetDisiableButton())
			{
				this.m_selectedRuneItem = item;
			}
			this.UpdateEquipRuneSlot();
			break;
		}
	}

	/// <summary>
	/// Takes a snapshot of the user's rune stacks as (index, count) pairs. IsHaveItem spends these
	/// counts, so they track how many runes are still free to queue.
	/// </summary>
	private void GeneratorHaveRuneInfos()
	{
		this.m_haveRuneInfos.Clear();
		for (int i = 0; i < KMonoSingletonGeneratable<KMy>.Instance.User.m_runes.Count; i++)
		{
			KItem kItem = KMonoSingletonGeneratable<KMy>.Instance.User.m_runes[i];
			KRuneInfo item = new KRuneInfo
			{
				m_index = kItem.m_index,
				m_count = (int)kItem.m_count
			};
			this.m_haveRuneInfos.Add(item);
		}
	}

	/// <summary>
	/// Despite the name, this spends one unit of the first stack with the given index and a count
	/// above zero. Example: owning 2 of an index lets two calls succeed (2 → 1 → 0), and the third
	/// returns false.
	/// </summary>
	private bool IsHaveItem(int itemIdx)
	{
		for (int i = 0; i < this.m_haveRuneInfos.Count; i++)
		{
			KRuneInfo kRuneInfo = this.m_haveRuneInfos[i];
			if (!(kRuneInfo == null))
			{
				if (kRuneInfo.m_index == itemIdx && kRuneInfo.m_count > 0)
				{
					kRuneInfo.m_count--;
					return true;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// Queues a rune only while fewer than 8 are queued and an unspent copy is left. Past either
	/// limit, the click does nothing.
	/// </summary>
	private void AddMixRune(KItem item)
	{
		if (this.m_mixRunes.Count >= 8)
		{
			return;
		}
		if (this.IsHaveItem(item.m_index))
		{
			this.m_mixRunes.Add(item);
		}
	}

	public void OnClickSlotTab(GameObject go)
	{
		this.m_page = int.Parse(go.name);
		this.UpdateWarehouse();
	}

	public void OnClickMix(GameObject go)
	{
		// Input stays blocked from here until CoMixItemEnd finishes, which needs SetMixItemID to
		// be called with the result.
		KMonoSingletonGeneratable<KGUI>.Instance.SetBlockUIInput(true);
		// The coroutine is started by name, so the string must match the method name exactly.
		base.StartCoroutine("CoMixItem");
	}

	public void OnClickResetRuneItemMix(GameObject go)
	{
		this.ClearRuneMixItem();
		this.UpdateEquipRuneSlot();
	}

	/// <summary>
	/// Resetting either mix also rebuilds the rune counts. Runes still queued stay spent, so only
	/// clearing the rune mix makes them available again.
	/// </summary>
	public void ClearMixItem()
	{
		this.m_firstItem = null;
		this.m_selectedItems.Clear();
		this.GeneratorHaveRuneInfos();
		// Spends the counts of the runes still queued again, so the fresh snapshot does not offer
		// them twice.
		for (int i = 0; i < this.m_mixRunes.Count; i++)
		{
			this.IsHaveItem(this.m_mixRunes[i].m_index);
		}
	}

	/// <summary>
	/// Drops the target and the rune queue and restores the full rune counts from the user's data.
	/// </summary>
	public void ClearRuneMixItem()
	{
		this.m_selectedRuneItem = null;
		this.m_mixRunes.Clear();
		this.GeneratorHaveRuneInfos();
	}

	public void OnClickMainItem(GameObject go)
	{
		if (this.m_selectedRuneItem == null)
		{
			return;
		}
		KMonoSingletonGeneratable<KGUI>.Instance.CreateUIItem();
		KMonoSingletonGeneratable<KGUI>.Instance.ItemWindow.VisibleSelectItem(this.m_selectedRuneItem);
	}

	/// <summary>
	/// Requires a target item and at least 4 queued runes, and shows a separate message for each
	/// case. After the user confirms, it sends the target's ID together with the rune item indices,
	/// not the rune IDs.
	/// </summary>
	public void OnClickRuneItemMix(GameObject go)
	{
		if (this.m_selectedRuneItem == null)
		{
			KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(eMASSEGE_TYPE.OK, KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(200), KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(11), null, null, false);
			return;
		}
		if (this.m_mixRunes.Count < 4)
		{
			KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(eMASSEGE_TYPE.OK, KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(200), KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(12), null, null, false);
			return;
		}
		KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(eMASSEGE_TYPE.OK_CANCEL, KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(200), KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(13), delegate(GameObject sender)
		{
			List<int> list = new List<int>();
			for (int i = 0; i < this.m_mixRunes.Count; i++)
			{
				list.Add(this.m_mixRunes[i].m_index);
			}
			KMonoSingletonGeneratable<KNetwork>.Instance.REQ_COMBINATION_RUNE_ITEM(this.m_selectedRuneItem.m_ID, list);
		}, null, false);
	}

	public void OnClickHint(GameObject go)
	{
		KMonoSingletonGeneratable<KGUI>.Instance.CreateWindow("root runeitem_hint");
	}

	private void OnClickHelpMix(GameObject go)
	{
		KMonoSingletonGeneratable<KGUI>.Instance.CreateTutorialCubeMix();
	}

	private void OnClickHelpRuneItem(GameObject go)
	{
		KMonoSingletonGeneratable<KGUI>.Instance.CreateTutorialRuneItem();
	}

	/// <summary>
	/// Plays the start sound and restarts the three slide-in tweens, then waits one second before
	/// sending the IDs of the selected items to the server.
	/// </summary>
	private IEnumerator CoMixItem()
	{
		KMonoSingletonGeneratable<KSoundManager>.Instance.PlaySoundFx("kfx_ui_cube_begin");
		for (int i = 0; i < this.m_mixTweens.Length; i++)
		{
			this.m_mixTweens[i].ResetToBeginning();
			this.m_mixTweens[i].enabled = true;
		}
		yield return new WaitForSeconds(1f);
		List<ulong> itemIDs = new List<ulong>();
		for (int j = 0; j < this.m_selectedItems.Count; j++)
		{
			KItem kItem = this.m_selectedItems[j];
			itemIDs.Add(kItem.m_ID);
		}
		KMonoSingletonGeneratable<KNetwork>.Instance.REQ_CUBE(itemIDs);
	}

	/// <summary>
	/// The selection is cleared before the result animation, so the UpdateMixSlot call in
	/// CoMixItemEnd hides all input cells. The result item is looked up by ID in the user's items.
	/// </summary>
	public void SetMixItemID(ulong itemID)
	{
		this.ClearMixItem();
		this.m_mixItemBtn.SetItem(KMonoSingletonGeneratable<KMy>.Instance.User.GetItemByItemID(itemID));
		base.StartCoroutine("CoMixItemEnd");
	}

	/// <summary>
	/// Shows the result cell with scale and alpha tweens. After one second it resets the effects,
	/// unblocks input, reloads the current category so consumed and new items show up, and opens
	/// the item window on the result.
	/// </summary>
	private IEnumerator CoMixItemEnd()
	{
		KMonoSingletonGeneratable<KSoundManager>.Instance.PlaySoundFx("kfx_ui_cube_result");
		this.m_goBtnMix.SetActive(false);
		for (int i = 0; i < this.m_mixItemBtns.Count; i++)
		{
			this.m_mixItemBtns[i].gameObject.SetActive(false);
		}
		this.m_goMixResult.SetActive(true);
		TweenScale ts = this.m_goMixResult.GetComponent<TweenScale>();
		ts.ResetToBeginning();
		ts.enabled = true;
		TweenAlpha ta = this.m_goMixResult.GetComponent<TweenAlpha>();
		ta.ResetToBeginning();
		ta.enabled = true;
		yield return new WaitForSeconds(1f);
		this.ResetFx();
		KMonoSingletonGeneratable<KGUI>.Instance.SetBlockUIInput(false);
		this.UpdateMixSlot();
		this.SetCategory(this.m_currentCategory);
		KMonoSingletonGeneratable<KGUI>.Instance.CreateUIItem();
		KMonoSingletonGeneratable<KGUI>.Instance.ItemWindow.VisibleItem(this.m_mixItemBtn.m_item);
	}

	/// <summary>
	/// Rewinds the slide-in tweens so the next mix starts from the beginning position, and hides
	/// the result cell.
	/// </summary>
	private void ResetFx()
	{
		for (int i = 0; i < this.m_mixTweens.Length; i++)
		{
			this.m_mixTweens[i].ResetToBeginning();
		}
		this.m_goMixResult.SetActive(false);
	}

	private GameObject m_goBgItem;

	private GameObject m_goBgRune;

	private GameObject m_goItemCountSlot;

	private GameObject m_goWarehouseSlot;

	private GameObject m_goHelpMix;

	private GameObject m_goHelpRuneItem;

	private UIToggle[] m_manuTabs = new UIToggle[3];

	private GameObject m_goitemMix;

	private GameObject m_goRuneItemMix;

	private GameObject m_goRuneItemBook;

	private UIGrid m_gridRuneItemBook;

	/// <summary>
	/// The rune-mix target item. It is sent by ID in the combination request, and OnClickMainItem
	/// opens it in the item window.
	/// </summary>
	private KItem m_selectedRuneItem;

	private List<KItem> m_runeItems = new List<KItem>();

	private List<KItemButton> m_equipItemBtns = new List<KItemButton>();

	/// <summary>
	/// Runes queued for the rune mix, at most 8. The same rune can appear more than once if enough
	/// copies are owned.
	/// </summary>
	private List<KItem> m_mixRunes = new List<KItem>();

	private GameObject m_goSlotTab;

	private UIButton[] m_tabs = new UIButton[5];

	private UIButton[] m_slotTabs = new UIButton[DEFINE.WAREHOUSE_MAX_COUNT];

	private KItemButton m_mainItemBtn;

	private TweenPosition[] m_mixTweens = new TweenPosition[3];

	private GameObject m_goBtnMix;

	private GameObject m_goMixResult;

	private KItemButton m_mixItemBtn;

	/// <summary>
	/// The first item picked for an item mix. Its class and type restrict which other warehouse
	/// items can be picked.
	/// </summary>
	private KItem m_firstItem;

	private UILabel m_slotCount;

	private List<GameObject> m_runeStorageSlot = new List<GameObject>();

	private List<GameObject> m_warehouseSlots = new List<GameObject>();

	private List<KItemButton> m_warehouseItemBtns = new List<KItemButton>();

	private List<KItem> m_selectedItems = new List<KItem>();

	private List<KItemButton> m_mixItemBtns = new List<KItemButton>();

	/// <summary>
	/// 1-based warehouse page, set from the clicked page tab's name.
	/// </summary>
	private int m_page = 1;

	private eCUBE_MANU m_manu;

	private eITEM_CATEGORY m_currentCategory = eITEM_CATEGORY.NONE;

	private List<KItem> m_sortWarehouseItems = new List<KItem>();

	/// <summary>
	/// Remaining unqueued count per owned rune stack, refilled by GeneratorHaveRuneInfos and spent
	/// by IsHaveItem.
	/// </summary>
	private List<KRuneInfo> m_haveRuneInfos = new List<KRuneInfo>();

	private bool m_isFirst;
}
