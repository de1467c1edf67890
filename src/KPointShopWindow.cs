/*
 * Rebuilds the point shop grid on every UpdateWindow. It destroys the old cells, adds one
 * KShopItem cell for each entry that GetPointShopList returns, and then resets the grid and the
 * scroll view.
 */
using System.Collections.Generic;

public class KPointShopWindow : KWindow
{
	private UIGrid m_grid;

	private UIScrollView m_scrollView;

	public KPointShopWindow()
	{
	}

	public override bool Init()
	{
		base.Init();
		this.m_grid = KUtil.FindComponentByName<UIGrid>(base.gameObject, "grid");
		this.m_scrollView = KUtil.FindComponentByName<UIScrollView>(base.gameObject, "scroll view");
		return true;
	}

	public override void UpdateWindow()
	{
		this.UpdateShopList();
	}

	public void UpdateShopList()
	{
		NGUITools.DestroyChildren(this.m_grid.transform);
		List<KShopData> pointShopList = KMonoSingletonGeneratable<KPointShopManager>.Instance.GetPointShopList();
		for (int i = 0; i < pointShopList.Count; i++)
		{
			KShopData data = pointShopList[i];
			UnityEngine.GameObject clone = KMonoSingletonGeneratable<KResourceManager>.Instance.GetClone("gui/item_shop");
			KUtil.AttachNodeIdentity(this.m_grid.gameObject, clone);
			KShopItem kShopItem = clone.AddComponent<KShopItem>();
			kShopItem.Init(data);
		}
		this.m_grid.Reposition();
		this.m_scrollView.ResetPosition();
		// Besides the immediate Reposition, this flags the grid to lay itself out again on a later
		// update.
		this.m_grid.repositionNow = true;
	}
}
