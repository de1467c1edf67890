/*
 * Fills an item detail panel in two modes: a preview of a catalog entry from KItemData, and a view
 * of an owned KItem that also shows a register button. Init has to run first, because it resolves
 * the child widgets that every later call writes to. The preview path builds a temporary item
 * scaled to the champion's cleared floor. Both paths then write the name, grade sprites, icon and
 * descriptions, rebuild the option grid from cloned cells, append the set-bonus tiers and
 * reposition the grid. Registering asks for confirmation unless a tutorial is running, in which
 * case the tutorial takes the click instead.
 */
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

public class KHolyItemUI : MonoBehaviour {
	UILabel m_labTitle;
	UILabel m_labName;
	UITexture m_texIcon;
	UISprite m_sprGrade;
	UISprite m_sprGradeBoard;
	UILabel m_labCoreAbility;
	UILabel m_labItemAbility;
	UILabel m_labDifference;
	UILabel m_labLevel;
	UIGrid m_gridOption;
	GameObject m_goRegisterBtn;

	/// <summary>
	/// The owned item on display. Only SetItem(KItem) assigns it, and UpdateItemInfo and the
	/// register callback read it, so it stays null in preview mode.
	/// </summary>
	KItem m_item = null;
	List<KItem> m_haveItems = new List<KItem>();

	/// <summary>
	/// Finds each widget by its child name and hooks the register button's click. The difference
	/// label is hidden here and nothing else in this class shows it again.
	/// </summary>
	public void Init () {
		m_gridOption = KUtil.FindComponentByName<UIGrid> (gameObject, "grid_option");
		m_labTitle = KUtil.FindComponentByName<UILabel> (gameObject, "title");
		m_labName = KUtil.FindComponentByName<UILabel> (gameObject, "name");
		m_texIcon = KUtil.FindComponentByName<UITexture> (gameObject, "item_img");
		m_sprGrade = KUtil.FindComponentByName<UISprite> (gameObject, "img_bg");
		m_sprGradeBoard = KUtil.FindComponentByName<UISprite> (gameObject, "item_back");
		m_labCoreAbility = KUtil.FindComponentByName<UILabel> (gameObject, "base_desc");
		m_labItemAbility = KUtil.FindComponentByName<UILabel> (gameObject, "item_desc");
		m_labDifference = KUtil.FindComponentByName<UILabel> (gameObject, "difference");
		m_labLevel = KUtil.FindComponentByName<UILabel> (gameObject, "item_level");
		m_goRegisterBtn = KUtil.FindGameObjectByName (gameObject, "btn_register", true);
		UIEventListener.Get (m_goRegisterBtn.gameObject).onClick = OnClickRegister;
		m_labDifference.gameObject.SetActive (false);
	}

	/// <summary>
	/// Builds a throwaway item whose performance value is the level's base stat scaled by the
	/// item's percentage, then raised by its maximum variation. Returns null when the level has no
	/// performance data or the category is not weapon, wear or accessory.
	/// </summary>
	KItem CreateTempItem (KItemData itemData) {

		// The cleared floor number serves as the level both for the performance lookup and for the
		// item's m_level, and it is raised to at least 1.
		int champLevel = (int)KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_clearFloorNumber;
		if (champLevel < 1) {
			champLevel = 1;
		}
		KPerformanceData performanceData = KMonoSingletonGeneratable<KDataManager>.Instance.GetPerformance (champLevel);
		if (performanceData == null) {
			return null;
		}

		KItem itemRet = null;
		switch (itemData.m_category) {
			case eITEM_CATEGORY.WEAPON : {
					itemRet = new KWeaponItem ();
					KWeaponItemData weaponItemData = (KWeaponItemData)itemData;
					// For example, m_weaponDamage 50, m_weapon 1000 and m_PvariationMax 10 give p
					// 0.5 and itemValue 500, so the value is 500 + 500 * 0.1 = 550.
					float p = weaponItemData.m_weaponDamage / 100f;
					int itemValue = (int)(performanceData.m_weapon * p);
					float pp = itemData.m_PvariationMax / 100f;
					itemRet.m_performanceValue = (ObscuredInt)(itemValue + itemValue * pp);
					itemRet.m_performanceValue2 = itemData.m_PvariationMax;
					break;
				}
			case eITEM_CATEGORY.WEAR : {
					itemRet = new KArmorItem ();
					KArmorItemData armorItemData = (KArmorItemData)itemData;
					float p = armorItemData.m_defense / 100f;
					int itemValue = (int)(performanceData.m_armor * p);
					float pp = itemData.m_PvariationMax / 100f;
					itemRet.m_performanceValue = (ObscuredInt)(itemValue + itemValue * pp);
					itemRet.m_performanceValue2 = itemData.m_PvariationMax;
					break;
				}
			case eITEM_CATEGORY.ACCESSORY : {
					itemRet = new KAccessoryItem ();
					KAccesoryItemData accItemData = (KAccesoryItemData)itemData;
					float p = accItemData.m_resist / 100f;
					int itemValue = (int)(performanceData.m_accesory * p);
					float pp = itemData.m_PvariationMax / 100f;
					itemRet.m_performanceValue = (ObscuredInt)(itemValue + itemValue * pp);
					itemRet.m_performanceValue2 = itemData.m_PvariationMax;
					break;
				}
			default:
				return null;
		}

		itemRet.m_ID = 0;
		itemRet.m_type = itemData.m_type;
		itemRet.m_class = itemData.m_class;
		itemRet.m_champID = 0;
		itemRet.m_index = itemData.m_index;
		itemRet.m_count = 1;
		itemRet.m_equiped = false;
		itemRet.m_identify = true;
		itemRet.m_level = champLevel;
		itemRet.m_isLock = false;
		itemRet.m_presetIndex = 0;
		itemRet.m_isAncient = 0;
		itemRet.m_killedMonsterCount = 0;

		// Each option is built from the data's maximum values, so the preview shows the best
		// possible rolls.
		itemRet.m_options.Clear ();

		if (itemData.m_options != null) {
			for (int i = 0; i < itemData.m_options.Count; ++i) {
				KOption op = null;
				KOptionData optionData = KMonoSingletonGeneratable<KDataManager>.Instance.GetOptionData (itemData.m_options[i]);
				KOptionGenerator.GenerateOption (optionData.m_type, out op);
				op.m_index = optionData.m_index;
				op.m_values.Add (optionData.m_max[0]);
				op.m_values.Add (optionData.m_max[1]);
				op.Init (null, itemData, itemRet);
				itemRet.m_options.Add (op);
			}
		}
		return itemRet;
	}

	/// <summary>
	/// Preview mode for a catalog entry, so the register button is hidden. If the temporary item
	/// cannot be built, only the header, sprites and icon are updated.
	/// </summary>
	public void SetItem (KItemData itemData) {
		m_goRegisterBtn.SetActive (false);

		m_labTitle.color = m_labName.color = KItem.GetItemColor(itemData.m_class, itemData.m_dropFloor == 0);
		m_labTitle.text = KMonoSingletonGeneratable<KLanguageManager>.Instance.GetItemText (itemData.m_index);
		m_labName.text = KString.Format ("{0} {1}", KItem.GetItemClassName (itemData.m_class), KMonoSingletonGeneratable<KLanguageManager>.Instance.GetUiText (1040));

		// When drop data exists for this type, its name replaces the generic class label set on
		// the line above.
		var dropData = KMonoSingletonGeneratable<KDataManager>.Instance.GetDropItemDataByType (itemData.m_type);
		if( dropData != null ){
			m_labName.text = KString.Format ("{0} {1}", KItem.GetItemClassName (itemData.m_class), KMonoSingletonGeneratable<KLanguageManager>.Instance.GetItemText (dropData.m_langIdx));
		}
		
		string itemBgSprName, classBgSprName;
		KItem.GetSpriteNameByClass (itemData.m_class , out itemBgSprName, out classBgSprName);

		m_sprGrade.spriteName = classBgSprName;
		m_sprGradeBoard.spriteName = itemBgSprName;
		m_texIcon.mainTexture = Resources.Load (KString.Format ("texture/icon/{0}", itemData.m_image)) as Texture;

		//Temp Item 생성
		KItem item = CreateTempItem (itemData);
		if( item == null )
			return;
		
		// InitItem runs before the descriptions are read, because GetDescription and
		// GetItemDescription work on the initialised item.
		item.InitItem (itemData);
		m_labCoreAbility.text = item.GetDescription ();
		m_labItemAbility.text = item.GetItemDescription ();

		int champLevel = (int)KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_clearFloorNumber;
		if (champLevel < 1) {
			champLevel = 1;
		}
		m_labLevel.gameObject.SetActive (true);

		m_labLevel.text = KString.Format ("Lv{0}", champLevel);

		// Clears the old cells first, and the detach empties the grid's child list before the new
		// cells go in, so Reposition lays out only the new cells.
		NGUITools.DestroyChildren (m_gridOption.transform);
		m_gridOption.transform.DetachChildren ();

		

		// Option cells follow the item's option order. Options that are null or have no option
		// data are skipped, but GetOptionDescriptionByIndex still receives the original index i.
		for (int i = 0; i < item.m_options.Count; ++i) {
			KOption option = item.m_options [i];

			if( option == null )
				continue;

			KOptionData optionData = KMonoSingletonGeneratable<KDataManager>.Instance.GetOptionData ((int)option.m_index);

			if( optionData == null )
				continue;
			AddCellOption (item.GetOptionDescriptionByIndex(i), true );
		}

		// The final line shows either the message for no options or the formatted option count.
		if (itemData.m_optionCount == 0 ){
			AddCellOption (KMonoSingletonGeneratable<KLanguageManager>.Instance.GetUiText(3028), true );
		}
		else {
			AddCellOption (KString.Format(KMonoSingletonGeneratable<KLanguageManager>.Instance.GetUiText(3027), itemData.m_optionCount ), true );
		}
		

		// In preview every set tier is drawn in the active colour, because no equipped count is
		// checked.
		if( itemData.m_setIndex != 0) {
			KItemSetData setItem = KMonoSingletonGeneratable<KDataManager>.Instance.GetItemSetData (itemData.m_setIndex);

			AddCellOption ( KString.Format("[00FF56]{0}",KMonoSingletonGeneratable<KLanguageManager>.Instance.GetItemText(setItem.m_langIdx)), false );

			for( int i = 0; i < setItem.m_setOptions.Length; ++i) {
				string opstr = string.Empty;
				int optionIndex = setItem.m_setOptions[i];
				if( optionIndex ==0 )
					continue;
				opstr += "[00FF56]";
				// The entry at index i is the bonus for i + 2 pieces, so index 0 is the two-piece
				// tier. A zero entry is skipped but still uses up its tier number.
				int optionCount = i + 2;
				opstr += KString.Format ("{0}{1} : ", optionCount, KMonoSingletonGeneratable<KLanguageManager>.Instance.GetUiText(58) );
				KOptionData op = KMonoSingletonGeneratable<KDataManager>.Instance.GetOptionData (optionIndex);
				string text = KMonoSingletonGeneratable<KLanguageManager>.Instance.GetOptionText (op.m_type);
				// The option text is split on commas. Each piece that holds {0} takes the next
				// m_min value in order, and pieces without a placeholder are formatted with 0,
				// which leaves them unchanged.
				string[] ts = text.Split (new char[]{ ',' });

				ObscuredFloat val = 0;
				int idx = 0;
				for (int z = 0; z < ts.Length; ++z) {
					if ( ts[z].Contains ("{0}") == false) {
						val = 0;
					} else {
						val = op.m_min[idx];
						idx++;
					}
					opstr += KString.Format (ts[z], val );
				}
				AddCellOption (opstr, true);
			}
		}
		m_gridOption.Reposition ();
	}

	/// <summary>
	/// Owned-item mode. It stores the item so UpdateItemInfo and the register button can use it.
	/// </summary>
	public void SetItem (KItem item) {
		m_item = item;
		m_goRegisterBtn.SetActive (true);
		UpdateItemInfo ();
	}

	/// <summary>
	/// Clones the option cell prefab under the grid and sets its label. isVisibleMark toggles the
	/// first UISprite found on the clone or its children, and set headers pass false to hide it.
	/// </summary>
	private void AddCellOption (string text, bool isVisibleMark = true) {
		GameObject clone1 = KMonoSingletonGeneratable<KResourceManager>.Instance.GetClone ("gui/cell_itemOp");
	
		KUtil.AttachNodeIdentity (m_gridOption.gameObject, clone1);
		UILabel optLabel = clone1.GetComponent<UILabel> ();
		optLabel.text = text;
		UISprite optSprite = clone1.GetComponentInChildren<UISprite> ();
		optSprite.gameObject.SetActive (isVisibleMark);

	}

	/// <summary>
	/// Needs m_item to be set. It reloads the item's data, runs InitItem and rebuilds the panel.
	/// Unlike the preview, it greys out set tiers the champion has not reached and shows the item's
	/// own level.
	/// </summary>
	public void UpdateItemInfo() {
		KItemData itemData = KMonoSingletonGeneratable<KDataManager>.Instance.GetItemData (m_item.m_index);

		Color myGradeColor = KItem.GetItemColor(m_item.m_class, itemData.m_dropFloor == 0);

		m_item.InitItem (itemData);
		
		KDropItemData dropData = KMonoSingletonGeneratable<KDataManager>.Instance.GetDropItemDataByType (itemData.m_type);
		if( dropData != null ){
			// Droppable items without options are shown in white with the NORMAL class name,
			// whatever their data class is.
			if( m_item.m_options.Count == 0 ){
				m_labTitle.color = m_labName.color = Color.white; 
				m_labTitle.text = KItem.GetItemName(itemData, m_item.m_isAncient);;
				m_labName.text = KString.Format("{0} {1}", KItem.GetItemClassName(eITEM_CLASS.NORMAL), KMonoSingletonGeneratable<KLanguageManager>.Instance.GetItemText(dropData.m_langIdx));
			}
			else{
				m_labTitle.text = KItem.GetItemName(itemData, m_item.m_isAncient);;
				m_labTitle.color = m_labName.color = myGradeColor; 
				m_labName.text = KString.Format("{0} {1}", KItem.GetItemClassName(itemData.m_class), KMonoSingletonGeneratable<KLanguageManager>.Instance.GetItemText(dropData.m_langIdx));
			}
		}

		// Rune items are handled after the drop branch, so they always take the grade colour and
		// the fixed rune label.
		if (itemData.m_category == eITEM_CATEGORY.RUNE_ITEM) {
            m_labTitle.text = KItem.GetItemName(itemData, m_item.m_isAncient);;
            m_labTitle.color = m_labName.color = myGradeColor; 
			m_labName.text = KString.Format ("{0} {1}", KItem.GetItemClassName (itemData.m_class), KMonoSingletonGeneratable<KLanguageManager>.Instance.GetItemText (112));
		}

		string itemBgSprName, classBgSprName;
		KItem.GetSpriteNameByClass (itemData.m_class , out itemBgSprName, out classBgSprName);

		m_sprGrade.spriteName = classBgSprName;
		m_texIcon.mainTexture = Resources.Load (KString.Format ("texture/icon/{0}", itemData.m_image)) as Texture;

		m_labCoreAbility.text = m_item.GetDescription ();
		m_labItemAbility.text = m_item.GetItemDescription ();

		NGUITools.DestroyChildren (m_gridOption.transform);
		m_gridOption.transform.DetachChildren ();

		for (int i = 0; i < m_item.m_options.Count; ++i) {
			KOption option = m_item.m_options [i];

			if( option == null )
				continue;

			KOptionData optionData = KMonoSingletonGeneratable<KDataManager>.Instance.GetOptionData ((int)option.m_index);

			if( optionData == null )
				continue;
			AddCellOption (m_item.GetOptionDescriptionByIndex(i), true );
		}

	
		if( itemData.m_setIndex != 0) {
			KItemSetData setItem = KMonoSingletonGeneratable<KDataManager>.Instance.GetItemSetData (itemData.m_setIndex);
			
			AddCellOption ( KString.Format("[00FF56]{0}",KMonoSingletonGeneratable<KLanguageManager>.Instance.GetItemText(setItem.m_langIdx)), false );
			
			// Extra set count from the champion's ability applies only once more than one piece is
			// equipped, and the total is capped at 8.
			int equipCount = KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.GetEquipSetItemCount(itemData.m_setIndex, itemData.m_index);
			
			if( equipCount > 1 ) {
				equipCount +=  (int)KMonoSingletonGeneratable<KActorManager>.Instance.Chamion.Ablility.m_addSetCount;
				if( equipCount > 8)
					equipCount = 8;
			}
			
			for( int i = 0; i < setItem.m_setOptions.Length; ++i) {
				string opstr = string.Empty;
				int optionIndex = setItem.m_setOptions[i];
				if( optionIndex ==0 )
					continue;
				
				// For example, equipCount 4 makes indices 0 to 2 (2 to 4 pieces) active and greys
				// index 3 (5 pieces).
				if( equipCount < i + 2 ) {
					opstr += "[7F7F7F]";
				} else {
					opstr += "[00FF56]";
				}
				int optionCount = i + 2;
				opstr += KString.Format ("{0}{1} : ", optionCount, KMonoSingletonGeneratable<KLanguageManager>.Instance.GetUiText(58) );
				KOptionData op = KMonoSingletonGeneratable<KDataManager>.Instance.GetOptionData (optionIndex);
				string text = KMonoSingletonGeneratable<KLanguageManager>.Instance.GetOptionText (op.m_type);
				string[] ts = text.Split (new char[]{ ',' });

				ObscuredFloat val = 0;
				int idx = 0;
				for (int z = 0; z < ts.Length; ++z) {
					if ( ts[z].Contains ("{0}") == false) {
						val = 0;
					} else {
						val = op.m_min[idx];
						idx++;
					}
					opstr += KString.Format (ts[z], val );
				}
				AddCellOption (opstr, true);
			}
		}

		m_labLevel.gameObject.SetActive (true);

		m_labLevel.text = KString.Format ("Lv{0}", m_item.m_level);

		m_gridOption.Reposition ();
	}

	void OnClickRegister (GameObject go) {

		// While a tutorial is running, the click goes to the tutorial manager and the confirmation
		// box is skipped.
		if (KMonoSingletonGeneratable<KTutorialManager>.Instance.IsOnGoingTutorial()) {
			KMonoSingletonGeneratable<KTutorialManager>.Instance.RegisterItembook();
			return;
		}
		


		KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox (
			eMASSEGE_TYPE.OK_CANCEL,
			KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText (200), //등록하기
			KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText (158), //정말 등록하시겠습니까?
			delegate (GameObject sender) {
				// On confirmation, an ApplyHolyItem is built from the displayed item's ID.
				ApplyHolyItem applyHolyItem = new ApplyHolyItem(m_item.m_ID);

				return;
			}
		);
	}

	
}
