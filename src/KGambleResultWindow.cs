/*
 * Shows the results of a gamble in a grid and lets the player bulk-sell or bulk-extract what was
 * received. Callers fill three lists through the Add methods, then UpdateWindow rebuilds one
 * cloned cell for each entry that still resolves. The sell and extract toggles are two exclusive
 * selection modes. Turning one on clears the selection and shows the rare and legend quick-select
 * buttons. Turning it off sends the selected non-consumable IDs to the network and drops them from
 * the lists. m_selectedItems, keyed by item ID, is the selection that the click handlers and both
 * processing methods share.
 */
using UnityEngine;
using System.Collections.Generic;
using TypeDefine;
using CodeStage.AntiCheat.ObscuredTypes;

public class KGambleResultWindow : KWindow {

    UIGrid m_grid = null;
    UIScrollView m_scrollView = null;
    UIToggle m_tglSell = null;
    UIToggle m_tglExtract = null;
    GameObject m_goSelectBox = null;

    UIButton m_rare = null;
    UIButton m_legend = null;

    /// <summary>
    /// Inventory item IDs from the gamble. Only these get their buttons recorded in
    /// m_selectedItemsBtns, so the rare and legend quick-select reaches them alone.
    /// </summary>
    List<ulong> m_gambleItemIDs = new List<ulong>();
    /// <summary>
    /// Rune bag indexes. Their cells can be clicked and selected by hand but are not tracked for
    /// quick-select.
    /// </summary>
    List<int> m_runeIndexs = new List<int>();
    /// <summary>
    /// Plain index-and-count records. They are shown with their count and have no click handler, so
    /// they can never be selected.
    /// </summary>
    List<W2SimpleItem> m_items = new List<W2SimpleItem>();
    /// <summary>
    /// The current selection, keyed by KItem.m_ID, so one item cannot be held twice.
    /// ToggleSelectItem caps it at 20 entries.
    /// </summary>
    Dictionary<ulong, KItem> m_selectedItems = new Dictionary<ulong, KItem>();
    /// <summary>
    /// Buttons of the inventory cells from the latest rebuild, in grid order. Each
    /// UpdateGambleItems call clears and refills it.
    /// </summary>
    List<KItemButton> m_selectedItemsBtns = new List<KItemButton>();

    /// <summary>
    /// Finds the widgets by name and wires their handlers. The toggles, quick-select buttons and
    /// select box start hidden, and the grid is emptied so only cells built later appear.
    /// </summary>
    public override bool Init()
    {
        base.Init();

        m_grid = KUtil.FindComponentByName<UIGrid>(gameObject, "grid");
        m_scrollView = KUtil.FindComponentByName<UIScrollView>(gameObject, "scroll view");
        NGUITools.DestroyChildren(m_grid.transform);

        m_tglSell = KUtil.FindComponentByName<UIToggle>(gameObject, "tgl_sell");
        EventDelegate.Add(m_tglSell.onChange, OnChangeSell);
        m_tglSell.gameObject.SetActive(false);

        m_tglExtract = KUtil.FindComponentByName<UIToggle>(gameObject, "tgl_extract");
        EventDelegate.Add(m_tglExtract.onChange, OnChangeExtract);
        m_tglExtract.gameObject.SetActive(false);

        m_rare = KUtil.FindComponentByName<UIButton>(gameObject, "btn_Rare");
        UIEventListener.Get(m_rare.gameObject).onClick = OnClickRare;
        m_rare.gameObject.SetActive(false);

        m_legend = KUtil.FindComponentByName<UIButton>(gameObject, "btn_Legend");
        UIEventListener.Get(m_legend.gameObject).onClick = OnClickLegend;
        m_legend.gameObject.SetActive(false);

        m_goSelectBox = KUtil.FindGameObjectByName(gameObject, "screen_fence");
        m_goSelectBox.SetActive(false);

        return true;
    }

    public override void UpdateWindow()
    {
        UpdateGambleItems();
    }

    public void AddGambleItemID(ulong itemID)
    {
        m_gambleItemIDs.Add(itemID);
    }

    public void AddGambleRuneIndex(int index)
    {
        m_runeIndexs.Add(index);
    }

    public void AddGambleItemIndex(W2SimpleItem item)
    {
        m_items.Add(item);
    }

    public void UpdateGambleItems()
    {
        //정규템일 때만 판매/조각 나누기 기능 활성화
        if (2 <= m_gambleItemIDs.Count)
        {
            m_tglSell.gameObject.SetActive(true);
            m_tglExtract.gameObject.SetActive(true);
        }

        // Every call destroys and recreates all cells, so no selection highlight carries over. The
        // toggle handlers clear m_selectedItems before calling this, which keeps the two in step.
        NGUITools.DestroyChildren(m_grid.transform);
        m_selectedItemsBtns.Clear();

        for (int i = 0; i < m_gambleItemIDs.Count; ++i)
        {
            KItem item = KMonoSingletonGeneratable<KMy>.Instance.User.GetItemByItemID(m_gambleItemIDs[i]);
            // An ID that no longer resolves in the user's inventory is skipped but stays in
            // m_gambleItemIDs.
            if (null == item)
            {
                continue;
            }

            GameObject go = KMonoSingletonGeneratable<KResourceManager>.Instance.GetClone("gui/cell_item");
            KItemButton itembtn = go.AddComponent<KItemButton>();
            itembtn.Init();
            itembtn.SetItem(item);
            itembtn.SetVisibleItemCount(false);
            UIEventListener.Get(go).onClick = OnClickItem;

            m_selectedItemsBtns.Add(itembtn);

            KUtil.AttachNodeIdentity(m_grid.gameObject, go);
        }

        for (int i = 0; i < m_runeIndexs.Count; ++i)
        {
            KItem item = KMonoSingletonGeneratable<KMy>.Instance.User.GetRune(m_runeIndexs[i]);
            if (null == item)
            {
                continue;
            }

            GameObject go = KMonoSingletonGeneratable<KResourceManager>.Instance.GetClone("gui/cell_item");
            KItemButton itembtn = go.AddComponent<KItemButton>();
            itembtn.Init();
            itembtn.SetItem(item);
            itembtn.SetVisibleItemCount(false);
            UIEventListener.Get(go).onClick = OnClickItem;

            KUtil.AttachNodeIdentity(m_grid.gameObject, go);
        }

        for (int i = 0; i < m_items.Count; ++i)
        {
            // A new KItem is built from the record with only its index, count and identified flag
            // set. The cell shows the count and gets no click handler.
            KItem item = new KItem();
            item.m_index = (int)m_items[i].m_itemIndex;
            item.m_count = m_items[i].m_itemCount;
            item.m_identify = true;

            GameObject go = KMonoSingletonGeneratable<KResourceManager>.Instance.GetClone("gui/cell_item");
            KItemButton itembtn = go.AddComponent<KItemButton>();
            itembtn.Init();
            itembtn.SetItem(item);
            itembtn.SetVisibleItemCount(true);

            KUtil.AttachNodeIdentity(m_grid.gameObject, go);
        }

        m_grid.Reposition();
    }

    void OnClickItem(GameObject go)
    {
        KMonoSingletonGeneratable<KSoundManager>.Instance.PlaySoundFx("kfx_menu_click_0001");

        KItemButton itembtn = go.GetComponent<KItemButton>();
        KItem item = itembtn.m_item;

        // While either mode is on, a click toggles selection instead of opening the item details.
        // The highlight is then read back from the dictionary, so an add refused at the 20 limit
        // leaves the cell unhighlighted.
        if (m_tglSell.value == true || m_tglExtract.value == true)
        {
            ToggleSelectItem(item);

            itembtn.SetActiveSelected(IsSelectedItem(item));
        }
        else
        {   //인벤, 룬 가방 아이템이 나오면 능력치를 보여준다.
            KMonoSingletonGeneratable<KGUI>.Instance.CreateUIItem();
            KMonoSingletonGeneratable<KGUI>.Instance.ItemWindow.VisibleItem(item);
        }
    }

    void OnChangeSell()
    {
        KMonoSingletonGeneratable<KSoundManager>.Instance.PlaySoundFx("kfx_menu_click_0001");

        if (true == m_tglSell.value)
        {
            // Clearing before flipping the other toggle matters: if that toggle's off handler runs
            // on this change, it finds nothing selected and sends no request. The box and
            // quick-select buttons are shown afterwards, so they end up visible even if that
            // handler hid them.
            ClearAllSelectedItem();

            m_tglExtract.value = false;
            m_goSelectBox.SetActive(true);
            m_rare.gameObject.SetActive(true);
            m_legend.gameObject.SetActive(true);

            UpdateGambleItems();
        }
        else
        {
            // With an item of legend class or higher selected, the sale goes ahead only from the
            // confirmation's OK callback. Cancelling leaves the selection and select box as they
            // were.
            if (true == IsIncludeLegendItem())
            {
                //전설득템 경고창 노출
                KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(eMASSEGE_TYPE.OK_CANCEL
                                                            , KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(200)
                                                            , KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(8)
                                                            , (GameObject sender) => { ProcessSell(); }
                                                            , null);
            }
            else
            {
                ProcessSell();

                m_rare.gameObject.SetActive(false);
                m_legend.gameObject.SetActive(false);
            }
        }
    }

    void OnChangeExtract()
    {
        KMonoSingletonGeneratable<KSoundManager>.Instance.PlaySoundFx("kfx_menu_click_0001");
        if (true == m_tglExtract.value)
        {
            // Same order as in OnChangeSell: clear the selection, turn sell off, then show the
            // selection widgets.
            ClearAllSelectedItem();

            m_tglSell.value = false;
            m_goSelectBox.SetActive(true);
            m_rare.gameObject.SetActive(true);
            m_legend.gameObject.SetActive(true);

            UpdateGambleItems();
        }
        else
        {
            // The same legend confirmation as for selling, with its own message, leading to
            // ProcessExtract.
            if (true == IsIncludeLegendItem())
            {
                //전설득템 경고창 노출
                KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(eMASSEGE_TYPE.OK_CANCEL
                                                            , KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(200)
                                                            , KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(9)
                                                            , (GameObject sender) => { ProcessExtract(); }
                                                            , null);
            }
            else
            {
                ProcessExtract();

                m_rare.gameObject.SetActive(false);
                m_legend.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Empties only the dictionary. Button highlights are not reset here.
    /// </summary>
    public void ClearAllSelectedItem()
    {
        m_selectedItems.Clear();
    }

    /// <summary>
    /// Removes an item that is already selected, or otherwise adds it unless 20 are held. Example:
    /// with 20 selected, clicking a 21st item shows text 2 and the count stays 20, while clicking a
    /// selected one drops the count to 19.
    /// </summary>
    void ToggleSelectItem(KItem item)
    {
        KItem target = null;
        if (m_selectedItems.TryGetValue(item.m_ID, out target))
        {
            m_selectedItems.Remove(item.m_ID);
        }
        else
        {
            int maxItemCount = 20;
            if (maxItemCount == m_selectedItems.Count)
            {
                KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(eMASSEGE_TYPE.OK
                                                            , KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(200)
                                                            , KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(2)
                                                            );
                return;
            }

            m_selectedItems.Add(item.m_ID, item);
        }
    }

    /// <summary>
    /// Relies on the enum order, so any class at or above LEGEND counts. OnClickLegend, by
    /// contrast, matches LEGEND exactly.
    /// </summary>
    bool IsIncludeLegendItem()
    {
        Dictionary<ulong, KItem>.Enumerator e = m_selectedItems.GetEnumerator();
        while (e.MoveNext())
        {
            KItem item = e.Current.Value;
            if (eITEM_CLASS.LEGEND <= item.m_class)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Removes the first matching entry from the ID list and from the button list. Grid cells are
    /// not touched and stay until the next rebuild.
    /// </summary>
    void RemoveGambleItemIDs(ulong itemId)
    {
        for (int i = 0; i < m_gambleItemIDs.Count; ++i)
        {
            if (itemId == m_gambleItemIDs[i])
            {
                m_gambleItemIDs.RemoveAt(i);
                break;
            }
        }

        for (int i = 0; i < m_selectedItemsBtns.Count; ++i)
        {
            KItemButton itembtn = m_selectedItemsBtns[i];
            if (itembtn.m_item.m_ID == itemId)
            {
                m_selectedItemsBtns.RemoveAt(i);
                break;
            }
        }
    }

    /// <summary>
    /// Consumables in the selection are skipped, so they are neither sent nor removed from the
    /// lists. RemoveGambleItemIDs changes only the lists, never the dictionary being enumerated.
    /// The select box is hidden even when nothing was selected.
    /// </summary>
    void ProcessSell()
    {
        //판매 승인
        if (0 < m_selectedItems.Count)
        {
            List<ulong> sellItems = new List<ulong>();
            Dictionary<ulong, KItem>.Enumerator e = m_selectedItems.GetEnumerator();
            while (e.MoveNext())
            {
                KItem item = e.Current.Value;
                if (eITEM_TYPE.CONSUMABLE == item.m_type)
                {
                    continue;
                }

                sellItems.Add(item.m_ID);
                RemoveGambleItemIDs(item.m_ID);
            }
            KMonoSingletonGeneratable<KNetwork>.Instance.REQ_ITEM_SELL(sellItems);
            ClearAllSelectedItem();
        }
        m_goSelectBox.SetActive(false);
    }

    /// <summary>
    /// Mirrors ProcessSell, but sends the extract request.
    /// </summary>
    void ProcessExtract()
    {
        //분해 승인
        if (0 < m_selectedItems.Count)
        {
            List<ulong> extractItems = new List<ulong>();
            Dictionary<ulong, KItem>.Enumerator e = m_selectedItems.GetEnumerator();
            while (e.MoveNext())
            {
                KItem item = e.Current.Value;
                if (eITEM_TYPE.CONSUMABLE == item.m_type)
                {
                    continue;
                }

                extractItems.Add(item.m_ID);
                RemoveGambleItemIDs(item.m_ID);
            }
            KMonoSingletonGeneratable<KNetwork>.Instance.REQ_ITEM_EXTRACT(extractItems);
            ClearAllSelectedItem();
        }
        m_goSelectBox.SetActive(false);
    }

    bool IsSelectedItem(KItem item)
    {
        KItem target = null;
        return m_selectedItems.TryGetValue(item.m_ID, out target);
    }

    /// <summary>
    /// Replaces the selection with every tracked inventory item whose class is exactly RARE, in
    /// grid order. The 20 limit still applies: with 25 rare items, the first 20 are selected and
    /// each of the other 5 raises the limit message.
    /// </summary>
    void OnClickRare(GameObject go)
    {
        ClearAllSelectedItem();
        for(int i = 0; i < m_selectedItemsBtns.Count; ++i)
        {
            KItemButton itembtn = m_selectedItemsBtns[i];
            KItem item = itembtn.m_item;
            if(eITEM_CLASS.RARE == item.m_class)
            {
                ToggleSelectItem(item);

                itembtn.SetActiveSelected(IsSelectedItem(item));
            }
        }
    }

    /// <summary>
    /// Works like OnClickRare, for items whose class is exactly LEGEND.
    /// </summary>
    void OnClickLegend(GameObject go)
    {
        ClearAllSelectedItem();
        for (int i = 0; i < m_selectedItemsBtns.Count; ++i)
        {
            KItemButton itembtn = m_selectedItemsBtns[i];
            KItem item = itembtn.m_item;
            if (eITEM_CLASS.LEGEND == item.m_class)
            {
                ToggleSelectItem(item);

                itembtn.SetActiveSelected(IsSelectedItem(item));
            }
        }
    }
}
