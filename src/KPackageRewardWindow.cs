/*
 * Builds a tabbed window of package rewards. Init adds one tab per package in the reward table
 * whose shop entry has both m_isVisibleReward and m_isSellingIOS set, orders the tabs by the shop
 * entry's m_order, and selects the first. Each tab's GameObject name holds its package index,
 * which OnClickTab parses back and passes to SetCategory. SetCategory refreshes the tabs' "new"
 * markers and rebuilds the reward cells for the chosen package. UpdatePackageReward calls Init
 * again on the existing cells without recreating them.
 */
using System.Collections.Generic;

public class KPackageRewardWindow : KWindow
{
	/// <summary>
	/// Holds the package index of the selected tab, not its position in the list.
	/// </summary>
	private int m_packageIdx = 1;

	private UIGrid m_grid;

	private UIScrollView m_scrollView;

	private UIScrollView m_scrollView2;

	private UIButton[] m_tabs;

	/// <summary>
	/// The first reward row of each shown package, one per tab, in tab order.
	/// </summary>
	private List<KPackageRewardData> m_packageRewardDatas = new List<KPackageRewardData>();

	/// <summary>
	/// The cells currently under m_grid, in the same order as their reward rows.
	/// </summary>
	private List<KPackageRewardItem> m_packageItems = new List<KPackageRewardItem>();

	public KPackageRewardWindow()
	{
	}

	public override bool Init()
	{
		base.Init();
		this.m_grid = KUtil.FindComponentByName<UIGrid>(base.gameObject, "grid");
		this.m_scrollView = KUtil.FindComponentByName<UIScrollView>(base.gameObject, "scroll view");
		this.m_scrollView2 = KUtil.FindComponentByName<UIScrollView>(base.gameObject, "scroll");
		UnityEngine.GameObject parent = KUtil.FindGameObjectByName(base.gameObject, "pos_tab", true);
		UIGrid uIGrid = KUtil.FindComponentByName<UIGrid>(parent, "grid_tab");
		// Sized to every table entry, including filtered-out ones. Loops below use
		// m_packageRewardDatas.Count, so any extra slots stay unset.
		this.m_tabs = new UIButton[KMonoSingletonGeneratable<KDataManager>.Instance.m_packageRewardTable.Count];
		NGUITools.DestroyChildren(uIGrid.transform);
		Dictionary<int, List<KPackageRewardData>>.Enumerator enumerator = KMonoSingletonGeneratable<KDataManager>.Instance.m_packageRewardTable.GetEnumerator();
		while (enumerator.MoveNext())
		{
			KeyValuePair<int, List<KPackageRewardData>> current = enumerator.Current;
			List<KPackageRewardData> value = current.Value;
			// Reads value[0] to stand for the package, so each list in the table must be
			// non-empty.
			KPackageData packageShopData = KMonoSingletonGeneratable<KDataManager>.Instance.GetPackageShopData((int)value[0].m_packageIndex);
			if (packageShopData.m_isVisibleReward != 0)
			{
				if (packageShopData.m_isSellingIOS != 0)
				{
					this.m_packageRewardDatas.Add(value[0]);
				}
			}
		}
		this.m_packageRewardDatas.Sort(delegate(KPackageRewardData a, KPackageRewardData b)
		{
			KPackageData packageShopData2 = KMonoSingletonGeneratable<KDataManager>.Instance.GetPackageShopData((int)a.m_packageIndex);
			KPackageData packageShopData3 = KMonoSingletonGeneratable<KDataManager>.Instance.GetPackageShopData((int)b.m_packageIndex);
			return packageShopData2.m_order.CompareTo(packageShopData3.m_order);
		});
		// Requires at least one package to pass the filter. The first package after sorting
		// becomes the initial selection.
		this.m_packageIdx = (int)this.m_packageRewardDatas[0].m_packageIndex;
		for (int i = 0; i < this.m_packageRewardDatas.Count; i++)
		{
			KPackageRewardData kPackageRewardData = this.m_packageRewardDatas[i];
			KPackageData packageShopData4 = KMonoSingletonGeneratable<KDataManager>.Instance.GetPackageShopData((int)kPackageRewardData.m_packageIndex);
			int num = i + 1;
			UnityEngine.GameObject clone = KMonoSingletonGeneratable<KResourceManager>.Instance.GetClone("gui/tab");
			this.m_tabs[i] = clone.GetComponentInChildren<UIButton>();
			UILabel componentInChildren = clone.GetComponentInChildren<UILabel>();
			componentInChildren.width = 160;
			componentInChildren.text = KMonoSingletonGeneratable<KLanguageManager>.Instance.GetItemText(packageShopData4.m_itemIndex);
			KUtil.AttachNodeIdentity(uIGrid.gameObject, clone);
			UIEventListener.Get(this.m_tabs[i].gameObject).onClick = new UIEventListener.VoidDelegate(this.OnClickTab);
			// The tab's name carries the package index for OnClickTab to parse. For example,
			// package 7 gives a tab named "7".
			this.m_tabs[i].name = kPackageRewardData.m_packageIndex.ToString();
			// Dragging on a tab scrolls m_scrollView2, the tab strip's scroll view.
			UIDragScrollView uIDragScrollView = clone.AddComponent<UIDragScrollView>();
			uIDragScrollView.scrollView = this.m_scrollView2;
		}
		uIGrid.Reposition();
		this.SetCategory(this.m_packageIdx);
		return true;
	}

	private void SetCategory(int index)
	{
		this.m_packageIdx = index;
		for (int i = 0; i < this.m_packageRewardDatas.Count; i++)
		{
			KPackageRewardData kPackageRewardData = this.m_packageRewardDatas[i];
			bool active = KMonoSingletonGeneratable<KPackageManager>.Instance.IsNewPackage(kPackageRewardData.m_packageIndex);
			// Sets every tab's "new" child from IsNewPackage, not only the selected tab's.
			UnityEngine.GameObject gameObject = KUtil.FindGameObjectByName(this.m_tabs[i].gameObject, "new", true);
			gameObject.SetActive(active);
		}
		this.UpdatePackageRewardList();
	}

	public void UpdatePackageReward()
	{
		// Reuses the cells already built and calls Init rather than InitWithIndex, so each cell
		// keeps its earlier m_CellCount. The data list needs at least as many rows as there are
		// cells.
		List<KPackageRewardData> packageRewardData = KMonoSingletonGeneratable<KDataManager>.Instance.GetPackageRewardData(this.m_packageIdx);
		for (int i = 0; i < this.m_packageItems.Count; i++)
		{
			KPackageRewardData data = packageRewardData[i];
			KPackageRewardItem kPackageRewardItem = this.m_packageItems[i];
			kPackageRewardItem.Init(data);
		}
	}

	public void UpdatePackageRewardList()
	{
		// Old cells are destroyed and the list is cleared first, so m_packageItems matches the
		// grid's children.
		NGUITools.DestroyChildren(this.m_grid.transform);
		this.m_packageItems.Clear();
		List<KPackageRewardData> packageRewardData = KMonoSingletonGeneratable<KDataManager>.Instance.GetPackageRewardData(this.m_packageIdx);
		for (int i = 0; i < packageRewardData.Count; i++)
		{
			KPackageRewardData data = packageRewardData[i];
			UnityEngine.GameObject clone = KMonoSingletonGeneratable<KResourceManager>.Instance.GetClone("gui/cell_package_reward");
			KUtil.AttachNodeIdentity(this.m_grid.gameObject, clone);
			KPackageRewardItem kPackageRewardItem = clone.AddComponent<KPackageRewardItem>();
			// Passes the zero-based row position, which the cell turns into a one-based number for
			// its title.
			kPackageRewardItem.InitWithIndex(data, i);
			this.m_packageItems.Add(kPackageRewardItem);
		}
		this.m_scrollView.ResetPosition();
		this.m_grid.Reposition();
	}

	private void OnClickTab(UnityEngine.GameObject go)
	{
		// go is a tab button whose name Init set to a package index.
		int idx = int.Parse(go.name);
		this.SetCategory(idx);
	}
}
