/*
 * Drives the bag window. Init builds one item cell and one lock/buy overlay for each slot up to
 * DEFINE.INVENTORY_SLOT_MAX_COUNT. UpdateWindow repaints them from KMy's ChampInfo inventory and
 * bag slot count. Clicking a cell toggles its entry in m_selectedItems, keyed by item m_ID. The
 * sell, extract and warehouse buttons turn that selection into a list of IDs sent through
 * KNetwork. UpdateWindow never touches the selection, while ClearAllSelectedItem resets the
 * dictionary and the selection marks together; Init must run before UpdateWindow because it fills
 * the cell and overlay lists.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class KInventoryWindow : KWindow
{
    /// <summary>
    /// Shows items over bag slots, for example "12/20" for 12 items in a 20-slot bag.
    /// </summary>
    private UILabel                 m_labInventorySlotCount = null;
    /// <summary>
    /// Parallel lists indexed by slot: entry i of each belongs to the child named i under
    /// bag_slots, so UpdateWindow reaches a cell and its overlay with the same index.
    /// </summary>
    private List<KItemButton>       m_inventoryItemBtns = new List<KItemButton>();
    private List<GameObject>        m_inventorySlots = new List<GameObject>();
    /// <summary>
    /// Selected items keyed by m_ID; a key is added on select and removed on deselect, so Count is
    /// the number of distinct selected items.
    /// </summary>
    private Dictionary<ulong, KItem>  m_selectedItems = new Dictionary<ulong, KItem>();

    public override bool Init()
    {
        base.Init();

        // Each action button is found by child name, and its onClick is assigned rather than
        // appended, so running Init again rebinds instead of stacking handlers.
        UIButton btn = KUtil.FindComponentByName<UIButton>(gameObject, "btn_put_warehouse");
        UIEventListener.Get(btn.gameObject).onClick     = OnClickPutWarehouse;

        btn = KUtil.FindComponentByName<UIButton>(gameObject, "btn_select_all");
        UIEventListener.Get(btn.gameObject).onClick     = OnClickSelectAll;

        btn = KUtil.FindComponentByName<UIButton>(gameObject, "btn_cell");
        UIEventListener.Get(btn.gameObject).onClick     = OnClickSell;

        btn = KUtil.FindComponentByName<UIButton>(gameObject, "btn_extract");
        UIEventListener.Get(btn.gameObject).onClick     = OnClickExtract;

        m_labInventorySlotCount = KUtil.FindComponentByName<UILabel>(gameObject, "bag_slot_count");

        GameObject inventorySlots = KUtil.FindGameObjectByName(this.gameObject, "bag_slots", true);
        for (int i = 0; i < DEFINE.INVENTORY_SLOT_MAX_COUNT; i++)
        {
            // Slot children are named by their index: "0", "1" and so on.
            GameObject slot = KUtil.FindGameObjectByName(inventorySlots, i.ToString(), true);

            // Every slot gets an item cell whether or not it is unlocked; UpdateWindow decides
            // what is visible.
            GameObject uiItem = KMonoSingletonGeneratable<KResourceManager>.Instance.GetClone("gui/cell_item");
            KItemButton item = uiItem.AddComponent<KItemButton>();
            item.Init();
            m_inventoryItemBtns.Add(item);
            KUtil.AttachNodeIdentity(slot, uiItem);
            UIEventListener.Get(uiItem).onClick   = OnClickInventoryItem;

            // The overlay carries the lock sprite and the buy button; the buy button opens the
            // slot purchase UI.
            GameObject slotLock = KMonoSingletonGeneratable<KResourceManager>.Instance.GetClone("gui/cell_bag_slot");            
            KUtil.AttachNodeIdentity(slot, slotLock);

            GameObject btn_buy = KUtil.FindGameObjectByName(slotLock, "btn_buy", true);
            UIEventListener.Get(btn_buy).onClick = OnClickBuyInventorySlot;
            m_inventorySlots.Add(slotLock);

            uiItem.SetActive(true);
        }
        return true;
    }

    public override void Complete()
    {
        // The tutorial step is advanced from a coroutine started by its method name.
        base.StartCoroutine("CoCheckTutorial");
    }

    IEnumerator CoCheckTutorial()
    {
        // Yields once, so NextStep runs on the next frame rather than inside Complete.
        yield return null;
        KMonoSingletonGeneratable<KTutorialManager>.Instance.NextStep();
    }

    public override void UpdateWindow()
    {
        int itemCount = KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_inventory.Count;
        m_labInventorySlotCount.text = KString.Format("{0}/{1}", itemCount, KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_bagSlotCount);
        // Picks each slot's overlay by comparing its index with the bag slot count. With 20 slots,
        // indices 0 to 19 hide the overlay because they are usable, index 20 shows the buy button,
        // and 21 upward show the lock. Each cell is hidden first and shown again below only if an
        // item fills it.
        for (int bagIndex = 0; bagIndex < m_inventoryItemBtns.Count; bagIndex++)
        {
            m_inventoryItemBtns[bagIndex].gameObject.SetActive(false);
            if (bagIndex > KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_bagSlotCount)
            {
                m_inventorySlots[bagIndex].SetActive(true);

                GameObject locked   = KUtil.FindGameObjectByName(m_inventorySlots[bagIndex], "lock");
                GameObject unlock   = KUtil.FindGameObjectByName(m_inventorySlots[bagIndex], "btn_buy");
                locked.SetActive(true);
                unlock.SetActive(false);
            }
            else if (bagIndex == KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_bagSlotCount)
            {
                m_inventorySlots[bagIndex].SetActive(true);

                GameObject locked   = KUtil.FindGameObjectByName(m_inventorySlots[bagIndex], "lock");
                GameObject unlock   = KUtil.FindGameObjectByName(m_inventorySlots[bagIndex], "btn_buy");
                locked.SetActive(false);
                unlock.SetActive(true);
            }
            else
            {
                m_inventorySlots[bagIndex].SetActive(false);
            }
        }        

        // Items fill cells in inventory order, so item i always lands in cell i. The inventory
        // count must not exceed the number of cells, which is the slot maximum. Naming each cell
        // item_i keeps the names unique per index.
        for (int itemIdex = 0; itemIdex < KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_inventory.Count; itemIdex++)
        {
            KItem item          = KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_inventory[itemIdex];
            KItemButton uiItem  = m_inventoryItemBtns[itemIdex];
            uiItem.SetItem(item);
            uiItem.gameObject.SetActive(true);
            uiItem.gameObject.name = KString.Format("item_{0}", itemIdex);
        }
    }

    public void ClearAllSelectedItem()
    {
        // Empties the dictionary and every cell's selection mark in the same call, keeping the two
        // in step.
        m_selectedItems.Clear();

        for (int i = 0; i < m_inventoryItemBtns.Count; ++i)
        {
            KItemButton item    = m_inventoryItemBtns[i];
            if (null == item)
            {
                continue;
            }

            item.SetActiveSelected(false);
        }
    }

    public void OnClickSelectAll(GameObject go)
    {
        // Works as a toggle: when every inventory item is already selected, for example 5 of 5,
        // the click deselects all; otherwise it selects all.
        bool bActive    = true;
        if (m_selectedItems.Count == KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_inventory.Count)
        {
            bActive     = false;
        }

        m_selectedItems.Clear();
        for (int i = 0; i < m_inventoryItemBtns.Count; ++i)
        {
            KItemButton item    = m_inventoryItemBtns[i];
            // Hidden cells and cells with no item are skipped, so only cells filled by the last
            // UpdateWindow can be selected.
            if (!item.gameObject.activeSelf || null == item.m_item)
            {
                continue;
            }

            item.SetActiveSelected(bActive);

            if (true == bActive)
            {
                // Dictionary.Add throws on a repeated key, so item IDs must be unique within the
                // inventory.
                m_selectedItems.Add(item.m_item.m_ID, item.m_item);
            }
        }

        KMonoSingletonGeneratable<KSoundManager>.Instance.PlaySoundFx("kfx_menu_click_0001");
    }

    public void OnClickExtract(GameObject go)
    {
        // With nothing selected, an OK box with text 22 is shown and no request is made.
        if (1 > m_selectedItems.Count)
        {
            KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(eMASSEGE_TYPE.OK, KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(200), KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(22), null, null, false);
            return;
        }

        KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(eMASSEGE_TYPE.OK_CANCEL, KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(200), KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(23),
            (GameObject) => 
            {
                // On confirm, dragon eggs and consumables are dropped before the request.
                // Selecting one weapon, one consumable and one egg sends a single ID.
                List<ulong> items = new List<ulong>();
                foreach (KeyValuePair<ulong, KItem> pair in m_selectedItems)
                {
                    KItem item  = pair.Value;
                    if (item.m_index == DEFINE.DRAGON_EGG_ITEM_INDEX)
                    {
                        continue;
                    }

                    if (eITEM_TYPE.CONSUMABLE == item.m_type)
                    {
                        continue;
                    }
                    items.Add(item.m_ID);
                }

                // When every selected item was filtered out, no request goes out. Instead the
                // window, reached through KGUI rather than this, has its selection cleared and is
                // redrawn, and it is popped if the inventory is empty.
                if (0 < items.Count)
                {
                    KMonoSingletonGeneratable<KNetwork>.Instance.REQ_ITEM_EXTRACT(items);
                }
                else if (null != KMonoSingletonGeneratable<KGUI>.Instance.InventoryWindow)
                {
                    KMonoSingletonGeneratable<KGUI>.Instance.InventoryWindow.ClearAllSelectedItem();
                    KMonoSingletonGeneratable<KGUI>.Instance.InventoryWindow.UpdateWindow();
                    if (1 > KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_inventory.Count)
                    {
                        KMonoSingletonGeneratable<KGUI>.Instance.PopWindow(KMonoSingletonGeneratable<KGUI>.Instance.InventoryWindow);
                    }
                }
            }, null, false);
    }

    public void OnClickSell(GameObject go)
    {
        if (1 > m_selectedItems.Count)
        {
            KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(eMASSEGE_TYPE.OK, KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(200), KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(22), null, null, false);
            return;
        }

        KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(eMASSEGE_TYPE.OK_CANCEL, KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(200), KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(24),
            (GameObject) => {
                // Same filter as extract: dragon eggs and consumables are never put into a sell
                // request.
                List<ulong> items = new List<ulong>();
                foreach (KeyValuePair<ulong, KItem> pair in m_selectedItems)
                {
                    KItem item  = pair.Value;
                    if (item.m_index == DEFINE.DRAGON_EGG_ITEM_INDEX)
                    {
                        continue;
                    }

                    if (eITEM_TYPE.CONSUMABLE == item.m_type)
                    {
                        continue;
                    }
                    items.Add(item.m_ID);
                }

                if (0 < items.Count)
                {
                    // Only item IDs go to the server; the local selection is left as it is here.
                    KMonoSingletonGeneratable<KNetwork>.Instance.REQ_ITEM_SELL(items);
                }
                else if (null != KMonoSingletonGeneratable<KGUI>.Instance.InventoryWindow)
                {
                    KMonoSingletonGeneratable<KGUI>.Instance.InventoryWindow.ClearAllSelectedItem();
                    KMonoSingletonGeneratable<KGUI>.Instance.InventoryWindow.UpdateWindow();
                    if (1 > KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_inventory.Count)
                    {
                        KMonoSingletonGeneratable<KGUI>.Instance.PopWindow(KMonoSingletonGeneratable<KGUI>.Instance.InventoryWindow);
                    }
                }
            }, null, false);
    }

    public void OnClickPutWarehouse(GameObject go)
    {
        if (1 > m_selectedItems.Count)
        {
            KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(eMASSEGE_TYPE.OK, KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(200), KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(22), null, null, false);
            return;
        }

        // Warehouse space is checked before sending. No free slot shows text 25; too few shows
        // text 26 with the shortage, so 5 selected with 3 free gives 2.
        int remain = KMonoSingletonGeneratable<KMy>.Instance.User.GetRemainSlot();
        if (1 > remain)
        {
            KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(eMASSEGE_TYPE.OK, KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(200), KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(25), null, null, false);
            return;
        }

        if (remain < m_selectedItems.Count)
        {
            int shortage    = m_selectedItems.Count - remain;
            KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(eMASSEGE_TYPE.OK, KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(200), KString.Format(KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(26), shortage), null, null, false);
            return;
        }

        // Unlike sell and extract, no item type is filtered out; every selected ID is sent.
        List<ulong> items = new List<ulong>();
        foreach (KeyValuePair<ulong, KItem> pair in m_selectedItems)
        {
            KItem item  = pair.Value;
            items.Add(item.m_ID);
        }

        KMonoSingletonGeneratable<KNetwork>.Instance.REQ_MOVE_WAREHOUSE(items);
    }

    public void OnClickInventoryItem(GameObject go)
    {
        // The clicked cell's current item decides the toggle: a selected ID is unmarked and
        // removed, and any other is marked and added.
        KItemButton pushedItem  = go.GetComponent<KItemButton>();
        KItem item              = pushedItem.m_item;
        KItem outItem           = null;

        if (m_selectedItems.TryGetValue(item.m_ID, out outItem))
        {
            pushedItem.SetActiveSelected(false);
            m_selectedItems.Remove(item.m_ID);
        }
        else
        {
            pushedItem.SetActiveSelected(true);
            m_selectedItems.Add(item.m_ID, item);
        }

        KMonoSingletonGeneratable<KSoundManager>.Instance.PlaySoundFx("kfx_menu_click_0001");
    }

    public void OnClickBuyInventorySlot(GameObject go)
    {
        KMonoSingletonGeneratable<KGUI>.Instance.CreateUIBuySlot();
    }
}
