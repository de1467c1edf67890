/*
 * Lists owned mercenaries as enchant cells and unowned pets as create cells in one grid.
 * UpdateWindow clears m_counts and rebuilds the grid. Each owned mercenary other than unit index
 * 1001 gets an enchant cell. Each pet data entry whose index is neither 1001 nor an owned unit
 * index gets a create cell. For each enchant cell the window picks a ten-level or one-level step
 * and stores it in m_counts by mercenary id; OnClickEnchant reads it back. Button names carry the
 * id or pet index for the click handlers to parse.
 */
using System.Collections.Generic;
using UnityEngine;

public class KMercenaryWindow : KWindow
{
	UIGrid m_grid;

	List<TypeDefine.W2MercenaryInfo> m_mercenaryList = new List<TypeDefine.W2MercenaryInfo>();
	/// <summary>
	/// Maps mercenary id to its planned enchant step count, 10 or 1. It must be cleared before each
	/// rebuild, because AddEnchantTarget uses Dictionary.Add, which throws on a key that is already
	/// present.
	/// </summary>
	Dictionary<ulong, int> m_counts = new Dictionary<ulong, int>();
	
	public KMercenaryWindow()
	{
	}
	
	public override bool Init()
	{
		base.Init();

		m_grid = KUtil.FindComponentByName<UIGrid>(gameObject, "grid");

		return true;
	}

	#region Update
	public override void UpdateWindow()
	{
		m_counts.Clear();
		this.UpdateGetItems();
	}
	#endregion

	public void UpdateGetItems()
	{
		NGUITools.DestroyChildren(m_grid.transform);
		// Collects owned unit indexes, so the pet loop below can skip pets the user already has.
		List<int> list = new List<int>();
		List<TypeDefine.W2MercenaryInfo> _list = KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.GetAllMercenaryList();
		for (int i=0; i<_list.Count; i++)
		{
			TypeDefine.W2MercenaryInfo info =_list[i];
			// Unit 1001 is left out here and in the pet loop, so it never gets a cell of either
			// kind.
			if(info.m_unitIndex == 1001) continue;

            AddEnchantTarget(info);
			
			list.Add((int)info.m_unitIndex);
		}
		Dictionary<int, KPetData>.Enumerator e = KMonoSingletonGeneratable<KDataManager>.Instance.m_petDatas.GetEnumerator();
		while (e.MoveNext ())
		{
			KPetData data = e.Current.Value;
			if(data.m_index == 1001) continue;
			bool TF = false;
			// Linear search; TF becomes true when this pet's index matches an owned unit.
			for (int i=0; i<list.Count; i++)
			{
				if(data.m_index == list[i])
				{
					TF = true;
					break;
				}
			}		
			if(!TF) 
			{
				AddCreateTarget(data);
			}
		}
		m_grid.Reposition();
	}

	/// <summary>
	/// Returns true only if all ten steps, from level through level + 9, stay below
	/// DEFINE.DUGEON_MAX_FLOOR and the user holds both their summed gold and summed soul stones.
	/// Example: at level 5 it sums grow data for levels 5 to 14. It returns false as soon as any
	/// level + i reaches the cap.
	/// </summary>
	bool PossibleEnchant10(int soulStoneIndex, int level)
	{
		int needGold = 0;
		int needStoneCount = 0;
		for (int i=0; i<10; i++)
		{
			if(DEFINE.DUGEON_MAX_FLOOR <= level + i) {
				return false;
			}
			else
			{
				KMercenaryGrowData data = KMonoSingletonGeneratable<KDataManager>.Instance.GetMercenaryGrowData(level + i);
				needGold += data.m_needGold;
				needStoneCount += data.m_needSoulStone;
			}
		}
		// A missing stack counts as zero stones, which fails the check.
		KItem item = KMonoSingletonGeneratable<KMy>.Instance.User.GetItemByItemIndex(soulStoneIndex);
		if(item == null)
		{
			return false;
		}
		else
		{				
			if(item.m_count < needStoneCount)
			{
				return false;
			}
		}
		if(needGold > KMonoSingletonGeneratable<KMy>.Instance.User.m_gold)
		{
			return false;
		}

		return true;
	}

	/// <summary>
	/// Sums m_needGold over the grow data for level through level + count - 1; with count 1 it
	/// reads only the current level's row. It has no cap check, so count 10 is passed only after
	/// PossibleEnchant10 succeeds.
	/// </summary>
	int GetNeedGold(int level, int count)
	{
		int needGold = 0;
		for (int i=0; i<count; i++)
		{
			KMercenaryGrowData data = KMonoSingletonGeneratable<KDataManager>.Instance.GetMercenaryGrowData(level + i);
			needGold += data.m_needGold;
		}
		return needGold;
	}

	/// <summary>
	/// Same summing as GetNeedGold, but over m_needSoulStone.
	/// </summary>
	int GetNeedStoneCount(int level, int count)
	{		
		int needStoneCount = 0;
		for (int i=0; i<count; i++)
		{
			KMercenaryGrowData data = KMonoSingletonGeneratable<KDataManager>.Instance.GetMercenaryGrowData(level + i);
			needStoneCount += data.m_needSoulStone;
		}
		return needStoneCount;
	}

	/// <summary>
	/// Builds one enchant cell. It returns with no cell if the pet data or the grow data for the
	/// current level is missing, and in that case it also adds no m_counts entry. The clone is
	/// attached to the grid only at the end, after every label and button is set.
	/// </summary>
	void AddEnchantTarget(TypeDefine.W2MercenaryInfo info)
	{
		KPetData petData = KMonoSingletonGeneratable<KDataManager>.Instance.GetPetData((int)info.m_unitIndex);
		if(petData == null) return;

		KMercenaryGrowData growData = KMonoSingletonGeneratable<KDataManager>.Instance.GetMercenaryGrowData(info.m_level);
		if(growData == null) return;
		
		GameObject go = KMonoSingletonGeneratable<KResourceManager>.Instance.GetClone("gui/cell_mercenary_enchant");
		GameObject imgObj = KUtil.FindGameObjectByName(go, "img");
		UIButton btn = imgObj.GetComponent<UIButton>();
		UITexture img = imgObj.GetComponent<UITexture>();
		
		UILabel name = KUtil.FindComponentByName<UILabel>(go, "Name");
		name.text = KMonoSingletonGeneratable<KLanguageManager>.Instance.GetUiText(petData.m_langIdx);
		
		img.mainTexture = Resources.Load(KString.Format("texture/icon/{0}", petData.m_image)) as Texture;
		
		UILabel level = KUtil.FindComponentByName<UILabel>(go, "Level");
		
		GameObject enchantObj = KUtil.FindGameObjectByName(go, "EnchantBtn");    
		KButton enchantBtn = enchantObj.GetComponent<KButton>();
		// Both buttons are named with the mercenary id, so OnClickEnchant and OnClickEquip can
		// parse it back with ulong.Parse.
		enchantBtn.name = info.m_mercenaryId.ToString();
		UIEventListener.Get(enchantBtn.gameObject).onClick = this.OnClickEnchant;
		
		GameObject equipObj = KUtil.FindGameObjectByName(go, "EquipBtn");    
		KButton equipBtn = equipObj.GetComponent<KButton>();
		equipBtn.name = info.m_mercenaryId.ToString();
		UIEventListener.Get(equipBtn.gameObject).onClick = this.OnClickEquip;

		// A nonzero m_equipSlot disables the equip button.
		if(0 != info.m_equipSlot)
		{
			equipBtn.SetEnableButton(false);
		}

		int needGold = 0;
		int needStoneCount = 0;		
		// A ten-level plan is used if affordable; otherwise a one-level plan whose cost is checked
		// below.
		if(PossibleEnchant10(petData.m_soulStoneIndex, info.m_level))
		{
			needGold = this.GetNeedGold(info.m_level, 10);
			needStoneCount = this.GetNeedStoneCount(info.m_level, 10);
			m_counts.Add(info.m_mercenaryId, 10);
		}
		else
		{
			needGold = this.GetNeedGold(info.m_level, 1);
			needStoneCount = this.GetNeedStoneCount(info.m_level, 1);
			m_counts.Add(info.m_mercenaryId, 1);
		}

		// Example: a level 7 mercenary with a ten-step plan shows "LV.7 -> LV.17".
		level.text = "LV." + info.m_level.ToString() + " -> LV." + ((int)(info.m_level + m_counts[info.m_mercenaryId])).ToString();

		// Yellow marks a ten-step plan; one-step plans keep the label's default colour.
		if(m_counts[info.m_mercenaryId] == 10)
		{
			level.color = KUtil.ConvertColor(255, 255, 0);
		}

		GameObject costImgObj1 = KUtil.FindGameObjectByName(go, "item_1");
		UITexture costImg1 = KUtil.FindComponentByName<UITexture>(costImgObj1, "cost_img");
		UILabel costCount1 = KUtil.FindComponentByName<UILabel>(costImgObj1, "cost_count");
		
		// The first cost slot shows the icon of item data 900002 next to the summed gold.
		KItemData itemData1 = KMonoSingletonGeneratable<KDataManager>.Instance.GetItemData(900002);
		costImg1.mainTexture = Resources.Load(KString.Format("texture/icon/{0}", itemData1.m_image)) as Texture;
		costCount1.text = KString.Format("x {0}", needGold);
		// Short gold turns the count red and disables enchanting. For a one-step plan, this and
		// the stone check below are the only affordability checks.
		if(KMonoSingletonGeneratable<KMy>.Instance.User.m_gold < needGold)
		{
			costCount1.color = KUtil.ConvertColor(255, 0, 0);
			enchantBtn.SetEnableButton(false);
		}

		GameObject costImgObj2 = KUtil.FindGameObjectByName(go, "item_2");
		UITexture costImg2 = KUtil.FindComponentByName<UITexture>(costImgObj2, "cost_img");
		UILabel costCount2 = KUtil.FindComponentByName<UILabel>(costImgObj2, "cost_count");
		
		KItemData itemData2 = KMonoSingletonGeneratable<KDataManager>.Instance.GetItemData(petData.m_soulStoneIndex);
		costImg2.mainTexture = Resources.Load(KString.Format("texture/icon/{0}", itemData2.m_image)) as Texture;
		costCount2.text = KString.Format("x {0}", needStoneCount);

		KItem item = KMonoSingletonGeneratable<KMy>.Instance.User.GetItemByItemIndex(petData.m_soulStoneIndex);
		// Owning no soul stone item is treated the same as owning too few.
		if(item == null)
		{
			costCount2.color = KUtil.ConvertColor(255, 0, 0);
			enchantBtn.SetEnableButton(false);
		}
		else
		{				
			if(item.m_count < needStoneCount)
			{
				costCount2.color = KUtil.ConvertColor(255, 0, 0);
				enchantBtn.SetEnableButton(false);
			}
		}
				
		KUtil.AttachNodeIdentity(m_grid.gameObject, go);		
	}
	/// <summary>
	/// Builds a create cell whose slider and label show owned soul stones against the pet's
	/// required count. Example: 30 owned of 50 shows "30 / 50" with the slider at 0.6 and the
	/// create button disabled. At 50 or more, the button is enabled and wired to OnClickCreate.
	/// </summary>
	public void AddCreateTarget(KPetData data)
	{
		GameObject go = KMonoSingletonGeneratable<KResourceManager>.Instance.GetClone("gui/cell_mercenary_create");
		GameObject imgObj = KUtil.FindGameObjectByName(go, "img");
		UIButton btn = imgObj.GetComponent<UIButton>();
		UITexture img = imgObj.GetComponent<UITexture>();
		UITexture imgStone = KUtil.FindComponentByName<UITexture>(go, "stone");
		UIEventListener.Get(btn.gameObject).onClick = this.OnClickCreate;
		
		UILabel name = KUtil.FindComponentByName<UILabel>(go, "Name");
		name.text = KMonoSingletonGeneratable<KLanguageManager>.Instance.GetUiText(data.m_langIdx);
		
		img.mainTexture = Resources.Load(KString.Format("texture/icon/{0}", data.m_image)) as Texture;
		
		KItemData itemData = KMonoSingletonGeneratable<KDataManager>.Instance.GetItemData(data.m_soulStoneIndex);		
		imgStone.mainTexture = Resources.Load(KString.Format("texture/icon/{0}", itemData.m_image)) as Texture;

		UISlider progress = KUtil.FindComponentByName<UISlider>(go, "progress");
		UILabel per = KUtil.FindComponentByName<UILabel>(go, "per");
		
		int count = 0;
		KItem item = KMonoSingletonGeneratable<KMy>.Instance.User.GetItemByItemIndex(data.m_soulStoneIndex);
		if(item != null) {
			count = (int)item.m_count;
		}		
		int tmp1 = count;
		int tmp2 = data.m_soulStoneCount;
		per.text = KString.Format("{0} / {1}", tmp1, tmp2);
		
		KButton btnCreate = go.GetComponentInChildren<KButton>();
		
		float val = (float)tmp1 / (float)tmp2;
		progress.value = val;
		if(val >= 1.0f)
		{
			val = 1.0f;
			btnCreate.SetEnableButton(true);
			UIEventListener.Get(btnCreate.gameObject).onClick = this.OnClickCreate;
		}
		else
		{
			btnCreate.SetEnableButton(false);
		}
		
		// The create button is named with the pet index, which OnClickCreate parses.
		btnCreate.name = data.m_index.ToString();
		KUtil.AttachNodeIdentity(m_grid.gameObject, go);
	}

	/// <summary>
	/// Needs m_counts to hold this id from the last rebuild; the enchant task receives the stored
	/// step count.
	/// </summary>
	public void OnClickEnchant(GameObject go)
	{
		ulong oid = ulong.Parse(go.name);
		new PelveVio.EnchantMercenaryTask(oid, m_counts[oid]);
	}
	/// <summary>
	/// Returns without a task unless KUtil.IsIncludeNumber accepts the object's name; otherwise the
	/// name is parsed as an int and passed to CreateMercenaryTask.
	/// </summary>
	public void OnClickCreate(GameObject go)
	{
		if(!KUtil.IsIncludeNumber(go.name))
		{
			return;
		}
		int soulStoneItemIndex = int.Parse(go.name);
		new PelveVio.CreateMercenaryTask(soulStoneItemIndex);
	}

	public void OnClickEquip(GameObject go)
	{
		ulong oid = ulong.Parse(go.name);
		// The task receives 2 and the mercenary id parsed from the button name.
		new PelveVio.EquipMercenaryTask(2, oid);
	}
}
