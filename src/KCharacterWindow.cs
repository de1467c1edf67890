/*
 * Runs the character screen: a stat grid, the equipped items, a paged warehouse grid with category
 * tabs, and a mannequin drawn by an off-screen camera into a render texture. Init finds every
 * widget by name, clones the item buttons and wires the click handlers, and UpdateWindow redraws
 * everything from the KMy and KActorManager singletons. The sell, identify and extract toggles are
 * mutually exclusive modes: turning one on clears the selection and shows the select box,
 * warehouse clicks then add or remove items in m_selectedItems, and the action button sends the
 * chosen IDs in that mode's network request. Several buttons are renamed to an index string that
 * their click handler parses back with int.Parse or Enum.Parse.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


public class KCharacterWindow : KWindow
{
	/// <summary>
	/// One-based warehouse page; page 1 starts at item 0 of m_sortWarehouseItems, and
	/// OnClickSlotTab sets it from the tab's name.
	/// </summary>
	private int			m_page = 1;

	/// <summary>
	/// CreateRtt places the render camera at this point, and the mannequin is created 4 units in
	/// front of it at ground height.
	/// </summary>
	private const float RTT_POSITION_X = -3000.0f;
	private const float RTT_POSITION_Y = 0.8f;
	private const float RTT_POSITION_Z = -4.0f;

	public KCharacterWindow()
	{
	}

	/// <summary>
	/// Each lookup here is by object name, so renaming a prefab child breaks the matching field.
	/// The order also matters: CreateRtt must run before m_rtt is assigned to the texture widget.
	/// </summary>
	public override bool Init()
	{
		base.Init();

		m_rttCharacter = KUtil.FindComponentByName<UITexture>(gameObject, "rtt");
		m_rttCharacter.gameObject.SetActive(true);

		// The texture is built at four times the widget's size, so a 200 by 300 widget gets an 800
		// by 1200 render texture.
		CreateRtt(m_rttCharacter.width, m_rttCharacter.height);

		m_rttCharacter.mainTexture = m_rtt;

		string tabLabel = null;

		// Init Tab
		for (eITEM_CATEGORY category = eITEM_CATEGORY.WEAPON; (int)category < 6; ++category)
		{
			// RUNE_ITEM and COSTUME get no tab, so their m_tabs entries stay null; the loop covers
			// enum values from WEAPON up to 5.
			if ((int)category == (int)eITEM_CATEGORY.RUNE_ITEM)
			{

			}
			else if ((int)category == (int)eITEM_CATEGORY.COSTUME)
			{
			}
			else
			{
				int idx = (int)category;

				// The tab object is named tab{n}, where n is the enum value plus one, and it is
				// then renamed to the enum name so that OnClickTab can turn the name back into the
				// category.
				m_tabs[idx] = KUtil.FindComponentByName<UIButton>(gameObject, KString.Format("tab{0}", idx + 1));
				UIEventListener.Get(m_tabs[idx].gameObject).onClick = OnClickTab;
				m_tabs[idx].name = category.ToString();
				
				var tabLabels = m_tabs[idx].gameObject.GetComponentsInChildren<UILabel>();

				// tabLabel is declared outside the loop, so a category with no case here keeps the
				// label text of the previous tab.
				switch (category)
				{
					case eITEM_CATEGORY.WEAPON:
						tabLabel = KMonoSingletonGeneratable<KLanguageManager>.Instance.GetUiText(1040);
						break;
					case eITEM_CATEGORY.WEAR:
						tabLabel = KMonoSingletonGeneratable<KLanguageManager>.Instance.GetUiText(1041);
						break;
					case eITEM_CATEGORY.ACCESSORY:
						tabLabel = KMonoSingletonGeneratable<KLanguageManager>.Instance.GetUiText(173);
						break;
					case eITEM_CATEGORY.CONSUMABLE:
						tabLabel = KMonoSingletonGeneratable<KLanguageManager>.Instance.GetUiText(34); // 소모품
						break;
				}

				for (int i = 0; i < tabLabels.Length; ++i)
				{
					tabLabels[i].text = tabLabel;
				}
			}
		}

		// Init Slots
		GameObject slots = KUtil.FindGameObjectByName(gameObject, "pos_tab_slot", true);		

		// Page tabs are found by the names "1" to WAREHOUSE_MAX_COUNT, and OnClickSlotTab reads
		// that name as the page number.
		for (int i = 0; i < DEFINE.WAREHOUSE_MAX_COUNT; ++i)
		{
			int n = i+ 1;
			m_slotTabs[i] = KUtil.FindComponentByName<UIButton>(slots, n.ToString());			
			UIEventListener.Get(m_slotTabs[i].gameObject).onClick = OnClickSlotTab;
		}

		// The buy buttons are found as btn_buy_2, btn_buy_3 and so on, then renamed "1", "2" and
		// so on; for example, i = 0 finds btn_buy_2 and renames it "1". OnClickBuyWarehouse passes
		// that number to GetSlotShopData.
		for (int i = 0; i < DEFINE.BUY_WAREHOUSE_MAX_COUNT; ++i)
		{
			int n = i + 2;
			m_buyBtns[i] = KUtil.FindComponentByName<UIButton>(slots, KString.Format("btn_buy_{0}", n));		
			m_buyBtns[i].name = KString.Format("{0}", i+1); // index로 사용됨
			UIEventListener.Get(m_buyBtns[i].gameObject).onClick = OnClickBuyWarehouse;
		}

		// Init Presets
		UIScrollView scollView = KUtil.FindComponentByName<UIScrollView>(gameObject, "sv_preset");
		slots = KUtil.FindGameObjectByName(gameObject, "preset_tab", true);

		// Preset tabs keep their names "1" to PRESET_MAX_COUNT, which OnClickPresetTab parses. The
		// tab whose one-based number equals m_selectedPresetIndex starts toggled on.
		for (int i = 0; i < DEFINE.PRESET_MAX_COUNT; ++i)
		{
			int n = i + 1;
			m_presetTabs[i] = KUtil.FindComponentByName<UIButton>(slots, n.ToString());			
			UIEventListener.Get(m_presetTabs[i].gameObject).onClick = OnClickPresetTab;

			// Preset 프리셋 클릭했을때 touchEvent 가 name으로 검색하기 때문에 enable disable이 아닌
			// activate로 처리 해야함
			UIToggle ptg = m_presetTabs[i].GetComponent<UIToggle>();
			if (KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_selectedPresetIndex == n)
			{
				ptg.startsActive = true;
			}
			else
			{
				ptg.startsActive = false;
			}

			// drag scoller
			UIDragScrollView dragScroll = KUtil.AddComponet<UIDragScrollView>(m_presetTabs[i].gameObject);
			dragScroll.scrollView = scollView;
		}

		// Each preset buy button is renamed 2001 + i, so i = 0 gives "2001". OnClickBuyPreset
		// passes that value to SetPresetIndex.
		for (int i = 0; i < DEFINE.BUY_PRESET_MAX_COUNT; ++i)
		{
			int n = i + 2;
			m_buyPresetBtns[i] = KUtil.FindComponentByName<UIButton>(slots, KString.Format("btn_buy_{0}", n));
			m_buyPresetBtns[i].name = KString.Format("{0}", 2001 + i); // index로 사용됨
			UIEventListener.Get(m_buyPresetBtns[i].gameObject).onClick = OnClickBuyPreset;

			// drag scoller
			UIDragScrollView dragScroll = KUtil.AddComponet<UIDragScrollView>(m_buyPresetBtns[i].gameObject);
			dragScroll.scrollView = scollView;
		}
		// Init Equips
		GameObject equips = KUtil.FindGameObjectByName(gameObject, "equips", true);

		// Nine equipment anchors, named "0" to "8", each get a cloned cell_item button keyed by
		// (eITEM_SLOT)i. UpdateEquip later fills these buttons by the slot keys of
		// CurrentEquipItems.
		for (int i = 0; i < 9; ++i)
		{
			GameObject gotemp = KUtil.FindGameObjectByName(equips, i.ToString(), true);
			m_goEquips.Add((eITEM_SLOT)i, gotemp);

			GameObject gobtnItem = KMonoSingletonGeneratable<KResourceManager>.Instance.GetClone("gui/cell_item");
			KItemButton kbtnItem = gobtnItem.AddComponent<KItemButton>();
			kbtnItem.Init();
			m_equipItemBtns.Add((eITEM_SLOT)i, kbtnItem);

			KUtil.AttachNodeIdentity(gotemp, gobtnItem);

			UIEventListener.Get(gobtnItem).onClick = OnClickEquipItem;
			gobtnItem.SetActive(true);
		}

		// Init Ability Grid
		m_gridAbility = KUtil.FindComponentByName<UIGrid>(gameObject, "ability_grid");
		// The prefab's placeholder rows are removed. AddStatBar and AddStat rebuild the rows and
		// cache them in m_statistics.
		NGUITools.DestroyChildren(m_gridAbility.transform);

		// Init Warehouse
		equips = KUtil.FindGameObjectByName(gameObject, "warehouse_slots", true);

		// Warehouse buttons are stored by their position on the page, not by item index.
		// UpdateWarehouse maps item i to button i minus the page's start index.
		for (int i = 0; i < DEFINE.WAREHOUSE_SLOT_MAX_COUNT; ++i)
		{
			GameObject gotemp = KUtil.FindGameObjectByName(equips, i.ToString(), true);

			GameObject gobtnItem = KMonoSingletonGeneratable<KResourceManager>.Instance.GetClone("gui/cell_item");
			KItemButton kbtnItem = gobtnItem.AddComponent<KItemButton>();
			kbtnItem.Init();
			m_warehouseItemBtns.Add(kbtnItem);

			KUtil.AttachNodeIdentity(gotemp, gobtnItem);

			UIEventListener.Get(gobtnItem).onClick = OnClickWarehouseItem;
			gobtnItem.SetActive(true);
		}

		// This is the browse state that SetActiveActionButton(false) also produces: the item count
		// is shown, and the action button and select box are hidden.
		m_goInvenCount = KUtil.FindGameObjectByName(gameObject, "slot_frame", true);
		m_goActionBtn = KUtil.FindGameObjectByName(gameObject, "pos_btn", true);
		m_goInvenCount.SetActive(true);
		m_goActionBtn.SetActive(false);

		m_goSelectBox = KUtil.FindGameObjectByName(gameObject, "select_box", true);
		m_goSelectBox.SetActive(false);

		// toggle
		m_tglSell = KUtil.FindComponentByName<UIToggle>(gameObject, "tgl_sell");
		EventDelegate.Add(m_tglSell.onChange, OnChangeSell);
		
		m_tglIdentify = KUtil.FindComponentByName<UIToggle>(gameObject, "tgl_identify");
		EventDelegate.Add(m_tglIdentify.onChange, OnChangeIdentify);

		m_tglExtract = KUtil.FindComponentByName<UIToggle>(gameObject, "tgl_extract");
		EventDelegate.Add(m_tglExtract.onChange, OnChangeExtract);

		// Inactive children are included so that every label variant of each toggle gets its text.
		m_tglextractlab = m_tglExtract.gameObject.GetComponentsInChildren<UILabel>(true);
		m_tglidentifylab = m_tglIdentify.gameObject.GetComponentsInChildren<UILabel>(true);
		m_tglselllab = m_tglSell.gameObject.GetComponentsInChildren<UILabel>(true);

		UIButton temp = null;

		m_slotCount = KUtil.FindComponentByName<UILabel>(gameObject, "slot_count");

		m_labWeaponMasteryLevel = KUtil.FindComponentByName<UILabel>(gameObject, "weapon_master");
		m_labArmorMasteryLevel = KUtil.FindComponentByName<UILabel>(gameObject, "armor_master");
		m_labAccessoryMasteryLevel = KUtil.FindComponentByName<UILabel>(gameObject, "accessory_master");
		temp = KUtil.FindComponentByName<UIButton>(gameObject, "btn_mastery");
		UIEventListener.Get(temp.gameObject).onClick = OnClickMastery;

		// batch
		equips = KUtil.FindGameObjectByName(gameObject, "btn_batch", true);
		m_batch = KUtil.FindComponentByName<UILabel>(equips, "lab");
		m_batch.text = KMonoSingletonGeneratable<KLanguageManager>.Instance.GetUiText(7005);
		// The batch button opens the batch window. OnClickBath then sets its type from whichever
		// mode toggle is on.
		UIEventListener.Get(equips).onClick = OnClickBath;

		m_btnAction = KUtil.FindComponentByName<KButton>(gameObject, "btn_action");
		UIEventListener.Get(m_btnAction.gameObject).onClick = OnClickAction;

		m_labActionText = m_btnAction.gameObject.GetComponentInChildren<UILabel>();

		// Init sets the starting tab. Before Init runs, the field holds NONE.
		m_currentCategory = eITEM_CATEGORY.WEAPON;

		// Language
		for (int i = 0; i < m_tglextractlab.Length; ++i)
		{
			// All three label arrays are indexed by the extract array's length. The identify and
			// sell toggles therefore need at least as many labels as extract, or the indexing
			// throws.
			m_tglextractlab[i].text = KMonoSingletonGeneratable<KLanguageManager>.Instance.GetUiText(64);
			m_tglidentifylab[i].text = KMonoSingletonGeneratable<KLanguageManager>.Instance.GetUiText(3031);
			m_tglselllab[i].text = KMonoSingletonGeneratable<KLanguageManager>.Instance.GetUiText(71); // 판매
		}

		return true;
	}

	public override void Complete()
	{
	}

	/// <summary>
	/// Destroys the camera, the render texture and the mannequin, then clears the references, so
	/// that a later CreateRtt would build new ones instead of using destroyed objects.
	/// </summary>
	public override void Release()
	{
		NGUITools.Destroy(m_goCamera);
		NGUITools.Destroy(m_rtt);
		KMonoSingletonGeneratable<KActorManager>.Instance.RemoveManneguin();

		m_rttCharacter	= null;
		m_rtt			= null;
		m_goCamera		= null;
		m_camera		= null;
		m_mannequin		= null;
	}

	public override void UpdateWindow()
	{
		// All modes are switched off before the redraw, so the warehouse is drawn with no mode's
		// disabling rules. SetCategory runs last because it rebuilds the sorted list and then
		// draws the warehouse.
		m_tglSell.value = false;
		m_tglIdentify.value = false;
		m_tglExtract.value = false;

		UpdateMastery();
		UpdateAblility();
		UpdateEquip();
		UpdateItemCount();
		SetCategory(m_currentCategory);
	}

	public void UpdateMastery()
	{
		// Each label shows the enchant level of one category: weapon, wear and accessory.
		m_labWeaponMasteryLevel.text = KString.Format("{0}", KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.GetEnchantLevel(eITEM_CATEGORY.WEAPON));
		m_labArmorMasteryLevel.text = KString.Format("{0}", KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.GetEnchantLevel(eITEM_CATEGORY.WEAR));
		m_labAccessoryMasteryLevel.text = KString.Format("{0}", KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.GetEnchantLevel(eITEM_CATEGORY.ACCESSORY));
	}

	public void UpdateAblility()
	{
		// Each attribute is the item bonus truncated through float to int, plus the base status
		// truncated to int. For example, an item STR of 12.7 and a base of 30 give 42.
		int str = (int)(float)KMonoSingletonGeneratable<KActorManager>.Instance.Chamion.Ablility.m_itemSTR + (int)KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_status.m_str;
		int dex = (int)(float)KMonoSingletonGeneratable<KActorManager>.Instance.Chamion.Ablility.m_itemDEX + (int)KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_status.m_dex;
		int vit = (int)(float)KMonoSingletonGeneratable<KActorManager>.Instance.Chamion.Ablility.m_itemVIT + (int)KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_status.m_vit;
		int inte = (int)(float)KMonoSingletonGeneratable<KActorManager>.Instance.Chamion.Ablility.m_itemINT + (int)KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_status.m_int;

		KChampion champion = KMonoSingletonGeneratable<KActorManager>.Instance.Chamion;

		#region(Status bar text)

		// Rows are keyed by their label text, so only the first call creates rows, in this order;
		// later calls update values only. Two stats with the same label text would share one row.
		AddStatBar(KMonoSingletonGeneratable<KLanguageManager>.Instance.GetUiText(1000));
		AddStat(KMonoSingletonGeneratable<KLanguageManager>.Instance.GetUiText(1001), KString.FormatSubstring("{0:N}", ".", str));
		AddStat(KMonoSingletonGeneratable<KLanguageManager>.Instance.GetUiText(1002), KString.FormatSubstring("{0:N}", ".", vit));
		AddStat(KMonoSingletonGeneratable<KLanguageManager>.Instance.GetUiText(1003), KString.FormatSubstring("{0:N}", ".", inte));

		// 공격력
		AddStatBar(KMonoSingletonGeneratable<KLanguageManager>.Instance.GetUiText(1004));
		AddStat(KMonoSingletonGeneratable<KLanguageManager>.Instance.GetUiText(1005), KString.FormatSubstring("{0:N}", ".", champion.Ablility.DPS));

        AddStat(KMonoSingletonGeneratable<KLanguageManager>.Instance.GetUiText(1006), KString.FormatSubstring("{0:N}", ".", (int)champion.Ablility.Defense));
        AddStat(KMonoSingletonGeneratable<KLanguageManager>.Instance.GetUiText(1007), KString.FormatSubstring("{0:N}", ".", (int)champion.Ablility.Resist));
        AddStat(KMonoSingletonGeneratable<KLanguageManager>.Instance.GetUiText(1008), KString.FormatSubstring("{0:N}", ".", (int)champion.Ablility.m_maxHP));

		AddStatBar(KMonoSingletonGeneratable<KLanguageManager>.Instance.GetUiText(1009));
		AddStat(KMonoSingletonGeneratable<KLanguageManager>.Instance.GetUiText(1010), KString.Format("{0} - {1}", (int)champion.Ablility.m_realAttackMinDamage, (int)champion.Ablility.m_realAttackMaxDamage));
		// Physical attack is STR_PER_ATTACK times (base STR + item STR). Unlike str above, the
		// item bonus is not truncated before the multiplication here.
		AddStat(KMonoSingletonGeneratable<KLanguageManager>.Instance.GetUiText(1011), KString.Format("{0}", DEFINE.STR_PER_ATTACK * ((int)champion.ChampionInfo.m_status.m_str + champion.Ablility.m_itemSTR)));// 물리 공격력

		// Attack speed is formatted to three decimals and shown against a fixed 2 with F2, which
		// gives text like "x / 2.00".
		string aspd = KString.FormatSubstringOffset("{0:F3}", ".", 3, champion.Ablility.m_attackSpeed);
		AddStat(KMonoSingletonGeneratable<KLanguageManager>.Instance.GetUiText(1012), KString.Format("{0} / {1:F2}", aspd, 2)); // 공격 속도
		AddStat(KMonoSingletonGeneratable<KLanguageManager>.Instance.GetUiText(1013), KString.Format("{0} %", champion.Ablility.m_addAttackPercent));//추가 공격력 %
		AddStat(KMonoSingletonGeneratable<KLanguageManager>.Instance.GetUiText(1014), KString.Format("{0} %", (int)champion.Ablility.m_criticalChance));
		AddStat(KMonoSingletonGeneratable<KLanguageManager>.Instance.GetUiText(1015), KString.Format("{0} %", (int)champion.Ablility.m_criticalDamage));
		AddStat(KMonoSingletonGeneratable<KLanguageManager>.Instance.GetUiText(1016), KString.Format("{0} %", (int)champion.Ablility.m_skillDamage));

		// 방어력		
		AddStatBar(KMonoSingletonGeneratable<KLanguageManager>.Instance.GetUiText(1017));
		AddStat(KMonoSingletonGeneratable<KLanguageManager>.Instance.GetUiText(1018), KString.Format("{0}", DEFINE.STR_PER_DEFENSE * ((int)champion.ChampionInfo.m_status.m_str + champion.Ablility.m_itemSTR)));// 물리 방어력

		// Damage reduction and dodge are shown against their caps in DEFINE, and potion cooldown
		// against LIMIT.COOLTIME_POSION_MAX_REDUCE.
		AddStat(KMonoSingletonGeneratable<KLanguageManager>.Instance.GetUiText(1019), KString.Format("{0}% / {1}%", (int)champion.Ablility.m_reduceDamage, DEFINE.ABILITY_MAX_DMG_REDUCE));//데미지흡수
		AddStat(KMonoSingletonGeneratable<KLanguageManager>.Instance.GetUiText(1020), KString.Format("{0}%", (int)champion.Ablility.m_addHpPer));// 흡혈
		AddStat(KMonoSingletonGeneratable<KLanguageManager>.Instance.GetUiText(1021), KString.Format("{0} % / {1}%", (int)champion.Ablility.m_dodgeChance, DEFINE.ABILITY_MAX_DODGE));//회피율 

        AddStat(KMonoSingletonGeneratable<KLanguageManager>.Instance.GetUiText(1022), KString.Format("{0} % / {1} %", (int)champion.Ablility.m_coolTimePotionReduce, (int)LIMIT.COOLTIME_POSION_MAX_REDUCE));//쿨타임 단축
		AddStat(KMonoSingletonGeneratable<KLanguageManager>.Instance.GetUiText(1048), KString.Format("{0} %", (int)champion.Ablility.m_tenacity));

		// 특수능력치		
		AddStatBar(KMonoSingletonGeneratable<KLanguageManager>.Instance.GetUiText(1023));
		// KUtil.GetIncreasePercent converts the run speed rate into a percent before it is shown.
		AddStat(KMonoSingletonGeneratable<KLanguageManager>.Instance.GetUiText(1024), KString.Format("{0} %", KUtil.GetIncreasePercent(champion.Ablility.m_runSpeedRate)));// 이동속도
		AddStat(KMonoSingletonGeneratable<KLanguageManager>.Instance.GetUiText(1025), KString.Format("{0} %", (int)champion.Ablility.m_expBonus));// 경험치 보너스
		AddStat(KMonoSingletonGeneratable<KLanguageManager>.Instance.GetUiText(1026), KString.Format("{0} %", (int)champion.Ablility.m_goldBonus));//골드 보너스		
		// Without this flag, rows created in this pass would not be laid out until the grid next
		// repositions.
		m_gridAbility.repositionNow = true;
		#endregion
	}

	/// <summary>
	/// Returns null when no row exists yet for this label, because TryGetValue leaves the out value
	/// at its default.
	/// </summary>
	private GameObject GetStatistic(string name)
	{
		GameObject go;
		m_statistics.TryGetValue(name, out go);
		return go;
	}

	/// <summary>
	/// Creates a header row once per label text and never changes it afterward.
	/// </summary>
	private void AddStatBar(string name)
	{
		GameObject go = GetStatistic(name);

		if (null == go)
		{
			go = KMonoSingletonGeneratable<KResourceManager>.Instance.GetClone("gui/cell_statistic_bar");
			m_statistics.Add(name, go);

			KUtil.AttachNodeIdentity(m_gridAbility.gameObject, go);

			UILabel label = KUtil.FindComponentByName<UILabel>(go, "text");
			label.text = name;
		}
	}

	/// <summary>
	/// The label is set only when the row is created, but the value label is rewritten on every
	/// call, so repeated UpdateAblility calls refresh the numbers in place.
	/// </summary>
	private void AddStat(string name, string stat)
	{
		GameObject go = GetStatistic(name);

		if (null == go)
		{
			go = KMonoSingletonGeneratable<KResourceManager>.Instance.GetClone("gui/cell_statistic");
			m_statistics.Add(name, go);

			KUtil.AttachNodeIdentity(m_gridAbility.gameObject, go);

			UILabel label = KUtil.FindComponentByName<UILabel>(go, "text");
			label.text = name;
		}

		UILabel value = KUtil.FindComponentByName<UILabel>(go, "value");
		value.text = stat;
	}

	/// <summary>
	/// All equip buttons are hidden first, so a slot that is now empty does not keep showing its
	/// old item.
	/// </summary>
	private void UpdateEquip()
	{
		var btn = m_equipItemBtns.GetEnumerator();
		
		while (btn.MoveNext())
		{
			var item = btn.Current;
			item.Value.gameObject.SetActive(false);
		}

		KChampionInfo champInfo = KMonoSingletonGeneratable<KMy>.Instance.ChampInfo;

		if (champInfo.CurrentEquipItems != null)
		{
			var it = champInfo.CurrentEquipItems.GetEnumerator();

			while (it.MoveNext())
			{
				KItem item = it.Current.Value;

				KItemButton btnItem = null;
				// An equipped item whose slot key has no button, meaning any key outside 0 to 8,
				// is skipped. Each shown button is renamed equip_{type}.
				if (m_equipItemBtns.TryGetValue(it.Current.Key, out btnItem) == true)
				{
					btnItem.SetItem(item);
					btnItem.gameObject.SetActive(true);
					btnItem.name = KString.Format("equip_{0}", (int)item.m_type);
				}
			}
		}
	}

	/// <summary>
	/// User.GetSortItems fills m_sortWarehouseItems for the category. m_page is not reset here, so
	/// a category switch keeps the current page.
	/// </summary>
	public void SetCategory(eITEM_CATEGORY category)
	{
		m_currentCategory = category;
		KMonoSingletonGeneratable<KMy>.Instance.User.GetSortItems(category, 6, ref m_sortWarehouseItems);
		UpdateWarehouse();
	}

	/// <summary>
	/// Sorts by m_index in descending order because b is compared to a. For example, indices 3, 10
	/// and 7 become 10, 7, 3.
	/// </summary>
	void SortByIndex(ref List<KItem> items)
	{
		items.Sort((KItem a, KItem b) => 
			{
				return b.m_index.CompareTo(a.m_index);
			});
	}

	/// <summary>
	/// Every button is hidden first. Only the slice for m_page is then filled, and when the page
	/// starts past the end of the list, nothing is shown.
	/// </summary>
	public void UpdateWarehouse()
	{
		for (int i = 0; i < m_warehouseItemBtns.Count; ++i)
		{
			m_warehouseItemBtns[i].gameObject.SetActive(false);
		}

		// Example: with 30 slots per page, page 2 starts at item 30, and items 30 to 59 fill
		// buttons 0 to 29.
		int startIndex = (m_page - 1) * DEFINE.WAREHOUSE_SLOT_MAX_COUNT;
		int maxItems = DEFINE.WAREHOUSE_SLOT_MAX_COUNT;

		for (int i = startIndex; i < m_sortWarehouseItems.Count; ++i)
		{
			KItem item = m_sortWarehouseItems[i];
			
			KItemButton btnItem = m_warehouseItemBtns[i - startIndex];
			btnItem.SetItem(item);
			btnItem.gameObject.SetActive(true);
			btnItem.SetDisable(false);
			btnItem.SetActiveSelected(IsSelectedItem(item));
			// The name uses the item's position in the whole sorted list, not the button's
			// position on the page.
			btnItem.name = KString.Format("storage_{0}", i);

			// toggle에 따라 비 활성화 
			// toggle 활성화 시켰을시에 콘수머블 비활성화 무조건 되어야한다
			if(m_tglSell.value == true || m_tglExtract.value == true)
			{
				if(item.m_type == eITEM_TYPE.CONSUMABLE || item.m_isLock == true)
				{
					btnItem.SetDisable(true);
				}

				if(m_tglExtract.value == true)
				{
					// 룬은 배치시에 포함 시키지않는다
					if(item.m_type == eITEM_TYPE.RUNE)
					{
						btnItem.SetDisable(true);
					}
				}
			}
			else if (m_tglIdentify.value == true)
			{
				if (item.m_type == eITEM_TYPE.CONSUMABLE || item.m_identify == true)
				{
					btnItem.SetDisable(true);
				}
			}

			// Counts down the slots filled so the loop stops after one full page.
			maxItems--;

			if (maxItems == 0)
				break;
		}

		// Owned pages come from integer division of the warehouse capacity by the page size. For
		// example, 90 divided by 30 gives 3, so tabs 1 to 3 are shown.
		int slotCount = KMonoSingletonGeneratable<KMy>.Instance.User.m_warehouseCount / DEFINE.WAREHOUSE_SLOT_MAX_COUNT;

		for (int i = 0; i < m_slotTabs.Length; ++i)
		{
			if (i < slotCount)
				m_slotTabs[i].gameObject.SetActive(true);
			else
				m_slotTabs[i].gameObject.SetActive(false);
		}

		// Only the buy button for the next page is shown: button i stands for page i + 2. With 3
		// owned pages, only i = 2 is shown, which is btn_buy_4, renamed "3".
		for (int i = 0; i < m_buyBtns.Length; ++i)
		{
			int n = i + 2;
			if (n == (slotCount + 1))
				m_buyBtns[i].gameObject.SetActive(true);
			else
				m_buyBtns[i].gameObject.SetActive(false);
		}

		// Preset tabs follow the same rule as the page tabs, counted from m_presetCount.
		for (int i = 0; i < m_presetTabs.Length; ++i)
		{
			if (i < KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_presetCount)
				m_presetTabs[i].gameObject.SetActive(true);
			else
				m_presetTabs[i].gameObject.SetActive(false);
		}
		
		// With 2 presets owned, only i = 1 is shown, which is the button named "2002".
		for (int i = 0; i < m_buyPresetBtns.Length; ++i)
		{
			int n = i + 2;
			if (n == KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_presetCount + 1)
			  m_buyPresetBtns[i].gameObject.SetActive(true);
			else
			  m_buyPresetBtns[i].gameObject.SetActive(false);

		}

	}

	/// <summary>
	/// Shows the items held against the warehouse capacity, for example "45/90".
	/// </summary>
	private void UpdateItemCount()
	{
		int curCount = KMonoSingletonGeneratable<KMy>.Instance.User.m_warehouse.Count;
		m_slotCount.text = KString.Format("{0}/{1}", curCount, KMonoSingletonGeneratable<KMy>.Instance.User.m_warehouseCount);
	}

	/// <summary>
	/// Each of the camera, the texture and the mannequin is built only while its field is null.
	/// Release destroys them and nulls the fields, so a later call builds fresh ones.
	/// </summary>
	private void CreateRtt(int width, int height)
	{
		if (m_camera == null)
		{
			m_goCamera = new GameObject("rtt camera");
			m_goCamera.transform.position = new Vector3(RTT_POSITION_X, RTT_POSITION_Y, RTT_POSITION_Z);
			m_goCamera.transform.rotation = Quaternion.Euler(0, -45.0f, 0);

			m_camera = m_goCamera.AddComponent<Camera>();
			// The mask starts at zero so that the camera draws only the RTT layer and none of the
			// scene.
			m_camera.cullingMask = 0;
			m_camera.cullingMask |= 1 << LayerMask.NameToLayer("RTT");
			m_camera.clearFlags = CameraClearFlags.Color;
			m_camera.backgroundColor = KUtil.ConvertColorA(54.0f, 54.0f, 54.0f, 255.0f);
			m_camera.fieldOfView = 30.0f;
		}

		if (m_rtt == null)
		{
			int w = width * 4;
			int h = height * 4;
			int depth = 16;

			m_rtt = new RenderTexture(w, h, depth, RenderTextureFormat.ARGB32);
			m_camera.targetTexture = m_rtt;
			// The texture is given to the camera before this first render, so that render goes
			// into the texture and not to the screen.
			m_camera.Render();
		}

		if (m_mannequin == null)
		{
			// The camera has yaw -45, and the mannequin gets yaw 135, which is the camera's yaw
			// plus 180, so it faces the camera. It stands 4 units ahead of the camera with y set
			// to 0.
			Vector3 pos = m_camera.transform.position + m_camera.transform.forward * 4.0f;
			pos.y = 0;

			m_mannequin = KMonoSingletonGeneratable<KActorManager>.Instance.CreateMannequin(pos, Quaternion.Euler(0, 135.0f, 0));
		}

	}

	/// <summary>
	/// Empties the selection, removes every highlight and disables the action button. The mode
	/// handlers and the Process methods call this to return to an empty selection.
	/// </summary>
	public void ClearAllSelectedItem()
	{
		m_selectedItems.Clear();

		for (int i = 0; i < m_warehouseItemBtns.Count; ++i)
		{
			KItemButton btn = m_warehouseItemBtns[i];
			btn.SetActiveSelected(false);
		}

		m_btnAction.SetEnableButton(false);
	}

	/// <summary>
	/// Selection is keyed by item ID, so a different KItem object with the same ID counts as
	/// selected.
	/// </summary>
	private bool IsSelectedItem(KItem item)
	{
		KItem selectItem = null;
		return m_selectedItems.TryGetValue(item.m_ID, out selectItem);
	}

	/// <summary>
	/// Adds the item when it is absent and removes it when present. The action button is enabled
	/// only while at least one item is selected.
	/// </summary>
	private void ToggleSelectItem(KItem item)
	{
		KItem selectItem = null;

		if (m_selectedItems.TryGetValue(item.m_ID, out selectItem))
		{
			m_selectedItems.Remove(item.m_ID);
		}
		else
		{
			m_selectedItems.Add(item.m_ID, item);
		}

		if (m_selectedItems.Count > 0)
		{
			m_btnAction.SetEnableButton(true);
		}
		else
		{
			m_btnAction.SetEnableButton(false);
		}
	}

	/// <summary>
	/// go.name holds the enum name that Init gave the tab.
	/// </summary>
	public void OnClickTab(GameObject go)
	{
		eITEM_CATEGORY category = (eITEM_CATEGORY)Enum.Parse(typeof(eITEM_CATEGORY), go.name);
		SetCategory(category);
	}

	/// <summary>
	/// The clicked item's ID is stored in KMy before the item window is created and shown for it.
	/// </summary>
	public void OnClickEquipItem(GameObject go)
	{
		var btn		= go.GetComponent<KItemButton>();
		var item	= btn.m_item;

		KMonoSingletonGeneratable<KMy>.Instance.m_selectItemID = btn.m_item.m_ID;

		KMonoSingletonGeneratable<KGUI>.Instance.CreateUIItem();
		KMonoSingletonGeneratable<KGUI>.Instance.ItemWindow.VisibleEquipItem(btn.m_item);
	}

	public void OnClickWarehouseItem(GameObject go)
	{
		var btn		= go.GetComponent<KItemButton>();
		var item	= btn.m_item;

		KMonoSingletonGeneratable<KSoundManager>.Instance.PlaySoundFx("kfx_menu_click_0001");

		// The select box is shown only while a mode toggle is on, so its visibility decides
		// between selecting the item and using it.
		if (m_goSelectBox.activeSelf)
		{
			// 드리그나인 미션시 펫이 등록되있으면 비활성화 되어야함
			if(btn.IsBlock() == true)
			{
				return;
			}

			ToggleSelectItem(item);
			btn.SetActiveSelected(IsSelectedItem(item));
		}
		else
		{
			KMonoSingletonGeneratable<KMy>.Instance.m_selectItemID = item.m_ID;

			// For these item indices, one copy is opened at once. With more copies, a dialog asks:
			// OK opens every copy with this index, and Cancel opens only the clicked copy.
			if (item.m_index == 8// enigmatic_symbol
                || item.m_index == 27 // 지네의 엔마틱 심볼
                || item.m_index == 28 // 드래곤의 엔마틱 심볼
                || item.m_index == 29 // 그림자의 엔마틱 심볼
                || item.m_index == 910001 // 드리그나인의 엔마틱 심볼
                || item.m_index == 910002 // 타이탄의 엔마틱 심볼
                || item.m_index == 910003 // 지배자의 엔마틱 심볼
                || item.m_index == 910004 // 세계수의 엔마틱 심볼
                )
			{
				//1개만 있다면
				if (KMonoSingletonGeneratable<KMy>.Instance.User.GetCountExsitsItemIndex(item.m_index) == 1)
				{
					List<ulong> lsOpenitems = new List<ulong>();
					lsOpenitems.Add(item.m_ID);
					KMonoSingletonGeneratable<KNetwork>.Instance.REQ_ITEM_OPEN_ENIGMATIC(lsOpenitems);
				}
				else
				{
					List<ulong> lsOpenitems = new List<ulong>();
					lsOpenitems.Add(item.m_ID);

					List<ulong> lsAllitems = new List<ulong>();
					KMonoSingletonGeneratable<KMy>.Instance.User.GetItems(item.m_index, ref lsAllitems);

					KItemData data = KMonoSingletonGeneratable<KDataManager>.Instance.GetConsumableItemData(item.m_index);
					string name = KMonoSingletonGeneratable<KLanguageManager>.Instance.GetItemText(data.m_index);
					string desc = KString.Format("{0} \n\n {1}", name, KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(151));
					
					KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(eMASSEGE_TYPE.OK_CANCEL, 
						KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(200),
						desc,
						(GameObject sender) =>
						{
							KMonoSingletonGeneratable<KNetwork>.Instance.REQ_ITEM_OPEN_ENIGMATIC(lsAllitems);
						},
						(GameObject sender) =>
						{
							KMonoSingletonGeneratable<KNetwork>.Instance.REQ_ITEM_OPEN_ENIGMATIC(lsOpenitems);
						},
						false
						);
				}
			}
			else if (item.m_index == 22) // 비밀의 던전 드랍 템
			{
				// Opening this item asks for confirmation first. Cancel passes null, so nothing
				// happens.
				KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(eMASSEGE_TYPE.OK_CANCEL,
						KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(200),
						KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(3),
						(GameObject sender) =>
						{
							KMonoSingletonGeneratable<KNetwork>.Instance.REQ_OPEN_SECRETDUNGEON(1u);
						},
						null,
						false
						);
			}
			else
			{
				if (item.m_identify == false)
				{
					// An unidentified item needs an identify item with index 900005 or the
					// identify package. Only the item's absence is checked here, not its count,
					// before the confirm dialog sends the identify request.
					KItem identItem = KMonoSingletonGeneratable<KMy>.Instance.User.GetItemByItemIndex(900005);
					if (identItem == null && KMonoSingletonGeneratable<KPackageManager>.Instance.IsApplyPackage((int)eITEM_PACKAGE.IDENTITYITEM) == false)
					{
						KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(eMASSEGE_TYPE.OK,
							KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(200),
							KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(4));
						return;
					}

					List<ulong> itemIDs = new List<ulong>();
					itemIDs.Add(item.m_ID);

					var msgBox = KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(eMASSEGE_TYPE.OK_CANCEL,
						KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(200),
						KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(5),
						(GameObject sender) =>
						{
							KMonoSingletonGeneratable<KNetwork>.Instance.REQ_ITEM_IDENTITY(itemIDs);
						});
				}
				else
				{
					KMonoSingletonGeneratable<KGUI>.Instance.CreateUIItem();
					KMonoSingletonGeneratable<KGUI>.Instance.ItemWindow.VisibleItem();
				}
			}
		}
	}

	public void OnClickHelp(GameObject go)
	{
		KMonoSingletonGeneratable<KHelpSystem>.Instance.OpenHelp(4, false);
	}

	public void OnClickPet(GameObject go)
	{
		KMonoSingletonGeneratable<KGUI>.Instance.CreateUIMercenary();
	}

	/// <summary>
	/// go.name holds the 2001 + i value set in Init.
	/// </summary>
	public void OnClickBuyPreset(GameObject go)
	{
		// index
		int presetIndex = int.Parse(go.name);
		KMonoSingletonGeneratable<KGUI>.Instance.CreateUIBuyPresetSlot();
		KMonoSingletonGeneratable<KGUI>.Instance.BuyPresetSlotWindow.SetPresetIndex(presetIndex);
	}

	/// <summary>
	/// go.name holds the index set in Init, and it selects the slot shop entry whose price the
	/// dialog shows.
	/// </summary>
	public void OnClickBuyWarehouse(GameObject go)
	{
		
		int index = int.Parse(go.name);

		var data = KMonoSingletonGeneratable<KDataManager>.Instance.GetSlotShopData(index);

		KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBoxEx(eMASSEGE_TYPE.OK_CANCEL,
				KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(200),
				KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(123),
				"inven_003",
				data.m_price,
				(GameObject sender) =>
				{
					// The diamonds are checked when OK is pressed, not when the dialog opens.
					if (KMonoSingletonGeneratable<KMy>.Instance.User.m_diamond < data.m_price)
					{
						KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(eMASSEGE_TYPE.OK,
						KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(200),
						KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(6));
					}
					else
					{
						KMonoSingletonGeneratable<KNetwork>.Instance.REQ_BUY_WAREHOUSE(index);
					}
				});
	}

	/// <summary>
	/// A click on the preset that is already selected sends no request.
	/// </summary>
	public void OnClickPresetTab(GameObject go)
	{
		int index = int.Parse(go.name);

		if(KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.PresetIndex == index)
		{
			return;
		}

		KMonoSingletonGeneratable<KNetwork>.Instance.REQ_SELECT_PRESET(index);
	}

	/// <summary>
	/// The selection is not cleared, so items on other pages stay selected.
	/// </summary>
	public void OnClickSlotTab(GameObject go)
	{
		m_page = int.Parse(go.name);
		UpdateWarehouse();
	}
	
	/// <summary>
	/// When all four base attributes already equal the champion data, there is nothing to reset,
	/// and only a message is shown. Otherwise a paid confirmation sends REQ_INIT_STATUS.
	/// </summary>
	public void OnClickResetStatPoint(GameObject go)
	{
		KChampData data = KMonoSingletonGeneratable<KDataManager>.Instance.GetChampData(KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_index);

		if (data.m_str == KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_status.m_str &&
			data.m_dex == KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_status.m_dex &&
			data.m_vit == KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_status.m_vit &&
			data.m_int == KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_status.m_int)
		{
			KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(eMASSEGE_TYPE.OK,
				KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(200),
				KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(7));
			return;
		}

		KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBoxEx(eMASSEGE_TYPE.OK_CANCEL,
					KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(200),
					KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(124),
					"inven_003",
					KMonoSingletonGeneratable<KConfig>.Instance.m_cfgData.m_resurrectionCont				
					,
					(GameObject sender) =>
					{
						KMonoSingletonGeneratable<KNetwork>.Instance.REQ_INIT_STATUS();
					});
	}

	/// <summary>
	/// Returns false only when there is neither an identify item nor the package, and in that case
	/// it also clears the selection.
	/// </summary>
	public bool ProcessIdentify()
	{
		KItem identItem = KMonoSingletonGeneratable<KMy>.Instance.User.GetItemByItemIndex(900005);
		if (identItem == null || identItem.m_count == 0)
		{
			if (KMonoSingletonGeneratable<KPackageManager>.Instance.IsApplyPackage((int)eITEM_PACKAGE.IDENTITYITEM) == false)
			{
				KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(eMASSEGE_TYPE.OK,
					KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(200),
					KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(4));

				ClearAllSelectedItem();

				return false;
			}
		}

		UpdateWarehouse();
		SetActiveActionButton(false);

		// With identify items owned, at most their count of items is sent. With only the package,
		// the limit is the number selected, so all of them are sent. For example, 3 owned and 5
		// selected sends the first 3 non-consumables in the dictionary's order.
		int identityItemCount = (identItem != null && identItem.m_count > 0) ? (int)identItem.m_count : m_selectedItems.Count;

		if (m_selectedItems.Count > 0)
		{

			List<ulong> itemIDs = new List<ulong>();
			var it = m_selectedItems.GetEnumerator();

			while (it.MoveNext())
			{
				if (identityItemCount <= 0)
				{
					break;
				}

				KItem item = it.Current.Value;

				if(item == null)
				{
					continue;
				}

				// 소비템 감정 안됨
				if(item.m_type == eITEM_TYPE.CONSUMABLE)
				{
					continue;
				}

				itemIDs.Add(item.m_ID);
				identityItemCount--;
			}

			if (itemIDs.Count > 0)
			{
				KMonoSingletonGeneratable<KNetwork>.Instance.REQ_ITEM_IDENTITY(itemIDs);
			}

			ClearAllSelectedItem();
		}

		return true;
	}

	/// <summary>
	/// The three mode handlers follow the same pattern. SetActiveActionButton(true) comes after the
	/// other toggles are cleared, so if clearing them runs their off branch, which hides the action
	/// button, the button still ends up shown.
	/// </summary>
	void OnChangeSell()
	{
		KMonoSingletonGeneratable<KSoundManager>.Instance.PlaySoundFx("kfx_menu_click_0001");

		if (m_tglSell.value == true)
		{
			ClearAllSelectedItem();
			m_tglIdentify.value = false;
			m_tglExtract.value = false;
			UpdateWarehouse();
			SetActiveActionButton(true);

			m_labActionText.text = KMonoSingletonGeneratable<KLanguageManager>.Instance.GetUiText(71); // 판매
		}
		else
		{
			SetActiveActionButton(false);
			ClearAllSelectedItem();
			UpdateWarehouse();
		}
	}

	void OnChangeIdentify()
	{
		KMonoSingletonGeneratable<KSoundManager>.Instance.PlaySoundFx("kfx_menu_click_0001");

		if (m_tglIdentify.value == true)
		{
			ClearAllSelectedItem();
			m_tglSell.value = false;
			m_tglExtract.value = false;
			UpdateWarehouse();
			SetActiveActionButton(true);
			m_labActionText.text = KMonoSingletonGeneratable<KLanguageManager>.Instance.GetUiText(3031);	// 감정
		}
		else
		{
			SetActiveActionButton(false);
			ClearAllSelectedItem();
			UpdateWarehouse();
		}
	}

	void OnClickMastery(GameObject go)
	{
		KMonoSingletonGeneratable<KGUI>.Instance.CreateUIMastery();
	}

	void OnChangeExtract()
	{
		KMonoSingletonGeneratable<KSoundManager>.Instance.PlaySoundFx("kfx_menu_click_0001");

		if (m_tglExtract.value == true)
		{
			ClearAllSelectedItem();
			m_tglSell.value = false;
			m_tglIdentify.value = false;
			UpdateWarehouse();
			SetActiveActionButton(true);
			m_labActionText.text = KMonoSingletonGeneratable<KLanguageManager>.Instance.GetUiText(64);
		}
		else
		{
			SetActiveActionButton(false);
			ClearAllSelectedItem();
			UpdateWarehouse();
		}
	}

	/// <summary>
	/// With no mode on, the click does nothing.
	/// </summary>
	void OnClickAction(GameObject go)
	{
		if (m_tglSell.value == true)
		{
			ItemSell();
		}
		else if (m_tglExtract.value == true)
		{
			ItemExtract();
		}
		else if (m_tglIdentify.value == true)
		{
			ItemIdentify();
		}
	}

	/// <summary>
	/// The batch window is always created, but its type is set only when a mode is on.
	/// </summary>
	void OnClickBath(GameObject go)
	{
		KMonoSingletonGeneratable<KGUI>.Instance.CreateUIBatch();

		if (m_tglSell.value == true)
		{
			KMonoSingletonGeneratable<KGUI>.Instance.BatchWindow.SetBatchType(eBATH_TYPE.SELL);
		}
		else if (m_tglExtract.value == true)
		{
			KMonoSingletonGeneratable<KGUI>.Instance.BatchWindow.SetBatchType(eBATH_TYPE.EXTRACT);
		}
		else if (m_tglIdentify.value == true)
		{
			KMonoSingletonGeneratable<KGUI>.Instance.BatchWindow.SetBatchType(eBATH_TYPE.IDENTIFY);
		}
	}
	

	/// <summary>
	/// Compares the item class as an int, so any class ordered at or above LEGEND counts.
	/// </summary>
	private bool IsIncludeLegendItem()
	{
		var it = m_selectedItems.GetEnumerator();

		while (it.MoveNext())
		{
			KItem item = it.Current.Value;
			if ((int)item.m_class >= (int)eITEM_CLASS.LEGEND)
			{
				return true;
			}
		}

		return false;
	}

	/// <summary>
	/// The action button and select box are shown together and the item count is shown opposite
	/// them. OnClickWarehouseItem reads the select box's state to decide whether clicks select
	/// items.
	/// </summary>
	public void SetActiveActionButton(bool active)
	{
		m_goActionBtn.SetActive(active);
		m_goInvenCount.SetActive(!active);
		m_goSelectBox.SetActive(active);
	}

	/// <summary>
	/// Turns every mode off and returns to browsing with an empty selection.
	/// </summary>
	public void Reset()
	{
		m_tglSell.value = false;
		m_tglExtract.value = false;
		m_tglIdentify.value = false;
		SetActiveActionButton(false);
		ClearAllSelectedItem();
		UpdateWarehouse();
	}

	/// <summary>
	/// Consumables are left out. The request is still sent whenever something was selected, even
	/// when all of it was filtered out.
	/// </summary>
	void ProcessExtract()
	{
		UpdateWarehouse();
		SetActiveActionButton(false);

		if (m_selectedItems.Count > 0)
		{
			List<ulong> itemIDs = new List<ulong>();
			var it = m_selectedItems.GetEnumerator();
			while (it.MoveNext())
			{
				KItem item = it.Current.Value;

				// 소비템 배치 안됨
				if(item.m_type == eITEM_TYPE.CONSUMABLE)
				{
					continue;
				}

				itemIDs.Add(item.m_ID);
			}

			KMonoSingletonGeneratable<KNetwork>.Instance.REQ_ITEM_EXTRACT(itemIDs);
			ClearAllSelectedItem();
		}
	}

	/// <summary>
	/// A selection with a legend-class item needs confirmation. Cancel leaves the selection and
	/// mode as they were.
	/// </summary>
	void ItemExtract()
	{
		if (IsIncludeLegendItem() == true)
		{
			KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(eMASSEGE_TYPE.OK_CANCEL,
					KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(200),
					KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(9),
					(GameObject sender) =>
					{
						ProcessExtract();
					});
		}
		else
		{
			ProcessExtract();
		}
	}

	/// <summary>
	/// Sends nothing when the selection is empty. ProcessIdentify repeats the refresh and the
	/// hiding of the action button.
	/// </summary>
	void ItemIdentify()
	{
		UpdateWarehouse();
		SetActiveActionButton(false);

		if (m_selectedItems.Count > 0)
		{
			ProcessIdentify();
		}
	}

	/// <summary>
	/// This works like ItemExtract, with its own warning text.
	/// </summary>
	void ItemSell()
	{
		if (IsIncludeLegendItem() == true)
		{

			KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(eMASSEGE_TYPE.OK_CANCEL,
					KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(200),
					KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(8),
					(GameObject sender) =>
					{
						ProcessSell();
					});
		}
		else
		{
			ProcessSell();
		}

	}

	/// <summary>
	/// Consumables are left out of the sale. The selection is cleared after the request is sent.
	/// </summary>
	void ProcessSell()
	{
		UpdateWarehouse();
		SetActiveActionButton(false);

		if (m_selectedItems.Count > 0)
		{
			List<ulong> itemIDs = new List<ulong>();
			var it = m_selectedItems.GetEnumerator();
			while (it.MoveNext())
			{
				KItem item = it.Current.Value;
				if(item.m_type != eITEM_TYPE.CONSUMABLE)
				{
					itemIDs.Add(item.m_ID);
				}
			}

			KMonoSingletonGeneratable<KNetwork>.Instance.REQ_ITEM_SELL(itemIDs);
			ClearAllSelectedItem();
		}
	}

	#region Private Field
	/// <summary>
	/// The widget that shows m_rtt. Release only drops this reference; it does not destroy the
	/// widget.
	/// </summary>
	private UITexture				    m_rttCharacter;
	private RenderTexture				m_rtt;
	private GameObject					m_goCamera;
	private Camera						m_camera;
	private KMannequin					m_mannequin;

	/// <summary>
	/// This array is indexed by the category's enum value. Slots for RUNE_ITEM and COSTUME stay
	/// null.
	/// </summary>
	private UIButton[]					m_tabs = new UIButton[6];
	private UILabel						m_labWeaponMasteryLevel;
	private UILabel						m_labArmorMasteryLevel;
	private UILabel						m_labAccessoryMasteryLevel;

	private UIGrid						m_gridAbility;

	/// <summary>
	/// The equipment anchor objects by slot; the buttons in m_equipItemBtns are attached to them.
	/// </summary>
	private Dictionary<eITEM_SLOT, GameObject>		m_goEquips = new Dictionary<eITEM_SLOT, GameObject>();
	private Dictionary<eITEM_SLOT, KItemButton>		m_equipItemBtns = new Dictionary<eITEM_SLOT, KItemButton>();

	private List<KItemButton>			m_warehouseItemBtns = new List<KItemButton>();
    /// <summary>
    /// The items selected in the current mode, keyed by item ID. The Process methods send these
    /// IDs.
    /// </summary>
    private Dictionary<ulong, KItem>     m_selectedItems = new Dictionary<ulong, KItem>();

    private UIButton[] m_slotTabs = new UIButton[DEFINE.WAREHOUSE_MAX_COUNT];
    private UIButton[] m_buyBtns = new UIButton[DEFINE.BUY_WAREHOUSE_MAX_COUNT];

    // 프리셋
    private UIButton[] m_presetTabs = new UIButton[DEFINE.PRESET_MAX_COUNT];
    private UIButton[] m_buyPresetBtns = new UIButton[DEFINE.BUY_PRESET_MAX_COUNT];

	private UIToggle					m_tglSell;
	private UIToggle					m_tglIdentify;
	private UIToggle					m_tglExtract;

	private UILabel[]					m_tglextractlab;
	private UILabel[]					m_tglidentifylab;
	private UILabel[]					m_tglselllab;

    private UILabel m_WeaponHightLight;
    private UILabel m_Weapon;

    private UILabel m_DefenseHightLight;
    private UILabel m_Defense;

    private UILabel m_accessoryHightLight;
    private UILabel m_accessory;

    private UILabel m_NormalHightLight;
    private UILabel m_Normal;

    private UILabel m_batch;

	GameObject							m_goSelectBox;
	GameObject							m_goInvenCount;
	GameObject							m_goActionBtn;
	UILabel								m_labActionText;
	KButton								m_btnAction;

	eITEM_CATEGORY						m_currentCategory = eITEM_CATEGORY.NONE;
	/// <summary>
	/// Filled by GetSortItems for m_currentCategory and sliced into pages by UpdateWarehouse.
	/// </summary>
	List<KItem>							m_sortWarehouseItems = new List<KItem>();

	/// <summary>
	/// Stat grid rows keyed by their label text, so each label gets one row that is reused across
	/// redraws.
	/// </summary>
	Dictionary<string, GameObject>		m_statistics = new Dictionary<string, GameObject>();

	/// <summary>
	/// The label that UpdateItemCount fills with the current item count and the capacity.
	/// </summary>
	private UILabel						m_slotCount;
	#endregion
}
