/*
 * Shows the details of one rune item. Init finds the "window" child, and each Visible* call
 * initializes the KRuneItemUI there and loads the item as a new, equipped or warehouse item.
 * UpdateWindow then refreshes that same component without resetting it.
 */
using UnityEngine;

public class KRuneItemWindow : KWindow
{
    GameObject	m_goWindow	= null;
    
    //------------------------------------------------------------------
    public KRuneItemWindow() : base() { }

    //------------------------------------------------------------------
    public override bool Init()
    {
        base.Init();

        // Every other method reads the KRuneItemUI component through m_goWindow, so this lookup
        // must succeed before anything else runs.
        m_goWindow = KUtil.FindGameObjectByName(gameObject, "window", true);

        return true;
    }
    //------------------------------------------------------------------
	public override void UpdateWindow()
	{
		// No component exists until a Visible* call has run, so the null check makes UpdateWindow
		// do nothing in that case.
		KRuneItemUI	ui = m_goWindow.GetComponent<KRuneItemUI>();
		if(null != ui)
		{
			// UpdateItemInfo is called with false here, while the Visible* methods instead call
			// Init and then one of the item setters.
			ui.UpdateItemInfo(false);
		}
	}
    //------------------------------------------------------------------
    public void VisibleNewItem(KItem item)
    {
        // Each Visible* call reuses the single KRuneItemUI on the object, adding it only the first
        // time, so UpdateWindow always reaches the shown item.
        KRuneItemUI ui = GetOrAddItemUI();
        ui.Init();
        ui.SetItemIsNewItem(item);
    }
    //------------------------------------------------------------------
    public void VisibleEquipItem(KItem item)
    {
        KRuneItemUI ui = GetOrAddItemUI();
        ui.Init();
        ui.SetItemIsEquipedItem(item);
    }
    //------------------------------------------------------------------
    public void VisibleWareHouseItem(KItem item)
    {
        KRuneItemUI ui = GetOrAddItemUI();
        ui.Init();
        ui.SetItemIsWareHouseItem(item);
    }
    //------------------------------------------------------------------
    private KRuneItemUI GetOrAddItemUI()
    {
        KRuneItemUI ui = m_goWindow.GetComponent<KRuneItemUI>();
        if(null == ui)
        {
            ui = m_goWindow.AddComponent<KRuneItemUI>();
        }
        return ui;
    }

}
