/*
 * Shows item details in two panes under this window: a select pane found as "window1" and an equip
 * pane found as "window2". Init must run first, because every other method reads the two pane
 * fields it sets. The Visible methods switch the panes on or off, attach a KItemUI to each visible
 * pane and hand it an item. When an item shown in the equip pane has item data with a nonzero
 * m_transformItemIndex, SND_CHECK_EVO_ITEM is sent with that item's ID. UpdateWindow later
 * refreshes whatever KItemUI each pane holds.
 */
using UnityEngine;


public class KItemWindow : KWindow
{
    /// <summary>
    /// Pane for the item being looked at; its KItemUI is refreshed with true in UpdateWindow.
    /// </summary>
    private UnityEngine.GameObject m_selectItemWindow;
    /// <summary>
    /// Pane for the item already equipped; its KItemUI is refreshed with false in UpdateWindow.
    /// </summary>
    private UnityEngine.GameObject m_equipItemWindow;
	public KItemWindow()
    {
    }
    /// <summary>
    /// Searches by name from this window's root object and always reports success.
    /// </summary>
    public override bool Init()
    {
        base.Init();
        m_selectItemWindow = KUtil.FindGameObjectByName(base.gameObject, "window1", true);
        m_equipItemWindow = KUtil.FindGameObjectByName(base.gameObject, "window2", true);
        return true;
    }

    /// <summary>
    /// A pane with no KItemUI is skipped, so this can run before any Visible method has attached
    /// one. The equip pane is refreshed before the select pane.
    /// </summary>
    public override void UpdateWindow()
    {
        KItemUI ui = null;
        ui = m_equipItemWindow.gameObject.GetComponent<KItemUI>();
        if (null != ui)
            ui.UpdateItemInfo(false);
        ui = m_selectItemWindow.gameObject.GetComponent<KItemUI>();
        if (null != ui)
            ui.UpdateItemInfo(true);
    }

    /// <summary>
    /// Shows only the equip pane. It reuses the pane's KItemUI when one exists and adds one
    /// otherwise, then calls Init before SetItem.
    /// </summary>
    public void VisibleEquipItem(KItem item)
    {
       
        m_selectItemWindow.gameObject.SetActive(false);
        m_equipItemWindow.gameObject.SetActive(true);
        // The pane's KItemUI is reused, so it keeps a single one;
        // UpdateWindow's GetComponent returns that one.
        KItemUI ui2 = m_equipItemWindow.gameObject.GetComponent<KItemUI>();
        if (null == ui2)
            ui2 = m_equipItemWindow.gameObject.AddComponent<KItemUI>();
        ui2.Init();
        ui2.SetItem(item, false);
        // The item data is looked up by the item's m_index, not its ID. The check below uses that
        // data, while the request sends the ID.
        KItemData data = KMonoSingletonGeneratable<KDataManager>.Instance.GetItemData(item.m_index);
        if (data.m_transformItemIndex != 0)
            KMonoSingletonGeneratable<KNetwork>.Instance.SND_CHECK_EVO_ITEM(item.m_ID);
    }

    /// <summary>
    /// Shows only the select pane. Unlike VisibleEquipItem, it adds a new KItemUI every time rather
    /// than looking up an existing one.
    /// </summary>
    public void VisibleSelectItem(KItem item)
    {
        KItemData itemData = KMonoSingletonGeneratable<KDataManager>.Instance.GetItemData(item.m_index);
        m_selectItemWindow.gameObject.SetActive(true);
        m_equipItemWindow.gameObject.SetActive(false);
        KItemUI ui = m_selectItemWindow.gameObject.AddComponent<KItemUI>();
        ui.Init();
        ui.SetItem(item, false);
        // Consumables skip the stat comparison; all other item types compare against current
        // equipment.
        if (item.m_type != eITEM_TYPE.CONSUMABLE)
            ui.UpdateCompairAbility();
    }
    /// <summary>
    /// Picks one of three layouts. An equipped item goes in the equip pane alone. An unequipped
    /// item whose slot is empty goes in the select pane alone. An unequipped item whose slot holds
    /// something shows that held item in the equip pane beside the new one in the select pane.
    /// </summary>
    public void VisibleItem(KItem item)
    {
        KItemData itemData = KMonoSingletonGeneratable<KDataManager>.Instance.GetItemData(item.m_index);
        KChampionInfo champInfo = KMonoSingletonGeneratable<KMy>.Instance.ChampInfo;
        KItem emptySlotItem = null;

        // Equipped status is checked by item ID, so a different copy with the same m_index still
        // counts as not equipped.
        if (champInfo.IsEquipedItem(item.m_ID))
        {
            m_selectItemWindow.gameObject.SetActive(false);
            m_equipItemWindow.gameObject.SetActive(true);
            KItemUI ui = m_equipItemWindow.gameObject.AddComponent<KItemUI>();
            ui.Init();
            ui.SetItem(item, false);

            // emptySlotItem tracks whichever item ends up in the equip pane, so the evolution
            // check after the branches only covers that item.
            emptySlotItem = item;
        }
        else
        {
            // The slot comes from the item data's type, not from item.m_type. It is then used to
            // look up what the champion currently wears there.
            eITEM_SLOT itemSlot = KParse.GetItemSlotByItemType(itemData.m_type);
            KItem currentEquipItem = null;
            champInfo.CurrentEquipItems.TryGetValue(itemSlot, out currentEquipItem);
            // A slot entry with m_index 0 is treated the same as a missing entry, meaning nothing
            // is equipped there.
            if (currentEquipItem == null || currentEquipItem.m_index == 0)
            {
                m_selectItemWindow.gameObject.SetActive(true);
                m_equipItemWindow.gameObject.SetActive(false);
                KItemUI ui = m_selectItemWindow.gameObject.AddComponent<KItemUI>();
                ui.Init();
                ui.SetItem(item, false);
                if (item.m_type != eITEM_TYPE.CONSUMABLE)
                    ui.UpdateCompairAbility();
            }
            else
            {
                // Both panes stay on here. The currently worn item goes in the equip pane and the
                // candidate goes in the select pane, so the two can be compared.
                m_selectItemWindow.gameObject.SetActive(true);
                m_equipItemWindow.gameObject.SetActive(true);
                KItemUI oldUi = m_equipItemWindow.gameObject.AddComponent<KItemUI>();
                oldUi.Init();
                oldUi.SetItem(currentEquipItem, false);
                emptySlotItem = currentEquipItem;
                KItemUI newUi = m_selectItemWindow.gameObject.AddComponent<KItemUI>();
                newUi.Init();
                newUi.SetItem(item, false);
                if (item.m_type != eITEM_TYPE.CONSUMABLE)
                    newUi.UpdateCompairAbility();
            }
        }
        // Stays null only in the empty-slot case, so then no evolution check is sent.
        if (emptySlotItem != null)
        {
            // Reassigns itemData so that it describes the equip-pane item rather than the item
            // passed in.
            itemData = KMonoSingletonGeneratable<KDataManager>.Instance.GetItemData(emptySlotItem.m_index);
            if (itemData.m_transformItemIndex != 0)
                KMonoSingletonGeneratable<KNetwork>.Instance.SND_CHECK_EVO_ITEM(emptySlotItem.m_ID);
        }
    }

    /// <summary>
    /// Follows the same three layouts as VisibleItem(KItem), using the item KMy reports as
    /// selected.
    /// </summary>
    public void VisibleItem()
    {
        KItem item = KMonoSingletonGeneratable<KMy>.Instance.GetSelectItem();
        // Returns with both panes left as they were when nothing is selected.
        if (item == null)
            return;

        KItemData itemData = KMonoSingletonGeneratable<KDataManager>.Instance.GetItemData(item.m_index);
        KChampionInfo champInfo = KMonoSingletonGeneratable<KMy>.Instance.ChampInfo;
        KItem emptySlotItem = null; 

        if (champInfo.IsEquipedItem(item.m_ID))
        {
            m_selectItemWindow.gameObject.SetActive(false);
            m_equipItemWindow.gameObject.SetActive(true);
            KItemUI ui = m_equipItemWindow.gameObject.AddComponent<KItemUI>();
            ui.Init();
            ui.SetItem(item, false);
            emptySlotItem = item;
        }
        else
        {
            eITEM_SLOT itemSlot = KParse.GetItemSlotByItemType(itemData.m_type);
            KItem currentEquipItem = null;
            champInfo.CurrentEquipItems.TryGetValue(itemSlot, out currentEquipItem);
            if (currentEquipItem == null || currentEquipItem.m_index == 0)
            {
                m_selectItemWindow.gameObject.SetActive(true);
                m_equipItemWindow.gameObject.SetActive(false);
                KItemUI ui = m_selectItemWindow.gameObject.AddComponent<KItemUI>();
                ui.Init();
                ui.SetItem(item, false);
                if ( item.m_type != eITEM_TYPE.CONSUMABLE)
                    ui.UpdateCompairAbility(); // 먹는 포션이나 장비를 비교하지 않으면 풀력 안된 상태에서의 챔프 정보가 표시
            }
            else
            {
                m_selectItemWindow.gameObject.SetActive(true);
                m_equipItemWindow.gameObject.SetActive(true);
                KItemUI oldUi = m_equipItemWindow.gameObject.AddComponent<KItemUI>();
                oldUi.Init();
                oldUi.SetItem(currentEquipItem, false);
                emptySlotItem = currentEquipItem;
                KItemUI newUi = m_selectItemWindow.gameObject.AddComponent<KItemUI>();
                newUi.Init();
                newUi.SetItem(item, false);
                if ( item.m_type != eITEM_TYPE.CONSUMABLE)
                    newUi.UpdateCompairAbility(); // 먹는 포션이나 장비를 비교하지 않으면 풀력 안된 상태에서의 챔프 정보가 표시
            }
        }
        if (emptySlotItem != null)
        {
            itemData = KMonoSingletonGeneratable<KDataManager>.Instance.GetItemData(emptySlotItem.m_index);
            if (itemData.m_transformItemIndex != 0)
                KMonoSingletonGeneratable<KNetwork>.Instance.SND_CHECK_EVO_ITEM(emptySlotItem.m_ID);
        }
    }
}
