/*
 * Looks up the child named window, then for a catalog entry or an owned item adds a KHolyItemUI to
 * it, initialises it and fills it.
 */
using UnityEngine;

public class KHolyItemWindow : KWindow {
	GameObject m_goWindow;

	public override bool Init ()	
	{
		base.Init ();
		m_goWindow = KUtil.FindGameObjectByName (gameObject, "window", true);
		return true;
	}
	
	
	public void VisibleBookItem (KItemData itemData) {
		KHolyItemUI itemUI = KUtil.AddComponet<KHolyItemUI> (m_goWindow);
		itemUI.Init ();
		itemUI.SetItem (itemData);
	}
	
	public void VisibleHaveItem (KItem item) {
		KHolyItemUI itemUI = KUtil.AddComponet<KHolyItemUI> (m_goWindow);
		itemUI.Init ();
		itemUI.SetItem (item);
	}


}
