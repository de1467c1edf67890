/*
 * Builds and drives a rune window. Init finds widgets by name, clones item cells into the
 * warehouse and slot anchors, and wires click handlers. It then opens page 1 through SetRunePage,
 * which clears the pending mix list and calls UpdateWindow to redraw tabs, warehouse and buttons.
 * Warehouse clicks collect rune items into m_mixRunes; the mix, clear and destroy buttons either
 * empty that list or send it, with m_runePage, as a network request. Page tabs and buy buttons
 * carry their numbers in their GameObject names, which the click handlers parse back, and every
 * redraw reads the KMy user singleton directly.
 */
using UnityEngine;
using System.Collections.Generic;

public class KRuneWindow : KWindow
{
	/// <summary>
	/// Currently selected rune page, 1-based as parsed from the tab names "1", "2" and so on; it is
	/// sent with the combination and destroy requests.
	/// </summary>
	int m_runePage;

	/// <summary>
	/// When true, UpdateButton shows only the destroy button and OnClickWarehouseItem refuses to
	/// add runes, showing message 39 instead.
	/// </summary>
	bool m_isCompleteRuneword;

	/// <summary>
	/// One tab per rune page; index i holds the tab named i+1.
	/// </summary>
	UIButton[] m_slotTabs = new UIButton[DEFINE.RUNE_PAGE_MAX_COUNT];
	/// <summary>
	/// One fewer buy button than pages, because index i maps to the object "btn_buy_{i+2}", so no
	/// buy button exists for page 1.
	/// </summary>
	UIButton[] m_buyBtns = new UIButton[ DEFINE.RUNE_PAGE_MAX_COUNT - 1];
	UILabel m_labRuneword;
    UILabel m_labOptionDesc;

	UILabel m_runeCount;
	
	/// <summary>
	/// Copy of the user's runes sorted by m_index, rebuilt by SortRune on every warehouse redraw;
	/// entry i feeds warehouse cell i.
	/// </summary>
	List<KItem> m_runeItems = new List<KItem>();
	List<KItemButton> m_warehouseItemBtns = new List<KItemButton>();
	List<KItemButton> m_equipItemBtns = new List<KItemButton>();

	UIButton m_btnRuneMix;
	UIButton m_btnRunewordClear;
	UIButton m_btnRunewordDestroy;

	GameObject m_goRunewordSlot;
	/// <summary>
	/// Runes chosen for the next combination, in click order; the same KItem may appear more than
	/// once, up to its m_count, and at most 8 entries are accepted.
	/// </summary>
	List<KItem> m_mixRunes = new List<KItem>();

	public KRuneWindow()
	{
	}

	public override bool Init ()
	{
		base.Init();
		m_labRuneword = KUtil.FindComponentByName<UILabel>(base.gameObject, "runeword");
        m_labOptionDesc = KUtil.FindComponentByName<UILabel>(base.gameObject, "option_desc");
   
		GameObject go = KUtil.FindGameObjectByName(base.gameObject, "runepage_tab");
		for(int i = 0 ; i < DEFINE.RUNE_PAGE_MAX_COUNT ; ++i)
		{
			int j = i + 1;
			m_slotTabs[i] = KUtil.FindComponentByName<UIButton>(go,j.ToString());
			// Each tab reports its own GameObject, whose name OnClickRunepage parses as the page
			// number.
			UIEventListener.Get(m_slotTabs[i].gameObject).onClick = OnClickRunepage;
		}

		for(int i = 0 ; i < DEFINE.RUNE_PAGE_MAX_COUNT -1 ; ++i)
		{
			int j = i + 2;
			m_buyBtns[i] = KUtil.FindComponentByName<UIButton>(go,KString.Format("btn_buy_{0}",j));
			// The button is renamed to a number so OnClickBuyRunepage can parse it as the slot
			// shop id: i = 0 gives 2001 + 0 + 100 = 2101, and i = 1 gives 2102.
			m_buyBtns[i].name = KString.Format("{0}",2001+i+100);
			UIEventListener.Get(m_buyBtns[i].gameObject).onClick = OnClickBuyRunepage;
		}

        GameObject pos_rune_storage = KUtil.FindGameObjectByName(base.gameObject, "pos_rune_storage");
		// The anchors under "pos_rune_storage" are named from "0" upward, zero-based unlike the
		// tabs; each gets one cloned cell kept in m_warehouseItemBtns.
		for(int i = 0 ; i < DEFINE.RUNE_SLOT_MAX_COUNT ; ++i)
		{
			GameObject empty = KUtil.FindGameObjectByName(pos_rune_storage,i.ToString());
			GameObject item = KMonoSingletonGeneratable<KResourceManager>.Instance.GetClone("gui/cell_item");
	
			KItemButton itemBtn = item.AddComponent<KItemButton>();
			itemBtn.Init();
			m_warehouseItemBtns.Add(itemBtn);
			
			KUtil.AttachNodeIdentity(empty,item);
			UIEventListener.Get(item).onClick = OnClickWarehouseItem;
			item.SetActive(true);
		}

		m_runeCount = KUtil.FindComponentByName<UILabel>(base.gameObject, "slot_count");


		GameObject pos_rune_slot = KUtil.FindGameObjectByName(base.gameObject, "rune_slot");
		m_goRunewordSlot = pos_rune_slot;
		// Eight slot cells under "rune_slot", named "1" to "8", matching the cap of 8 in
		// OnClickWarehouseItem; these cells get no click handler.
		for(int i = 0 ; i < 8 ; ++i)
		{
			int j = i + 1;
            GameObject empty = KUtil.FindGameObjectByName(pos_rune_slot, j.ToString());
			GameObject item = KMonoSingletonGeneratable< KResourceManager>.Instance.GetClone("gui/cell_item");

			KItemButton itemBtn = item.AddComponent<KItemButton>();
			itemBtn.Init();
			m_equipItemBtns.Add(itemBtn);
			
			KUtil.AttachNodeIdentity(empty,item);
			item.SetActive(true);
		}	

		m_btnRuneMix = KUtil.FindComponentByName<UIButton>(base.gameObject, "btn_mix");
		m_btnRunewordClear = KUtil.FindComponentByName<UIButton>(base.gameObject, "btn_clear");
		m_btnRunewordDestroy = KUtil.FindComponentByName<UIButton>(base.gameObject, "btn_destroy");
		
		UIEventListener.Get(m_btnRuneMix.gameObject).onClick = OnClickRunewordMix;
		UIEventListener.Get(m_btnRunewordClear.gameObject).onClick = OnClickRuneMixClear;
		UIEventListener.Get(m_btnRunewordDestroy.gameObject).onClick = OnClickRunewordDestory;
		
		// Must come after all lookups above, because UpdateWindow touches every widget found in
		// Init.
		SetRunePage(1);

		return true;
	}

	public override void UpdateWindow ()
	{
		UpdateRunepage();
		UpdateWarehouse();
		UpdateEquip();
		UpdateButton();
		UpdateOption();
	}

    void UpdateOption()
    {
    }

	void UpdateButton()
	{
		if(m_isCompleteRuneword == true)
		{
			m_btnRunewordDestroy.gameObject.SetActive(true);
			m_btnRunewordClear.gameObject.SetActive(false);
			m_btnRuneMix.gameObject.SetActive(false);
		}
		else
		{
			m_btnRunewordDestroy.gameObject.SetActive(false);
			m_btnRunewordClear.gameObject.SetActive(true);
			m_btnRuneMix.gameObject.SetActive(true);
		}
	}

	void UpdateRunepage()
	{
		// Tab i is shown when i < m_runePageCount; with a count of 2, tabs 0 and 1 (pages 1 and 2)
		// show.
		for(int i = 0 ; i < m_slotTabs.Length ; ++i)
		{
			if(i < KMonoSingletonGeneratable< KMy>.Instance.User.m_runePageCount)
			{
				m_slotTabs[i].gameObject.SetActive(true);
			}
			else
			{
				m_slotTabs[i].gameObject.SetActive(false);
			}
		}

		// Shows just the buy button for the next page: with m_runePageCount 2, j == 3 matches i =
		// 1, the "btn_buy_3" button. When the count reaches RUNE_PAGE_MAX_COUNT, no j matches and
		// every buy button is hidden.
		for(int i = 0 ; i < m_buyBtns.Length ; ++i)
		{
			int j = i + 2;
			if(j == KMonoSingletonGeneratable< KMy>.Instance.User.m_runePageCount + 1)
			{
				m_buyBtns[i].gameObject.SetActive(true);
			}
			else
			{
				m_buyBtns[i].gameObject.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Copies the user's rune list so sorting leaves the user's own list in its order, then sorts
	/// the copy ascending by m_index.
	/// </summary>
	void SortRune()
	{
		m_runeItems.Clear();
		for(int i = 0 ; i < KMonoSingletonGeneratable< KMy>.Instance.User.m_runes.Count ; ++i)
		{
			KItem item = KMonoSingletonGeneratable< KMy>.Instance.User.m_runes[i];
			m_runeItems.Add(item);
		}

		m_runeItems.Sort((KItem a, KItem b)=>
		{
			return a.m_index.CompareTo(b.m_index);
		});
	}
	
	public void UpdateWarehouse()
	{
		SortRune();

		// Hides every cell first so cells left from a longer earlier list do not stay visible.
		for(int i = 0 ; i < m_warehouseItemBtns.Count ; ++i)
		{
			m_warehouseItemBtns[i].gameObject.SetActive(false);
		}

		// Precondition: the user's rune count must not exceed the number of warehouse cells, or
		// indexing m_warehouseItemBtns goes out of range.
		for(int i = 0 ; i < m_runeItems.Count ; ++i)
		{
			KItem item = m_runeItems[i];
			KItemButton itemBtn = m_warehouseItemBtns[i];
			itemBtn.SetItem(item);
			itemBtn.gameObject.SetActive(true);
			itemBtn.SetDisable(false);
		}

		// Shows the number of rune entries, not the sum of their m_count values.
		m_runeCount.text = KString.Format("{0}",m_runeItems.Count);
	}

	void UpdateEquip()
	{
	}

	/// <summary>
	/// Changing page discards any half-built mix before redrawing.
	/// </summary>
	void SetRunePage(int page)
	{
		m_runePage = page;
		m_mixRunes.Clear();
		UpdateWindow();
	}

	void OnClickRunepage(GameObject go)
	{
		int page = int.Parse(go.name);
		SetRunePage(page);
	}

	/// <summary>
	/// The parsed name is the slot shop id set in Init, for example 2101, used to look up the
	/// price.
	/// </summary>
	void OnClickBuyRunepage(GameObject go)
	{
		int page = int.Parse(go.name);
		KSlotShopData data = KMonoSingletonGeneratable<KDataManager>.Instance.GetSlotShopData(page);

		// The confirm dialog shows the price; the diamond check runs inside the OK callback, so it
		// compares against the balance at the moment of confirmation, using the data and page
		// captured by the lambda.
		KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBoxEx(eMASSEGE_TYPE.OK_CANCEL, 
		                                                           KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(200),
		                                                           KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(128),
		                                                           "inven_003",
		                                                           data.m_price,
		                                                           (GameObject sender)=>
		                                                           {
																		if(KMonoSingletonGeneratable< KMy>.Instance.User.m_diamond < data.m_price)
																		{
																			KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(eMASSEGE_TYPE.OK, 
																			                                                         KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(200),
																			                                                         KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(6));
																			return;
																		}
																		// The request carries the shop id, for example 2101,
																		// not a page index.
																		KMonoSingletonGeneratable<KNetwork>.Instance.REQ_BUY_RUNEPAGE(page);
		                                                           });
	}

	public void OnClickWarehouseItem(GameObject go)
	{
		if(m_isCompleteRuneword == true)
		{
			KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(eMASSEGE_TYPE.OK, 
			                                                         KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(200),
			                                                         KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(39));
			return;
		}

		KMonoSingletonGeneratable<KSoundManager>.Instance.PlaySoundFx("kfx_menu_click_0001");

		if(m_mixRunes.Count >= 8)
			return;
		
		KItemButton itemBtn = go.GetComponent<KItemButton>();
		KItem item = itemBtn.m_item;
		// A letter goes in no more often than it is owned.
		if(m_mixRunes.FindAll(rune => rune == item).Count >= (int)item.m_count)
			return;
		m_mixRunes.Add(item);
		UpdateEquip();
	}	

	public void OnClickRunewordMix(GameObject go)
	{
		// A combination needs at least 4 runes; with fewer, message 40 is shown and the selection
		// is kept.
		if(m_mixRunes.Count < 4)
		{
			KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(eMASSEGE_TYPE.OK, 
			                                                         KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(200),
			                                                         KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(40));
			return;
		}

		// Only m_index values are sent, in click order, with repeats kept when a rune was added
		// more than once.
		List<int> indexList = new List<int>();
		for(int i = 0 ; i < m_mixRunes.Count ; ++i)
		{
			indexList.Add(m_mixRunes[i].m_index);
		}

		// The selection is emptied before the request is sent.
		m_mixRunes.Clear();
		UpdateEquip();

		KMonoSingletonGeneratable<KNetwork>.Instance.REQ_RUNE_COMBINATION(m_runePage,indexList);
	}

	public void OnClickRuneMixClear(GameObject go)
	{
		m_mixRunes.Clear();
		UpdateEquip();
	}

	public void OnClickRunewordDestory(GameObject go)
	{
		// Destruction asks first; the selection is cleared and the request for the current page
		// sent only when OK is pressed.
		KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(eMASSEGE_TYPE.OK_CANCEL, 
		                                                         KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(200),
		                                                         KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(41), 
		                                                         (GameObject sender)=>
		{
			m_mixRunes.Clear();
			UpdateEquip();
			KMonoSingletonGeneratable<KNetwork>.Instance.REQ_RUNEWORD_DESTROY(m_runePage);
		});
	}
}
