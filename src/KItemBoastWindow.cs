/*
 * Shows a chosen item in one panel and, when the equip slot its type maps to already holds an
 * item, that worn item in a second panel for comparison. VisibleItem attaches a new KItemUI to
 * each panel it uses, and UpdateWindow later refreshes whichever panels carry one.
 */
using UnityEngine;

public class KItemBoastWindow : KWindow
{
    private GameObject m_selectItemWindow;
    private GameObject m_equipItemWindow;

    public override bool Init()
    {
        base.Init();

        m_selectItemWindow = KUtil.FindGameObjectByName(gameObject, "window1", true);
        m_equipItemWindow = KUtil.FindGameObjectByName(gameObject, "window2", true);
        return true;
    }

    public override void UpdateWindow() 
    {
        KItemUI itemUI;
        // Refreshes whichever panel already has a KItemUI; the flag asks for the comparison with
        // the worn item, so only the chosen item's panel gets it, as in KItemWindow.
        itemUI = m_equipItemWindow.gameObject.GetComponent<KItemUI>();
        if ( null!=itemUI )
        {
            itemUI.UpdateItemInfo(false);
        }
        itemUI = m_selectItemWindow.gameObject.GetComponent<KItemUI>();
        if ( null!=itemUI )
        {
            itemUI.UpdateItemInfo(true);
        }
    }

    public void VisibleItem(KItem item)
    {
        KItemData itemData = KMonoSingletonGeneratable<KDataManager>.Instance.GetItemData(item.m_index);
        KChampionInfo inChampInfo = KMonoSingletonGeneratable<KMy>.Instance.ChampInfo;
        // The equip slot comes from the item data's type, and the worn item from
        // CurrentEquipItems; TryGetValue leaves outItem null when the slot has no entry.
        eITEM_SLOT inSlot = KParse.GetItemSlotByItemType(itemData.m_type);
        KItem outItem = null;
        inChampInfo.CurrentEquipItems.TryGetValue(inSlot, out outItem);
        
        // A worn entry with index 0 counts as an empty slot, so only the chosen item's panel is
        // shown.
        if (null == outItem || 0 == outItem.m_index)
        {
            m_selectItemWindow.gameObject.SetActive(true);
            m_equipItemWindow.gameObject.SetActive(false);
            
            KItemUI itemUI = m_selectItemWindow.gameObject.AddComponent<KItemUI>();
            itemUI.Init();
            itemUI.SetItem(item, false);
            // Action buttons are turned off on the chosen item's panel, and consumables skip the
            // ability comparison.
            itemUI.SetDeactiveButton();

            if ( item.m_type != eITEM_TYPE.CONSUMABLE )
            {
                itemUI.UpdateCompairAbility();
            }
        }
        else
        {
            m_selectItemWindow.gameObject.SetActive(true);
            m_equipItemWindow.gameObject.SetActive(true);

            KItemUI equipItemUI = m_equipItemWindow.gameObject.AddComponent<KItemUI>();
            equipItemUI.Init();
            // The true flag marks this panel as the worn item.
            equipItemUI.SetItem(outItem, true);

            KItemUI selectItemUI = m_selectItemWindow.gameObject.AddComponent<KItemUI>();
            selectItemUI.Init();
            selectItemUI.SetItem(item, false);
            selectItemUI.SetDeactiveButton();

            if (item.m_type != eITEM_TYPE.CONSUMABLE)
            {
                selectItemUI.UpdateCompairAbility();
            }
        }
    }
}
