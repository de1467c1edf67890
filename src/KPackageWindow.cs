/*
 * Lists the packages the player already has. UpdateWindow rebuilds the grid with one cell for each
 * shop package that KPackageManager returns info for, after sorting the shop manager's shared
 * package list in place by m_order.
 */
using System.Collections.Generic;

public class KPackageWindow : KWindow
{
	private UIGrid m_grid;

	public KPackageWindow()
	{
	}

	public override bool Init()
	{
		base.Init();
		this.m_grid = KUtil.FindComponentByName<UIGrid>(base.gameObject, "grid");
		return true;
	}

	public override void UpdateWindow()
	{
		this.UpdateShopList();
	}

	public void UpdateShopList()
	{
		NGUITools.DestroyChildren(this.m_grid.transform);
		List<KPackageData> packageItems = KMonoSingletonGeneratable<KShopManager>.Instance.m_packageItems;
		packageItems.Sort(delegate(KPackageData a, KPackageData b)
		{
			return a.m_order.CompareTo(b.m_order);
		});
		for (int i = 0; i < packageItems.Count; i++)
		{
			KPackageData kPackageData = packageItems[i];
			// This is the opposite filter to the shop window's: only packages that have info are
			// shown.
			if (KMonoSingletonGeneratable<KPackageManager>.Instance.GetPackageInfoByPackageIndex((int)kPackageData.m_index) != null)
			{
				UnityEngine.GameObject clone = KMonoSingletonGeneratable<KResourceManager>.Instance.GetClone("gui/cell_package");
				KUtil.AttachNodeIdentity(this.m_grid.gameObject, clone);
				KPackageItem kPackageItem = clone.AddComponent<KPackageItem>();
				kPackageItem.Init(kPackageData);
			}
		}
		this.m_grid.Reposition();
	}
}
