/*
 * Shows one inventory item's details in an NGUI panel and turns its buttons into server requests.
 * Init must run first: it finds the child widgets by name, wires the evolve, refine and lock
 * handlers, and hides the action buttons. SetItem stores the item, clears its new-item mark and
 * calls UpdateItemInfo. That method fills the labels, rebuilds the option grid and picks which
 * buttons show, based on whether the champion wears the item and whether it is a consumable or a
 * rune. Most click handlers act on whichever item SetItem received last.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class KItemUI : MonoBehaviour
{
	/// <summary>
	/// Item being shown; every handler except OnClickRemove sends this item's ID.
	/// </summary>
	private KItem m_item;

	private UILabel m_labTitle;

	private UILabel m_labName;

	private UITexture m_texIcon;

	private UISprite m_sprGrade;

	private UISprite m_sprGradeBoard;

	private UILabel m_labCoreAbility;

	private UILabel m_labItemAbility;

	/// <summary>
	/// Stat comparison text; hidden by Init, shown only by UpdateCompairAbility, hidden again for
	/// consumables.
	/// </summary>
	private UILabel m_labDifference;

	private UILabel m_labLevel;

	/// <summary>
	/// One button serves as equip, release or use: UpdateItemInfo relabels it and replaces its
	/// onClick each time.
	/// </summary>
	private UIButton m_btnEquip;

	private UIButton m_btnSell;

	private UIButton m_btnExtract;

	private UIButton m_btnEvo;

	private UIButton m_btnBoast;

	private UIButton m_btnRefine;

	private UIToggle m_tglLock;

	/// <summary>
	/// Holds the cloned option rows, emptied and refilled on every UpdateItemInfo.
	/// </summary>
	private UIGrid m_gridOption;

	/// <summary>
	/// Rebuilt from scratch on each comparison, so no equipment carries over between items.
	/// </summary>
	private KCompareCharacterInfo m_compariInfo;

	/// <summary>
	/// Set by SetItem; for an equipped item, true hides the refine and release buttons.
	/// </summary>
	private bool m_hideEquipItemBtns;

	public void Init()
	{
		this.m_gridOption = KUtil.FindComponentByName<UIGrid>(base.gameObject, "grid_option");
		this.m_labTitle = KUtil.FindComponentByName<UILabel>(base.gameObject, "title");
		this.m_labName = KUtil.FindComponentByName<UILabel>(base.gameObject, "name");
		this.m_texIcon = KUtil.FindComponentByName<UITexture>(base.gameObject, "item_img");
		this.m_sprGrade = KUtil.FindComponentByName<UISprite>(base.gameObject, "img_bg");
		this.m_sprGradeBoard = KUtil.FindComponentByName<UISprite>(base.gameObject, "item_back");
		this.m_labCoreAbility = KUtil.FindComponentByName<UILabel>(base.gameObject, "base_desc");
		this.m_labItemAbility = KUtil.FindComponentByName<UILabel>(base.gameObject, "item_desc");
		this.m_labDifference = KUtil.FindComponentByName<UILabel>(base.gameObject, "difference");
		this.m_labLevel = KUtil.FindComponentByName<UILabel>(base.gameObject, "item_level");
		this.m_btnEquip = KUtil.FindComponentByName<UIButton>(base.gameObject, "btn_equip");
		this.m_btnSell = KUtil.FindComponentByName<UIButton>(base.gameObject, "btn_sell");
		this.m_btnExtract = KUtil.FindComponentByName<UIButton>(base.gameObject, "btn_extract");
		this.m_btnBoast = KUtil.FindComponentByName<UIButton>(base.gameObject, "btn_boast");
		this.m_btnEvo = KUtil.FindComponentByName<UIButton>(base.gameObject, "btn_evo");
		this.m_btnRefine = KUtil.FindComponentByName<UIButton>(base.gameObject, "btn_refine");
		// Evolve and refine get their handlers once here because they never change; equip, sell,
		// extract and boast are assigned in UpdateItemInfo.
		UIEventListener.Get(this.m_btnEvo.gameObject).onClick = new UIEventListener.VoidDelegate(this.OnClickItemEvo);
		UIEventListener.Get(this.m_btnRefine.gameObject).onClick = new UIEventListener.VoidDelegate(this.OnClickItemRefine);
		this.m_tglLock = KUtil.FindComponentByName<UIToggle>(base.gameObject, "lock");
		// EventDelegate.Add appends to the list, unlike the onClick assignments above, which
		// replace; a second Init would register OnChangeLock again.
		EventDelegate.Add(this.m_tglLock.onChange, new EventDelegate.Callback(this.OnChangeLock));
		// Buttons start hidden until UpdateItemInfo decides; boast is left as the prefab has it.
		this.m_btnEquip.gameObject.SetActive(false);
		this.m_btnSell.gameObject.SetActive(false);
		this.m_btnExtract.gameObject.SetActive(false);
		this.m_btnEvo.gameObject.SetActive(false);
		this.m_btnRefine.gameObject.SetActive(false);
		this.m_labDifference.gameObject.SetActive(false);
		this.m_hideEquipItemBtns = false;
	}

	public void SetVisibleEvo(bool visible)
	{
		this.m_btnEvo.gameObject.SetActive(visible);
	}

	public void SetItem(KItem item, bool hideEquipBtns = false)
	{
		this.m_hideEquipItemBtns = hideEquipBtns;
		this.m_item = item;
		// Clears the item's new mark by ID before the panel is drawn.
		KMonoSingletonGeneratable<KIOSystem>.Instance.RemoveNewItem(this.m_item.m_ID);
		// Passes false, so SetItem never builds the stat comparison.
		this.UpdateItemInfo(false);
	}

	/// <summary>
	/// Hides the action buttons but leaves evolve and the lock toggle alone; a later UpdateItemInfo
	/// can show them again.
	/// </summary>
	public void SetDeactiveButton()
	{
		this.m_btnEquip.gameObject.SetActive(false);
		this.m_btnSell.gameObject.SetActive(false);
		this.m_btnExtract.gameObject.SetActive(false);
		this.m_btnRefine.gameObject.SetActive(false);
		this.m_btnBoast.gameObject.SetActive(false);
	}

	/// <summary>
	/// Builds a hypothetical champion: it copies current status, equips every worn item and rune,
	/// then equips m_item last into its own slot index, and prints the stat gaps against the live
	/// champion.
	/// </summary>
	public void UpdateCompairAbility()
	{
		this.m_labDifference.gameObject.SetActive(true);
		this.m_compariInfo = null;
		this.m_compariInfo = new KCompareCharacterInfo();
		this.m_compariInfo.m_status = KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_status;
		Dictionary<eITEM_SLOT, KItem>.Enumerator enumerator = KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.CurrentEquipItems.GetEnumerator();
		while (enumerator.MoveNext())
		{
			KeyValuePair<eITEM_SLOT, KItem> keyValuePair = enumerator.Current;
			KItem m_item = keyValuePair.Value;
			// Empty slots hold null values and are skipped.
			if (!(m_item == null))
			{
				// The slot comes from the item's own m_slotIndex rather than the dictionary key.
				this.m_compariInfo.Equip((eITEM_SLOT)m_item.m_slotIndex, m_item);
			}
		}
		for (int i = 0; i < KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_equipRuneItems.Count; i++)
		{
			// The cast expects every entry to be a KRuneItem; any other type throws
			// InvalidCastException.
			KRuneItem krune = (KRuneItem)KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_equipRuneItems[i];
			this.m_compariInfo.AddRuneItem(krune);
		}
		this.m_compariInfo.Equip((eITEM_SLOT)this.m_item.m_slotIndex, this.m_item);
		// Called only after every item and rune is added.
		this.m_compariInfo.Init();
		KChampion chamion = KMonoSingletonGeneratable<KActorManager>.Instance.Chamion;
		// Hypothetical minus live: a DPS of 1200 against 1000 shows +200; the other three stats
		// are cast to int before subtracting.
		int num = this.m_compariInfo.m_ability.DPS - chamion.Ablility.DPS;
		int num2 = (int)this.m_compariInfo.m_ability.Defense - (int)chamion.Ablility.Defense;
		int num3 = (int)this.m_compariInfo.m_ability.Resist - (int)chamion.Ablility.Resist;
		int num4 = (int)this.m_compariInfo.m_ability.m_maxHP - (int)chamion.Ablility.m_maxHP;
		// Reset, then four lines are appended in the fixed order DPS-text 1005, 1006, 1007, 1008.
		this.m_labDifference.text = string.Empty;
		// Zero prints "+0" without a colour tag, a gain prints green with a leading '+', and a
		// loss prints in [FF5555] with the number's own minus sign, e.g. -35 gives "[FF5555]-35".
		if (num == 0)
		{
			this.m_labDifference.text += KString.Format("[-]  {1}  +{0}\n", num, KMonoSingletonGeneratable<KLanguageManager>.Instance.GetUiText(1005));
		}
		else if (num > 0)
		{
			this.m_labDifference.text += KString.Format("[-]  {1}  [00FF00]+{0}\n", num, KMonoSingletonGeneratable<KLanguageManager>.Instance.GetUiText(1005));
		}
		else
		{
			this.m_labDifference.text += KString.Format("[-]  {1}  [FF5555]{0}\n", num, KMonoSingletonGeneratable<KLanguageManager>.Instance.GetUiText(1005));
		}
		if (num2 == 0)
		{
			this.m_labDifference.text += KString.Format("[-]  {1}  +{0}\n", num2, KMonoSingletonGeneratable<KLanguageManager>.Instance.GetUiText(1006));
		}
		else if (num2 > 0)
		{
			this.m_labDifference.text += KString.Format("[-]  {1}  [00FF00]+{0}\n", num2, KMonoSingletonGeneratable<KLanguageManager>.Instance.GetUiText(1006));
		}
		else
		{
			this.m_labDifference.text += KString.Format("[-]  {1}  [FF5555]{0}\n", num2, KMonoSingletonGeneratable<KLanguageManager>.Instance.GetUiText(1006));
		}
		if (num3 == 0)
		{
			this.m_labDifference.text += KString.Format("[-]  {1}  +{0}\n", num3, KMonoSingletonGeneratable<KLanguageManager>.Instance.GetUiText(1007));
		}
		else if (num3 > 0)
		{
			this.m_labDifference.text += KString.Format("[-]  {1}  [00FF00]+{0}\n", num3, KMonoSingletonGeneratable<KLanguageManager>.Instance.GetUiText(1007));
		}
		else
		{
			this.m_labDifference.text += KString.Format("[-]  {1}  [FF5555]{0}\n", num3, KMonoSingletonGeneratable<KLanguageManager>.Instance.GetUiText(1007));
		}
		if (num4 == 0)
		{
			// The last line has no trailing newline.
			this.m_labDifference.text += KString.Format("[-]  {1}  +{0}", num4, KMonoSingletonGeneratable<KLanguageManager>.Instance.GetUiText(1008));
		}
		else if (num4 > 0)
		{
			this.m_labDifference.text += KString.Format("[-]  {1}  [00FF00]+{0}", num4, KMonoSingletonGeneratable<KLanguageManager>.Instance.GetUiText(1008));
		}
		else
		{
			this.m_labDifference.text += KString.Format("[-]  {1}  [FF5555]{0}", num4, KMonoSingletonGeneratable<KLanguageManager>.Instance.GetUiText(1008));
		}
	}

	/// <summary>
	/// The cloned prefab must carry a UILabel on its root and a UISprite below it; isVisibleMark
	/// toggles that sprite, and the set header row passes false.
	/// </summary>
	private void AddCellOption(string text, bool isVisibleMark = true)
	{
		GameObject clone = KMonoSingletonGeneratable<KResourceManager>.Instance.GetClone("gui/cell_itemOp");
		KUtil.AttachNodeIdentity(this.m_gridOption.gameObject, clone);
		UILabel component = clone.GetComponent<UILabel>();
		component.text = text;
		UISprite componentInChildren = clone.GetComponentInChildren<UISprite>();
		componentInChildren.gameObject.SetActive(isVisibleMark);
	}

	private bool CheckIncludeLegend(KItem item)
	{
		// True for classes ranked below LEGEND, false for LEGEND and above.
		return (int)item.m_class < (int)eITEM_CLASS.LEGEND;
	}

	/// <summary>
	/// Redraws the whole panel from m_item, so SetItem must have run first; compairAbility adds the
	/// stat comparison for non-consumables.
	/// </summary>
	public void UpdateItemInfo(bool compairAbility = false)
	{
		KItemData itemData = KMonoSingletonGeneratable<KDataManager>.Instance.GetItemData(this.m_item.m_index);
		// The colour depends on the item's class and on whether the data's drop floor is zero.
		Color itemColor = KItem.GetItemColor(this.m_item.m_class, itemData.m_dropFloor == 0);
		this.m_item.InitItem(itemData);
		KDropItemData dropItemDataByType = KMonoSingletonGeneratable<KDataManager>.Instance.GetDropItemDataByType(itemData.m_type);
		if (dropItemDataByType != null)
		{
			// An item with no options gets a white title and the NORMAL class name whatever its
			// real class; with options, both labels take the class colour.
			if (this.m_item.m_options.Count <= 0)
			{
				this.m_labTitle.color = (this.m_labName.color = (this.m_labTitle.color = Color.white));
				this.m_labTitle.text = KItem.GetItemName(itemData, (int)this.m_item.m_isAncient);
				this.m_labName.text = KString.Format("{0} {1}", KItem.GetItemClassName(eITEM_CLASS.NORMAL), KMonoSingletonGeneratable<KLanguageManager>.Instance.GetItemText(dropItemDataByType.m_langIdx));
			}
			else
			{
				this.m_labTitle.text = KItem.GetItemName(itemData, (int)this.m_item.m_isAncient);
				this.m_labTitle.color = (this.m_labName.color = itemColor);
				this.m_labName.text = KString.Format("{0} {1}", KItem.GetItemClassName(itemData.m_class), KMonoSingletonGeneratable<KLanguageManager>.Instance.GetItemText(dropItemDataByType.m_langIdx));
			}
		}
		// Runes override the names set above, using item text 112 as the type name and a colour
		// computed with false.
		if (itemData.m_category == eITEM_CATEGORY.RUNE_ITEM)
		{
			Color itemColor2 = KItem.GetItemColor(this.m_item.m_class, false);
			this.m_labTitle.text = KItem.GetItemName(itemData, (int)this.m_item.m_isAncient);
			this.m_labTitle.color = (this.m_labName.color = itemColor2);
			this.m_labName.text = KString.Format("{0} {1}", KItem.GetItemClassName(itemData.m_class), KMonoSingletonGeneratable<KLanguageManager>.Instance.GetItemText(112));
		}
		string m_spriteName;
		string m_spriteName2;
		// The first sprite name goes to the board and the second to the grade background.
		KItem.GetSpriteNameByClass(this.m_item.m_class, out m_spriteName, out m_spriteName2);
		this.m_sprGrade.spriteName = m_spriteName2;
		this.m_sprGradeBoard.spriteName = m_spriteName;
		this.m_texIcon.mainTexture = (Resources.Load(KString.Format("texture/icon/{0}", itemData.m_image)) as Texture);
		this.m_labCoreAbility.text = this.m_item.GetDescription();
		this.m_labItemAbility.text = this.m_item.GetItemDescription();
		// Destroy is deferred in Unity, so the children are also detached to keep Reposition from
		// counting old rows still pending destruction.
		NGUITools.DestroyChildren(this.m_gridOption.transform);
		this.m_gridOption.transform.DetachChildren();
		// A row appears only for a non-null option whose option data exists; passing i keeps the
		// description tied to the same slot.
		for (int i = 0; i < this.m_item.m_options.Count; i++)
		{
			KOption koption = this.m_item.m_options[i];
			if (koption != null)
			{
				KOptionData optionData = KMonoSingletonGeneratable<KDataManager>.Instance.GetOptionData((int)koption.m_index);
				if (optionData != null)
				{
					this.AddCellOption(this.m_item.GetOptionDescriptionByIndex(i), true);
				}
			}
		}
		if (itemData != null && itemData.m_questIndex == 1)
		{
			// Items with quest index 1 get a row that formats ui text 159 with the kill count.
			this.AddCellOption(KString.Format(KMonoSingletonGeneratable<KLanguageManager>.Instance.GetUiText(159), this.m_item.m_killedMonsterCount), true);
		}
		// Set block: a header row without a mark, then one row per nonzero set bonus.
		if (itemData.m_setIndex != 0)
		{
			KItemSetData itemSetData = KMonoSingletonGeneratable<KDataManager>.Instance.GetItemSetData(itemData.m_setIndex);
			this.AddCellOption(KString.Format("[00FF56]{0}", KMonoSingletonGeneratable<KLanguageManager>.Instance.GetItemText(itemSetData.m_langIdx)), false);
			int num = KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.GetEquipSetItemCount(itemData.m_setIndex, itemData.m_index);
			// The champion's extra set count is added only when more than one piece is counted,
			// capped at 8: 3 pieces plus 2 gives 5, while 7 plus 3 gives 8.
			if (num > 1)
			{
				num += (int)KMonoSingletonGeneratable<KActorManager>.Instance.Chamion.Ablility.m_addSetCount;
				if (num > 8)
				{
					num = 8;
				}
			}
			// Entry j is the bonus for j+2 pieces and stays grey while num is below that; with num
			// 3, the 2- and 3-piece bonuses are green and the 4-piece bonus is grey.
			for (int j = 0; j < itemSetData.m_setOptions.Length; j++)
			{
				string text = string.Empty;
				int num2 = itemSetData.m_setOptions[j];
				if (num2 != 0)
				{
					if (num < j + 2)
					{
						text += "[7F7F7F]";
					}
					else
					{
						text += "[00FF56]";
					}
					int num3 = j + 2;
					text += KString.Format("{0}{1} : ", num3, KMonoSingletonGeneratable<KLanguageManager>.Instance.GetUiText(58));
					KOptionData optionData2 = KMonoSingletonGeneratable<KDataManager>.Instance.GetOptionData(num2);
					string optionText = KMonoSingletonGeneratable<KLanguageManager>.Instance.GetOptionText(optionData2.m_type);
					// The option text is split on commas and the pieces are joined without them;
					// each fragment containing {0} takes the next m_min value in order, e.g.
					// "Attack +{0}, Speed +{0}%" uses m_min[0] then m_min[1].
					string[] array = optionText.Split(new char[]
					{
						','
					});
					float num4 = 0f;
					int minIndex = 0;
					for (int k = 0; k < array.Length; k++)
					{
						if (array[k].Contains("{0}"))
						{
							// m_min must hold at least as many values as there are placeholder
							// fragments, or the index goes out of range.
							num4 = optionData2.m_min[minIndex];
							minIndex++;
						}
						else
						{
							num4 = 0f;
						}
						text += KString.Format(array[k], num4);
					}
					this.AddCellOption(text, true);
				}
			}
		}
		this.m_labLevel.gameObject.SetActive(true);
		this.m_labLevel.text = KString.Format("Lv{0}", this.m_item.m_level);
		// For an unworn item, equip (text 72), sell (71), refine and extract (70) all show.
		if (!KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.IsEquipedItem(this.m_item.m_ID))
		{
			this.m_btnEquip.gameObject.SetActive(true);
			UILabel componentInChildren = this.m_btnEquip.gameObject.GetComponentInChildren<UILabel>();
			componentInChildren.text = KMonoSingletonGeneratable<KLanguageManager>.Instance.GetUiText(72);
			UIEventListener.Get(this.m_btnEquip.gameObject).onClick = new UIEventListener.VoidDelegate(this.OnClickEquip);
			componentInChildren = this.m_btnSell.gameObject.GetComponentInChildren<UILabel>();
			componentInChildren.text = KMonoSingletonGeneratable<KLanguageManager>.Instance.GetUiText(71);
			this.m_btnSell.gameObject.SetActive(true);
			UIEventListener.Get(this.m_btnSell.gameObject).onClick = new UIEventListener.VoidDelegate(this.OnClickSell);
			this.m_btnRefine.gameObject.SetActive(true);
			componentInChildren = this.m_btnExtract.gameObject.GetComponentInChildren<UILabel>();
			componentInChildren.text = KMonoSingletonGeneratable<KLanguageManager>.Instance.GetUiText(70);
			this.m_btnExtract.gameObject.SetActive(true);
			UIEventListener.Get(this.m_btnExtract.gameObject).onClick = new UIEventListener.VoidDelegate(this.OnClickExtract);
		}
		else
		{
			// For a worn item, sell and extract stay hidden, and equip becomes release (text 160)
			// unless hideEquipBtns was passed.
			this.m_btnSell.gameObject.SetActive(false);
			this.m_btnEquip.gameObject.SetActive(false);
			this.m_btnExtract.gameObject.SetActive(false);
			if (!this.m_hideEquipItemBtns)
			{
				this.m_btnRefine.gameObject.SetActive(true);
				this.m_btnEquip.gameObject.SetActive(true);
				UILabel componentInChildren = this.m_btnEquip.gameObject.GetComponentInChildren<UILabel>();
				componentInChildren.text = KMonoSingletonGeneratable<KLanguageManager>.Instance.GetUiText(160);
				UIEventListener.Get(this.m_btnEquip.gameObject).onClick = new UIEventListener.VoidDelegate(this.OnClickRelease);
			}
			else
			{
				this.m_btnRefine.gameObject.SetActive(false);
				this.m_btnEquip.gameObject.SetActive(false);
			}
		}
		this.m_gridOption.Reposition();
		// Consumables override the button choices above; the cast expects CONSUMABLE items to be
		// stored as KConsumableItemData.
		if (itemData.m_type == eITEM_TYPE.CONSUMABLE)
		{
			KConsumableItemData kconsumableItemData = (KConsumableItemData)itemData;
			// The use button (text 161) appears only when the item links to a buff.
			if (kconsumableItemData.m_linkBuffIndex == 0)
			{
				this.m_btnEquip.gameObject.SetActive(false);
			}
			else
			{
				this.m_btnEquip.gameObject.SetActive(true);
				UILabel componentInChildren = this.m_btnEquip.gameObject.GetComponentInChildren<UILabel>();
				componentInChildren.text = KMonoSingletonGeneratable<KLanguageManager>.Instance.GetUiText(161);
				UIEventListener.Get(this.m_btnEquip.gameObject).onClick = new UIEventListener.VoidDelegate(this.OnClickUseItem);
			}
			this.m_btnSell.gameObject.SetActive(false);
			this.m_btnRefine.gameObject.SetActive(false);
			this.m_btnExtract.gameObject.SetActive(false);
			this.m_labLevel.gameObject.SetActive(false);
			this.m_labDifference.gameObject.SetActive(false);
			this.m_labName.text = KMonoSingletonGeneratable<KLanguageManager>.Instance.GetUiText(3021);
			// The core label shows the stack count, e.g. "x 5".
			this.m_labCoreAbility.text = KString.Format("x {0}", this.m_item.m_count);
			this.AddCellOption(KMonoSingletonGeneratable<KLanguageManager>.Instance.GetItemDesc(itemData.m_index), true);
			this.m_btnBoast.gameObject.SetActive(false);
		}
		else
		{
			// The comparison runs only for non-consumables, and only when requested.
			if (compairAbility)
			{
				this.UpdateCompairAbility();
			}
			this.m_btnBoast.gameObject.SetActive(true);
			UIEventListener.Get(this.m_btnBoast.gameObject).onClick = new UIEventListener.VoidDelegate(this.OnClickBoast);
			// Runes lose equip, extract and refine but keep sell and boast.
			if (itemData.m_type == eITEM_TYPE.RUNE)
			{
				this.m_btnEquip.gameObject.SetActive(false);
				this.m_btnExtract.gameObject.SetActive(false);
				this.m_btnRefine.gameObject.SetActive(false);
			}
		}
		// Setting the toggle can fire OnChangeLock; since the value then equals m_isLock, that
		// handler sends nothing.
		this.m_tglLock.value = (this.m_item).m_isLock;
		// This method only turns evolve on; hiding it is left to Init or SetVisibleEvo.
		if (!compairAbility && (bool)this.m_item.m_isEvo)
		{
			this.m_btnEvo.gameObject.SetActive(true);
		}
		// At a nonzero maximum enchant level, e.g. level 20 of 20, the server is asked whether the
		// item can evolve.
		if (itemData.m_maxEnchantLevel != 0 && (int)this.m_item.m_level == itemData.m_maxEnchantLevel)
		{
			KMonoSingletonGeneratable<KNetwork>.Instance.SND_CHECK_EVO_ITEM(this.m_item.m_ID);
		}
	}

	private void OnClickItemRefine(GameObject go)
	{
		// RefineWindow is read right after CreateUIRefine, so the window must exist before the
		// item is handed over.
		KMonoSingletonGeneratable<KGUI>.Instance.CreateUIRefine();
		KMonoSingletonGeneratable<KGUI>.Instance.RefineWindow.SetItem(this.m_item);
	}

	private void OnClickItemEvo(GameObject go)
	{
		// Sent without any local check; the server decides.
		KMonoSingletonGeneratable<KNetwork>.Instance.REQ_ITEM_EVO(this.m_item.m_ID);
	}

	private void OnClickBoast(GameObject go)
	{
		KMonoSingletonGeneratable<KNetwork>.Instance.REQ_ITEM_BOAST(this.m_item.m_ID);
	}

	private void OnClickRelease(GameObject go)
	{
		KMonoSingletonGeneratable<KNetwork>.Instance.REQ_ITEM_RELEASE(this.m_item.m_ID);
	}

	/// <summary>
	/// Only shows message 27 when the linked buff is already active; no request is sent from here.
	/// </summary>
	private void OnClickUseItem(GameObject go)
	{
		KConsumableItemData kconsumableItemData = (KConsumableItemData)KMonoSingletonGeneratable<KDataManager>.Instance.GetItemData(this.m_item.m_index);
		if (KMonoSingletonGeneratable<KMy>.Instance.User.IsGetAssistBuff(kconsumableItemData.m_linkBuffIndex))
		{
			KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(eMASSEGE_TYPE.OK, KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(200), KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(27), null, null, false);
		}
	}

	private void OnClickEquip(GameObject go)
	{
		// Sends both the champion ID and the item ID.
		KMonoSingletonGeneratable<KNetwork>.Instance.REQ_ITEM_EQUIP((ulong)KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_ID, this.m_item.m_ID);
	}

	private void OnClickSell(GameObject go)
	{
		// Locked items show message 159 and stop.
		if ((this.m_item).m_isLock)
		{
			KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(eMASSEGE_TYPE.OK, KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(200), KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(159), null, null, false);
			return;
		}
		// LEGEND and above ask for confirmation first; the sell request is sent from the callback
		// passed to the message box.
		if ((int)this.m_item.m_class >= (int)eITEM_CLASS.LEGEND)
		{
			KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(eMASSEGE_TYPE.OK_CANCEL, KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(200), KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(8), delegate(GameObject sender)
			{
				KMonoSingletonGeneratable<KNetwork>.Instance.REQ_ITEM_SELL(this.m_item.m_ID);
			}, null, false);
			return;
		}
		KMonoSingletonGeneratable<KNetwork>.Instance.REQ_ITEM_SELL(this.m_item.m_ID);
	}

	private void OnClickItemGrow(GameObject go)
	{
		// Growth is blocked once the item level reaches the champion's cleared floor: floor 30
		// with level 30 is refused.
		if ((int)KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_clearFloorNumber <= (int)this.m_item.m_level)
		{
			KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(eMASSEGE_TYPE.OK, KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(200), KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(28), null, null, false);
			return;
		}
		int refineStoneCount = KMonoSingletonGeneratable<KMy>.Instance.User.GetRefineStoneCount();
		// A refine stone is used before gold whenever at least one is owned.
		if (refineStoneCount > 0)
		{
			KMonoSingletonGeneratable<KNetwork>.Instance.REQ_ITEM_GROW_STONE(this.m_item.m_ID, 1);
			return;
		}
		int priceItemGlow = KMonoSingletonGeneratable<KDataManager>.Instance.GetPriceItemGlow((int)this.m_item.m_level);
		if ((long)KMonoSingletonGeneratable<KMy>.Instance.User.m_gold < (long)priceItemGlow)
		{
			KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(eMASSEGE_TYPE.OK, KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(200), KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(18), null, null, false);
			return;
		}
		KMonoSingletonGeneratable<KNetwork>.Instance.REQ_ITEM_GROW(this.m_item.m_ID, 1);
	}

	private void OnClickItemGrlowTen(GameObject go)
	{
		// Adds up the gold for ten steps starting at the current level; level 5 sums the prices
		// for levels 5 through 14.
		int num = 0;
		int num2 = (int)this.m_item.m_level;
		for (int i = 0; i < 10; i++)
		{
			num += KMonoSingletonGeneratable<KDataManager>.Instance.GetPriceItemGlow(num2++);
		}
		// Requires the cleared floor to be above level+10, so level 20 needs floor 31 or more.
		if ((int)KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_clearFloorNumber <= (int)this.m_item.m_level + 10)
		{
			KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(eMASSEGE_TYPE.OK, KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(200), KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(28), null, null, false);
			return;
		}
		int refineStoneCount = KMonoSingletonGeneratable<KMy>.Instance.User.GetRefineStoneCount();
		// Stones are used only when at least ten are owned; otherwise all ten steps are paid in
		// gold.
		if (refineStoneCount >= 10)
		{
			KMonoSingletonGeneratable<KNetwork>.Instance.REQ_ITEM_GROW_STONE(this.m_item.m_ID, 10);
			return;
		}
		if ((long)KMonoSingletonGeneratable<KMy>.Instance.User.m_gold < (long)num)
		{
			KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(eMASSEGE_TYPE.OK, KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(200), KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(18), null, null, false);
			return;
		}
		KMonoSingletonGeneratable<KNetwork>.Instance.REQ_ITEM_GROW(this.m_item.m_ID, 10);
	}

	private void OnClickExtract(GameObject go)
	{
		// Follows the same lock and LEGEND-confirmation steps as OnClickSell, sending the single
		// ID in a list.
		if ((this.m_item).m_isLock)
		{
			KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(eMASSEGE_TYPE.OK, KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(200), KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(159), null, null, false);
			return;
		}
		if ((int)this.m_item.m_class >= (int)eITEM_CLASS.LEGEND)
		{
			KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(eMASSEGE_TYPE.OK_CANCEL, KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(200), KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(9), delegate(GameObject sender)
			{
				List<ulong> list = new List<ulong>();
				list.Add(this.m_item.m_ID);
				KMonoSingletonGeneratable<KNetwork>.Instance.REQ_ITEM_EXTRACT(list);
			}, null, false);
		}
		else
		{
			List<ulong> list = new List<ulong>();
			list.Add(this.m_item.m_ID);
			KMonoSingletonGeneratable<KNetwork>.Instance.REQ_ITEM_EXTRACT(list);
		}
	}

	private void OnClickRemove(GameObject go)
	{
		// Uses the selected ID held by KMy rather than m_item.
		KMonoSingletonGeneratable<KNetwork>.Instance.REQ_ITEM_REMOVE(KMonoSingletonGeneratable<KMy>.Instance.m_selectItemID);
	}

	/// <summary>
	/// Sends a request only when the toggle differs from the item's flag. m_isLock is not changed
	/// here, so the flag keeps its old value until the item data is updated elsewhere.
	/// </summary>
	private void OnChangeLock()
	{
		if (this.m_tglLock.value)
		{
			if (!this.m_item.m_isLock)
			{
				KMonoSingletonGeneratable<KNetwork>.Instance.REQ_LOCK(this.m_item.m_ID, true);
				KMonoSingletonGeneratable<KSoundManager>.Instance.PlaySoundFx("kfx_ui_lock");
				return;
			}
		}
		else if (this.m_item.m_isLock)
		{
			KMonoSingletonGeneratable<KNetwork>.Instance.REQ_LOCK(this.m_item.m_ID, false);
			KMonoSingletonGeneratable<KSoundManager>.Instance.PlaySoundFx("kfx_ui_lock");
		}
	}
}
