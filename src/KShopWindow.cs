/*
 * Lists shop items by price type. Five tabs are renamed to ePRICE_TYPE names so a click can parse
 * its tab back into the enum, and SetCagegory stores that type and rebuilds the grid. The mileage
 * tab lists the point shop entries, and every other tab filters the general shop list by
 * m_priceType.
 */
using UnityEngine;
using System.Collections.Generic;

public class KShopWindow : KWindow
{
	UIGrid m_grid;
	UIScrollView m_scrollView;
	ePRICE_TYPE m_currentType;
	
	public KShopWindow()
	{
	}
	
	public override bool Init ()
	{
		base.Init();
		
		m_grid = KUtil.FindComponentByName<UIGrid>(base.gameObject, "grid");
		m_scrollView = KUtil.FindComponentByName<UIScrollView>(base.gameObject, "scroll view");
		
		GameObject go = KUtil.FindGameObjectByName(base.gameObject, "pos_tab");
		GameObject tabObject = null;
		tabObject = KUtil.FindGameObjectByName(go, "tab0");
		UIEventListener.Get(tabObject).onClick = OnClickTab;
		// The tab's name becomes the enum text, for example "MILEAGE", which OnClickTab turns back
		// with Enum.Parse; tab0 to tab4 map to MILEAGE, AD, CASH, GOLD and DIAMOND.
		tabObject.name = ePRICE_TYPE.MILEAGE.ToString();
		tabObject = KUtil.FindGameObjectByName(go, "tab1");
		UIEventListener.Get(tabObject).onClick = OnClickTab;
		tabObject.name = ePRICE_TYPE.AD.ToString();
		tabObject = KUtil.FindGameObjectByName(go, "tab2");
		UIEventListener.Get(tabObject).onClick = OnClickTab;
		tabObject.name = ePRICE_TYPE.CASH.ToString();
		tabObject = KUtil.FindGameObjectByName(go, "tab3");
		UIEventListener.Get(tabObject).onClick = OnClickTab;
		tabObject.name = ePRICE_TYPE.GOLD.ToString();
		tabObject = KUtil.FindGameObjectByName(go, "tab4");
		UIEventListener.Get(tabObject).onClick = OnClickTab;
		tabObject.name = ePRICE_TYPE.DIAMOND.ToString();
		
		m_currentType = ePRICE_TYPE.MILEAGE;
		SetCagegory(m_currentType);
		
		return true;
	}
	
	public void SetCagegory(ePRICE_TYPE type)
	{
		m_currentType = type;
		UpdateShopList();
	}
	
	public void UpdateShopList()
	{
		// Clears the previous category's cells before filling; each new cell gets a KShopItem
		// built from its data.
		NGUITools.DestroyChildren(m_grid.transform);
		
		if(m_currentType == ePRICE_TYPE.MILEAGE)
		{
			List<KShopData> list = KMonoSingletonGeneratable<KPointShopManager>.Instance.GetPointShopList();
			for(int i = 0 ; i < list.Count ; ++i)
			{
				KShopData data = list[i];
				GameObject go = KMonoSingletonGeneratable<KResourceManager>.Instance.GetClone("gui/cell_shop");
				KUtil.AttachNodeIdentity(m_grid.gameObject, go);
				KShopItem shopItem = go.AddComponent<KShopItem>();
				shopItem.Init(data);
			}
		}
		else
		{
			List<KShopData> list = KMonoSingletonGeneratable<KShopManager>.Instance.GetShopList();
			for(int i = 0 ; i < list.Count ; ++i)
			{
				KShopData data = list[i];
				// An entry is kept when its stored int price type equals the enum's numeric value,
				// for example (int)ePRICE_TYPE.GOLD.
				if((int)m_currentType != data.m_priceType)	continue;
				GameObject go = KMonoSingletonGeneratable<KResourceManager>.Instance.GetClone("gui/cell_shop");
				KUtil.AttachNodeIdentity(m_grid.gameObject, go);
				KShopItem shopItem = go.AddComponent<KShopItem>();
				shopItem.Init(data);
			}
		}
		
		// The scroll position is reset and the grid laid out again after filling, so a newly
		// chosen tab starts from the top.
		m_scrollView.ResetPosition();
		m_grid.Reposition();
	}
	
	void OnClickTab(GameObject go)
	{
		ePRICE_TYPE type = (ePRICE_TYPE)System.Enum.Parse(typeof(ePRICE_TYPE), go.name);
		SetCagegory(type);
	}
}
