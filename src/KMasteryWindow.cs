/*
 * Shows mastery cells for the weapon, wear and accessory categories, plus the user's enchant stone
 * and gold counts. Init attaches a KCellMastery to each of the three named child objects and keeps
 * them in m_cellMasterys. UpdateWindow then refreshes every cell and rewrites both currency labels
 * from the user's current values. The help button loads tutorial 5, and Complete checks completion
 * of that same tutorial.
 */
using System.Collections.Generic;
using UnityEngine;

public class KMasteryWindow : KWindow
{
	
	UILabel m_labHaveGold;
	UILabel m_labHaveStone;

	/// <summary>
	/// Filled once by InitMasterys, in the order weapon, wear, accessory; UpdateMastery walks it in
	/// that order.
	/// </summary>
	List<KCellMastery> m_cellMasterys = new List<KCellMastery>();
	public KMasteryWindow()
	{
		
		
	}
	
	public override bool Init()
	{
		base.Init();
		m_labHaveGold = KUtil.FindComponentByName<UILabel>(gameObject, "have_gold_price");
		m_labHaveStone = KUtil.FindComponentByName<UILabel>(gameObject, "have_stone_count");

		GameObject go = KUtil.FindGameObjectByName(gameObject, "btn_help");
		UIEventListener.Get(go).onClick = this.OnClickHelp;

		InitMasterys();
		return true;
	}
	public override void Complete()
	{
		KMonoSingletonGeneratable<KTutorialManager>.Instance.CheckCompleteTutorial(5);
	}

	#region Update
	public override void UpdateWindow()
	{
		UpdateMastery();
		UpdateHaveGoods();
	}
	#endregion

	void InitMasterys()
	{
		GameObject go = KUtil.FindGameObjectByName(gameObject, "weapon_mastery");			
		AddMastery(go, eITEM_CATEGORY.WEAPON);			
		
		go = KUtil.FindGameObjectByName(gameObject, "armor_mastery");
		AddMastery(go, eITEM_CATEGORY.WEAR);
		
		go = KUtil.FindGameObjectByName(gameObject, "accessory_mastery");
		AddMastery(go, eITEM_CATEGORY.ACCESSORY);
	}
	void AddMastery(GameObject go, eITEM_CATEGORY category)
	{		
		// The component is added on every call, so AddMastery relies on InitMasterys running once
		// per window.
		KCellMastery cell = go.AddComponent<KCellMastery>();
		cell.Init(category);
		m_cellMasterys.Add(cell);				
	}
	void UpdateMastery()
	{		
		for (int i=0; i<m_cellMasterys.Count; i++)
		{
			KCellMastery cell = m_cellMasterys[i];
			cell.UpdateData();
		}
	}
	void UpdateHaveGoods()
	{		
		// Both labels read the user's values at call time, so they only change when UpdateWindow
		// runs again.
		m_labHaveStone.text = KString.FormatSubstring("x {0:N}", ".", KMonoSingletonGeneratable<KMy>.Instance.User.GetEnchantStoneCount());
		m_labHaveGold.text = KString.FormatSubstring("x {0:N}", ".", KMonoSingletonGeneratable<KMy>.Instance.User.m_gold);
	}	

	void OnClickHelp(GameObject go)
	{
		KMonoSingletonGeneratable<KTutorialManager>.Instance.Load(5);
	}
}
