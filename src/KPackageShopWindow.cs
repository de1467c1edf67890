/*
 * Shows the package shop under three menu tabs. Init renames manu_tab1 to manu_tab3 to "1" to "3"
 * and wires each to OnClickTab, which parses that name as the type index for SetCategory.
 * UpdateShopList sorts the shop manager's package list by m_order and adds one cell for each
 * package of the current type that the player has no package info for.
 */
using System.Collections.Generic;

public class KPackageShopWindow : KWindow
{
	private UIGrid m_grid;

	private UIScrollView m_scrollView;

	private int m_currentTypeIdx;

	public KPackageShopWindow()
	{
	}

	public override bool Init()
	{
		base.Init();
		this.m_grid = KUtil.FindComponentByName<UIGrid>(base.gameObject, "grid");
		this.m_scrollView = KUtil.FindComponentByName<UIScrollView>(base.gameObject, "scroll view");
		UnityEngine.GameObject parent = KUtil.FindGameObjectByName(base.gameObject, "manu_pos_tab", true);
		for (int i = 0; i < 3; i++)
		{
			int num = i + 1;
			UnityEngine.GameObject gameObject = KUtil.FindGameObjectByName(parent, KString.Format("manu_tab{0}", num), true);
			UIEventListener.Get(gameObject).onClick = new UIEventListener.VoidDelegate(this.OnClickTab);
			gameObject.name = num.ToString();
		}
		// Type 1 is selected at start. Nothing is listed until UpdateWindow runs.
		this.m_currentTypeIdx = 1;
		return true;
	}

	public override void UpdateWindow()
	{
		this.SetCategory(this.m_currentTypeIdx);
	}

	public void UpdateShopList()
	{
		NGUITools.DestroyChildren(this.m_grid.transform);
		List<KPackageData> packageItems = KMonoSingletonGeneratable<KShopManager>.Instance.m_packageItems;
		// Sorts the shared list in place, so its order also changes for anything else that reads
		// KShopManager.m_packageItems.
		packageItems.Sort(delegate(KPackageData a, KPackageData b)
		{
			return a.m_order.CompareTo(b.m_order);
		});
		for (int i = 0; i < packageItems.Count; i++)
		{
			KPackageData kPackageData = packageItems[i];
			if (kPackageData.m_typeIdx == this.m_currentTypeIdx)
			{
				if (KMonoSingletonGeneratable<KPackageManager>.Instance.GetPackageInfoByPackageIndex((int)kPackageData.m_index) == null)
				{
					// Package 21 is also hidden once package 19 has info. Every other package only
					// needs its own info to be absent.
					if (kPackageData.m_index != 21u || KMonoSingletonGeneratable<KPackageManager>.Instance.GetPackageInfoByPackageIndex(19) == null)
					{
						UnityEngine.GameObject clone = KMonoSingletonGeneratable<KResourceManager>.Instance.GetClone("gui/cell_shop_package_1");
						KUtil.AttachNodeIdentity(this.m_grid.gameObject, clone);
						KPackageItem kPackageItem = clone.AddComponent<KPackageItem>();
						kPackageItem.Init(kPackageData);
						// Only types 1 and 3 show the goods explanation on their cells.
						if (this.m_currentTypeIdx == 1 || this.m_currentTypeIdx == 3)
						{
							kPackageItem.ActiveExplainGoods(true);
						}
					}
				}
			}
		}
		this.m_scrollView.ResetPosition();
		this.m_grid.Reposition();
	}

	private void SetCategory(int idx)
	{
		this.m_currentTypeIdx = idx;
		this.UpdateShopList();
	}

	private void OnClickTab(UnityEngine.GameObject go)
	{
		int idx = int.Parse(go.name);
		this.SetCategory(idx);
	}
}
