/*
 * Builds the mileage buff list. Each UpdateWindow clears the grid and clones one cell per entry in
 * the data manager's mileage buff table. Each cell shows that tier's required points and
 * percentage, and tiers above the user's current point total are greyed. Init must run first,
 * because it caches the container, grid and labels that the refresh writes into. The summary ratio
 * comes from the last entry, in table order, whose requirement is met.
 */
using UnityEngine;

public class KMBuffWindow : KWindow
{
	UILabel		m_labATK;
	UILabel		m_labDEF;
	UILabel		m_labRES;
	UILabel		m_labHP;

	UIGrid		m_gridMBuff;
	UIScrollView m_svMBuff;
	UILabel		m_labMBuffpoint;
	UILabel		m_labMBuffIncreaseRatio;
	GameObject	m_goMileageBuff;
	UILabel m_lab2;
	public KMBuffWindow()
	{
	}

	public override bool Init()
	{
		base.Init();

		m_goMileageBuff = KUtil.FindGameObjectByName(gameObject, "pos_m_buff");
		m_gridMBuff = KUtil.FindComponentByName<UIGrid>(m_goMileageBuff, "grid_mbuff");
		m_svMBuff = KUtil.FindComponentByName<UIScrollView>(m_goMileageBuff, "sv_mbuff");
		m_labMBuffpoint = KUtil.FindComponentByName<UILabel>(m_goMileageBuff, "lab_mbuffpoint");
		m_labMBuffIncreaseRatio = KUtil.FindComponentByName<UILabel>(m_goMileageBuff, "lab_increaseValue");

		m_labATK = KUtil.FindComponentByName<UILabel>(gameObject, "lab_ATK");
		m_labDEF = KUtil.FindComponentByName<UILabel>(gameObject, "lab_DEF");
		m_labRES = KUtil.FindComponentByName<UILabel>(gameObject, "lab_RES");
		m_labHP = KUtil.FindComponentByName<UILabel>(gameObject, "lab_HP");

		this.InitGlobal();

		return true;
	}
	void InitGlobal()
	{
		// Only language index 1 or 4 makes this method look up lab2 and resize it to 520 by 45;
		// for any other language m_lab2 stays null.
		if(KMonoSingletonGeneratable<KLanguageManager>.Instance.CurrentLangIndex == 1 || KMonoSingletonGeneratable<KLanguageManager>.Instance.CurrentLangIndex == 4)
		{
			m_lab2 = KUtil.FindComponentByName<UILabel>(m_goMileageBuff, "lab2");
			m_lab2.width = 520;
			m_lab2.height = 45;
		}
	}
	void OpenMileageBuffTab()
	{				
		// Old cells are removed first, so repeated updates never stack duplicate tiers.
		NGUITools.DestroyChildren(m_gridMBuff.transform);
		
		int current = (int)KMonoSingletonGeneratable<KMy>.Instance.User.m_vPoint;
		// If no tier is reached, ratio stays 0 and the summary reads "+ 0 %".
		int ratio = 0;
		for(int i=0; i<KMonoSingletonGeneratable<KDataManager>.Instance.m_mileageBuffTable.Count; i++)
		{
			KMileageBuffData data = KMonoSingletonGeneratable<KDataManager>.Instance.m_mileageBuffTable[i];
			GameObject go = KMonoSingletonGeneratable<KResourceManager>.Instance.GetClone("gui/cell_mbuff");			
			KUtil.AttachNodeIdentity(m_gridMBuff.gameObject, go);
						
			UILabel labPoint = KUtil.FindComponentByName<UILabel>(go, "need_point");
			UILabel labIncreaseValue = KUtil.FindComponentByName<UILabel>(go, "value");
         
            string buffPoint = KString.FormatSubstring("{0:N}", ".", data.m_buffPoint);
            labPoint.text = KString.Format("{0} P", buffPoint);
			labIncreaseValue.text = KString.Format("{0} %", data.m_increaseValue);
			// Both sides are cast to int before comparing. Example: with 1500 points and tiers at
			// 1000 and 2000 in that order, the first tier sets ratio and the second is greyed, so
			// ratio keeps the 1000 tier's value.
			if((int)KMonoSingletonGeneratable<KMy>.Instance.User.m_vPoint >= (int)data.m_buffPoint)
			{
				ratio = (int)data.m_increaseValue;
			}
			else
			{
				labPoint.color = Color.gray;
				labIncreaseValue.color = Color.gray;
			}
		}
		// Reposition runs once, after every cell is attached, so the grid lays them out together.
		m_gridMBuff.Reposition();

		string point = KString.FormatSubstring("{0:N} P", ".", KMonoSingletonGeneratable<KMy>.Instance.User.m_vPoint);
		m_labMBuffpoint.text = KString.Format("{0} P", point);
		m_labMBuffIncreaseRatio.text = KString.Format("+ {0} %", ratio);
	}	
	#region Update
	public override void UpdateWindow()
	{
		this.OpenMileageBuffTab();
	}
	#endregion
}
