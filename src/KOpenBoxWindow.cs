/*
 * Shows the items received from an opened box. A caller hands over the list with SetVisibleItems,
 * then UpdateWindow rebuilds the grid with one KItemButton cell per item, each with its count
 * visible. An empty list just leaves the grid empty.
 */
using System.Collections.Generic;
using UnityEngine;

public class KOpenBoxWindow : KWindow
{
    UIGrid m_grid;
    UIScrollView m_scrollView;

    List<KItem> m_getItems = new List<KItem>();

    public KOpenBoxWindow()
    {
    }
    
    public override bool Init()
    {
        base.Init();

        m_grid = KUtil.FindComponentByName<UIGrid>(gameObject, "grid");
        m_scrollView = KUtil.FindComponentByName<UIScrollView>(gameObject, "scroll view");
        // The grid starts empty, so any template children never show before the first update.
        NGUITools.DestroyChildren(m_grid.transform);

        return true;
    }

    #region Update
    public override void UpdateWindow()
    {
        this.UpdateGetItems();
    }
    #endregion

    public void SetVisibleItems(ref List<KItem> items)
    {
        // Keeps the caller's list reference rather than a copy, so later changes to that list
        // appear on the next UpdateWindow.
        m_getItems = items;
    }

    public void UpdateGetItems()
    {
        NGUITools.DestroyChildren(m_grid.transform);

        for (int i = 0; i < m_getItems.Count; i++)
        {
            GameObject go = KMonoSingletonGeneratable<KResourceManager>.Instance.GetClone("gui/cell_item");

            KItemButton itemButton = go.AddComponent<KItemButton>();
            itemButton.Init();
            itemButton.SetItem(m_getItems[i]);
            // Counts are shown on every cell, so stacked rewards show how many were received.
            itemButton.SetVisibleItemCount(true);

            KUtil.AttachNodeIdentity(m_grid.gameObject, go);
        }
        m_grid.Reposition();
    }
}
