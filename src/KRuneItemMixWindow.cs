/*
 * Shows one owned copy of an item picked for rune combination. The player can page through every
 * owned copy of that item index and level, lock or unlock the shown copy, or send the combination
 * request. SetRuneItemMixInfo fills m_haveItems and m_runeIdxs and picks the copy at m_page.
 * UpdateItemInfo then redraws the name, grade sprites, icon, option rows, set bonuses, level, mix
 * button and lock toggle; with its flag set it also calls UpdateCompairAbility, which rebuilds the
 * stat difference and the page label. Init must run first so the widget fields are bound.
 */
using UnityEngine;
using System.Collections.Generic;

public class KRuneItemMixWindow : KWindow 
{
	KItem				m_item			= null;
	/// <summary>
	/// 1-based page into m_haveItems; Init sets it to 1, and setting new mix info does not reset
	/// it.
	/// </summary>
	int					m_page			= 0;

	/// <summary>
	/// Rune indices copied from the caller and sent unchanged with the combination request.
	/// </summary>
	List<int>           m_runeIdxs      = new List<int>();

	UILabel				m_labTitle		= null;		
	UILabel				m_labName		= null;

	UITexture			m_texIcon		= null;		
	UISprite			m_sprGrade		= null;		
	UISprite			m_sprGradeBoard	= null;
							
	UILabel				m_labCoreAbility	= null;	
	UILabel				m_labItemAbility	= null;	
	UILabel				m_labDifference		= null;
	UILabel				m_labLevel			= null;
																
	UIButton			m_btnMix			= null;
	UIToggle			m_tglLock			= null;
	
	UIGrid				m_gridOption		= null;

	UILabel				m_labPage			= null;

	/// <summary>
	/// Every owned copy matching the requested item index and level, in the order GetItemsByIndex
	/// fills them.
	/// </summary>
	List<KItem>			m_haveItems			= new List<KItem>();

	KCompareCharacterInfo m_compariInfo		= null;		//!< 캐릭터 능력치 비교하는데이터

	/// <summary>
	/// Binds widgets by child name and hooks the lock, prev and next handlers; the mix button
	/// handler is hooked later, in UpdateItemInfo.
	/// </summary>
	public override bool Init() 
	{
		base.Init();

		m_gridOption		= KUtil.FindComponentByName<UIGrid>(gameObject, "grid_option");

		m_labTitle 			= KUtil.FindComponentByName<UILabel>(gameObject, "title");				
		m_labName 			= KUtil.FindComponentByName<UILabel>(gameObject, "name");


		m_texIcon			= KUtil.FindComponentByName<UITexture>(gameObject, "item_img");		
		m_sprGrade			= KUtil.FindComponentByName<UISprite>(gameObject, "img_bg");		
		m_sprGradeBoard 	= KUtil.FindComponentByName<UISprite>(gameObject, "item_back");         
		
		m_labCoreAbility 	= KUtil.FindComponentByName<UILabel>(gameObject, "base_desc");		
		m_labItemAbility 	= KUtil.FindComponentByName<UILabel>(gameObject, "item_desc");		
		m_labDifference 	= KUtil.FindComponentByName<UILabel>(gameObject, "difference");		
		m_labLevel 			= KUtil.FindComponentByName<UILabel>(gameObject, "item_level");		


		m_btnMix			= KUtil.FindComponentByName<UIButton>(gameObject, "btn_mix");


		m_tglLock			= KUtil.FindComponentByName<UIToggle>(gameObject, "lock");
		EventDelegate.Add(m_tglLock.onChange, OnChangeLock);
		
		GameObject goPrev	= KUtil.FindGameObjectByName(gameObject, "btn_l", true);
		UIEventListener.Get(goPrev).onClick		= OnClickPrev;
		GameObject goNext	= KUtil.FindGameObjectByName(gameObject, "btn_r", true);
		UIEventListener.Get(goNext).onClick		= OnClickNext;


		m_labPage			= KUtil.FindComponentByName<UILabel>(gameObject, "labPage");
		m_page = 1;

		return true;
	}

	/// <summary>
	/// Copies runeIdxs into the window's own list, so later changes to the caller's list do not
	/// reach the request, then loads every owned copy matching itemIdx and itemLevel.
	/// </summary>
	public void SetRuneItemMixInfo(int itemIdx, int itemLevel, List<int> runeIdxs)
	{
		m_runeIdxs.Clear();
		for(int i = 0 ; i < runeIdxs.Count ; i++)
			m_runeIdxs.Add(runeIdxs[i]);

		m_haveItems.Clear();
		KMonoSingletonGeneratable<KMy>.Instance.User.GetItemsByIndex(itemIdx, ref m_haveItems, true, itemLevel);

		// Picks the copy at the current page, which is not reset here, so m_haveItems needs at
		// least m_page entries; for example, page 1 needs one copy.
		m_item = m_haveItems[m_page - 1];

		UpdateItemInfo(true);
	}

	/// <summary>
	/// Redraws the whole window for m_item; with compairAbility set it also refreshes the stat
	/// difference and the page label, which otherwise keep their old text.
	/// </summary>
	public void UpdateItemInfo(bool compairAbility = false)
	{
		KItemData itemData = KMonoSingletonGeneratable<KDataManager>.Instance.GetItemData(m_item.m_index);
		Color itemColor = KItem.GetItemColor(m_item.m_class, itemData.m_dropFloor == 0);

		m_item.InitItem(itemData);

		KDropItemData dropData = KMonoSingletonGeneratable<KDataManager>.Instance.GetDropItemDataByType(itemData.m_type);
		// With drop data, a copy without options is titled in white under the normal class name,
		// and a copy with options in its class color under its own class name.
		if( dropData != null )
		{
			if( m_item.m_options.Count == 0)
			{
				m_labTitle.text			= KItem.GetItemName(itemData, (int)m_item.m_isAncient);
				m_labName.color			= m_labTitle.color = Color.white;
				m_labName.text			= KString.Format( "{0} {1}", KItem.GetItemClassName(eITEM_CLASS.NORMAL), KMonoSingletonGeneratable<KLanguageManager>.Instance.GetItemText(dropData.m_langIdx));
			}
			else
			{
				m_labTitle.text			= KItem.GetItemName(itemData, (int)m_item.m_isAncient);	
				m_labName.color			= m_labTitle.color = itemColor;
				m_labName.text			= KString.Format( "{0} {1}", KItem.GetItemClassName(itemData.m_class), KMonoSingletonGeneratable<KLanguageManager>.Instance.GetItemText(dropData.m_langIdx));
			}
		}

		// Rune items overwrite the title and name set above, using the rune text and a color
		// computed with false as the second argument.
		if( itemData.m_category == eITEM_CATEGORY.RUNE_ITEM )
		{
			Color itemColor2 = KItem.GetItemColor(m_item.m_class, false);;
			m_labTitle.text			= KItem.GetItemName(itemData, (int)m_item.m_isAncient);
			m_labName.color			= m_labTitle.color = itemColor2;
			m_labName.text			= KString.Format("{0} {1}", KItem.GetItemClassName(itemData.m_class), KMonoSingletonGeneratable<KLanguageManager>.Instance.GetItemText(itemTextTYPE.RUNE));
		}
        
		string frmSprite, boardSprite;
		KItem.GetSpriteNameByClass(m_item.m_class, out frmSprite, out boardSprite);
		
		// The class lookup yields a frame name and a board name; img_bg takes the board name and
		// item_back takes the frame name.
		m_sprGrade.spriteName		= boardSprite;
		m_sprGradeBoard.spriteName	= frmSprite;

		m_texIcon.mainTexture		= Resources.Load(KString.Format("texture/icon/{0}", itemData.m_image)) as Texture;

		m_labCoreAbility.text		= m_item.GetDescription();

		m_labItemAbility.text		= m_item.GetItemDescription();

		// Old option rows are destroyed and also detached, so that Reposition below lays out only
		// the rows added in this call, because Unity destroys objects only at the end of the
		// frame.
		NGUITools.DestroyChildren(m_gridOption.transform);
		m_gridOption.transform.DetachChildren();

		// Adds one row per option; null options and options without option data are skipped, but
		// the description is still looked up by the original index i.
		for(int i = 0; i < m_item.m_options.Count; i++)
		{
			KOption option = m_item.m_options[i];
			if( option == null )
				continue;

			KOptionData optionData = KMonoSingletonGeneratable<KDataManager>.Instance.GetOptionData((int)option.m_index);
			if( optionData == null )
				continue;

			AddCellOption(m_item.GetOptionDescriptionByIndex(i));
		}

		// Items whose quest index is 1 get an extra row filled with the killed monster count.
		if(itemData != null && itemData.m_questIndex == 1)
		{
			AddCellOption(KString.Format(KMonoSingletonGeneratable<KLanguageManager>.Instance.GetUiText(159), m_item.m_killedMonsterCount));
		}

		//! 셋트 아이템인 경우
		if( itemData.m_setIndex != 0 )
		{
			// The set name row is green, and false hides that row's marker sprite.
			KItemSetData setData		= KMonoSingletonGeneratable<KDataManager>.Instance.GetItemSetData(itemData.m_setIndex);
			AddCellOption(KString.Format("[00FF56]{0}", KMonoSingletonGeneratable<KLanguageManager>.Instance.GetItemText( setData.m_langIdx)), false );

			// Counts the equipped pieces of this set; only when more than one piece is equipped is
			// the champion's extra set count added, capped at 8. For example, 2 pieces plus 1
			// extra gives 3, while 1 piece stays 1.
			int itemCount = KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.GetEquipSetItemCount(itemData.m_setIndex, itemData.m_index);
			if (itemCount > 1)
			{
				itemCount += (int)KMonoSingletonGeneratable<KActorManager>.Instance.Chamion.Ablility.m_addSetCount;
				if (itemCount > 8)
				{
					itemCount = 8;
				}
			}

			// Option i needs i+2 pieces, and zero entries are skipped. With itemCount 3, entries 0
			// and 1 (2 and 3 pieces) show green and entry 2 (4 pieces) shows grey.
			for(int i = 0; i < setData.m_setOptions.Length; i++)
			{
				string strText				= string.Empty;
				int optionIndex				= setData.m_setOptions[i];
				if( optionIndex == 0 )
					continue;

				if( itemCount < i+2)
					strText					+= "[7F7F7F]";
				else
					strText					+= "[00FF56]";

				int OpenCount = i+2;
				strText						+=  KString.Format("{0}{1} : ", OpenCount, KMonoSingletonGeneratable<KLanguageManager>.Instance.GetUiText(58));

				KOptionData optionData = KMonoSingletonGeneratable<KDataManager>.Instance.GetOptionData(optionIndex);
				string text		= KMonoSingletonGeneratable<KLanguageManager>.Instance.GetOptionText(optionData.m_type);

				// The option text is split at commas. Each segment holding {0} takes the next
				// m_min value, the other segments are formatted with 0, and the results are
				// appended in order; so two {0} segments take m_min[0] and m_min[1].
				string[] param	= text.Split(',');
				CodeStage.AntiCheat.ObscuredTypes.ObscuredFloat fCalc	= 0;

				int count		= 0;
				for(int p = 0; p < param.Length; p++)
				{
					if( param[p].Contains("{0}") == false )
						fCalc			= 0;
					else
					{
						fCalc			= optionData.m_min[count];
						++count;
					}

					strText				+= KString.Format(param[p], fCalc);
				}

				AddCellOption(strText);
			}
		}

		m_labLevel.gameObject.SetActive(true);
		m_labLevel.text = KString.Format("Lv{0}", m_item.m_level);

		int stoneCount = KMonoSingletonGeneratable<KMy>.Instance.User.GetRefineStoneCount();

		bool isMixEdquip = KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.IsEquipedItem(m_item.m_ID);
		
		// The mix button is shown for unequipped copies and hidden for equipped ones.
		if(isMixEdquip == false)
		{
			m_btnMix.gameObject.SetActive(true);
			UILabel label = m_btnMix.gameObject.GetComponentInChildren<UILabel>();
			// Assigning onClick replaces any earlier handler, so repeated redraws do not stack
			// OnClickMix calls.
			UIEventListener.Get(m_btnMix.gameObject).onClick		= OnClickMix;
		}
		else
			m_btnMix.gameObject.SetActive(false);

		// Runs after every row has been added, so the grid lays them out in one pass.
		m_gridOption.Reposition();
		if( compairAbility == true )
			UpdateCompairAbility();

		// requireGold ends as the sum of GetPriceItemGlow over ten levels starting at the item's
		// level; for example, level 5 sums levels 5 through 14.
		int requireGold		= KMonoSingletonGeneratable<KDataManager>.Instance.GetPriceItemGlow((int)m_item.m_level);
		requireGold			= 0;
		int _level			= (int)m_item.m_level;
		for( int i = 0; i < 10; ++i )
		{
			requireGold			+= KMonoSingletonGeneratable<KDataManager>.Instance.GetPriceItemGlow(_level);
			++_level;
		}

		// If setting the value fires onChange, OnChangeLock returns early, because the toggle then
		// equals m_item.m_isLock, so no lock request is sent.
		m_tglLock.value = m_item.m_isLock;
	}

	/// <summary>
	/// Builds a comparison character from the champion's status, every non-null equipped item in
	/// its own slot index and every equipped rune, then equips m_item last in its slot. It shows
	/// the comparison's stats minus the live champion's.
	/// </summary>
	public void UpdateCompairAbility()
	{
		m_labDifference.gameObject.SetActive(true);

		m_compariInfo = null;
		m_compariInfo = new KCompareCharacterInfo();
		m_compariInfo.m_status = KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_status;

		Dictionary<eITEM_SLOT, KItem>.Enumerator etor = KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.CurrentEquipItems.GetEnumerator();			
		KItem swappingItem = null;
		while(etor.MoveNext())
		{				
			KeyValuePair<eITEM_SLOT, KItem> data = etor.Current;
			swappingItem = data.Value;				
			if (swappingItem == null)
				continue;				
			m_compariInfo.Equip((eITEM_SLOT)swappingItem.m_slotIndex, swappingItem);				
		}

		for(int i = 0 ; i < KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_equipRuneItems.Count ; i++)
		{
			KRuneItem rune = (KRuneItem)KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_equipRuneItems[i];
			m_compariInfo.AddRuneItem(rune);
		}

		m_compariInfo.Equip((eITEM_SLOT)m_item.m_slotIndex, m_item);
		m_compariInfo.Init();

		KChampion champion = KMonoSingletonGeneratable<KActorManager>.Instance.Chamion;
		// DPS, defense, resist and max HP are each truncated to int before subtracting.
		int dpsDiff			= m_compariInfo.m_ability.DPS - champion.Ablility.DPS;
		int defDiff			= (int)m_compariInfo.m_ability.Defense - (int)champion.Ablility.Defense;
		int resistDiff		= (int)m_compariInfo.m_ability.Resist - (int)champion.Ablility.Resist;
		int hpDiff			= (int)m_compariInfo.m_ability.m_maxHP - (int)champion.Ablility.m_maxHP;

		// Each stat line shows zero as a plain +0, a gain green with a plus, and a loss red with
		// its own minus sign, so -12 shows as [FF5555]-12. [-] closes any earlier color, and the
		// HP line has no trailing newline.
		m_labDifference.text = string.Empty;
		if( dpsDiff == 0 )
			m_labDifference.text += KString.Format( "[-]  {1}  +{0}\n", dpsDiff, KMonoSingletonGeneratable<KLanguageManager>.Instance.GetUiText(1005));
		else if( dpsDiff > 0 )
			m_labDifference.text += KString.Format( "[-]  {1}  [00FF00]+{0}\n", dpsDiff, KMonoSingletonGeneratable<KLanguageManager>.Instance.GetUiText(1005));
		else
			m_labDifference.text +=  KString.Format( "[-]  {1}  [FF5555]{0}\n", dpsDiff, KMonoSingletonGeneratable<KLanguageManager>.Instance.GetUiText(1005));

		if( defDiff == 0 )
			m_labDifference.text += KString.Format( "[-]  {1}  +{0}\n", defDiff, KMonoSingletonGeneratable<KLanguageManager>.Instance.GetUiText(1006));
		else if( defDiff > 0 )
			m_labDifference.text += KString.Format( "[-]  {1}  [00FF00]+{0}\n", defDiff, KMonoSingletonGeneratable<KLanguageManager>.Instance.GetUiText(1006));
		else
			m_labDifference.text +=  KString.Format( "[-]  {1}  [FF5555]{0}\n", defDiff, KMonoSingletonGeneratable<KLanguageManager>.Instance.GetUiText(1006));

		if( resistDiff == 0 )
			m_labDifference.text += KString.Format( "[-]  {1}  +{0}\n", resistDiff, KMonoSingletonGeneratable<KLanguageManager>.Instance.GetUiText(1007));
		else if( resistDiff > 0 )
			m_labDifference.text += KString.Format( "[-]  {1}  [00FF00]+{0}\n", resistDiff, KMonoSingletonGeneratable<KLanguageManager>.Instance.GetUiText(1007));
		else
			m_labDifference.text +=  KString.Format( "[-]  {1}  [FF5555]{0}\n", resistDiff, KMonoSingletonGeneratable<KLanguageManager>.Instance.GetUiText(1007));

		if( hpDiff == 0 )
			m_labDifference.text += KString.Format( "[-]  {1}  +{0}", hpDiff, KMonoSingletonGeneratable<KLanguageManager>.Instance.GetUiText(1008));
		else if( hpDiff > 0 )
			m_labDifference.text += KString.Format( "[-]  {1}  [00FF00]+{0}", hpDiff, KMonoSingletonGeneratable<KLanguageManager>.Instance.GetUiText(1008));
		else
			m_labDifference.text +=  KString.Format( "[-]  {1}  [FF5555]{0}", hpDiff, KMonoSingletonGeneratable<KLanguageManager>.Instance.GetUiText(1008));

		// The page label is updated only here, for example to 2 / 3, so it changes only on redraws
		// with the comparison on.
		m_labPage.text = KString.Format("{0} / {1}", m_page, m_haveItems.Count);
	}

	/// <summary>
	/// Clones the option row prefab under the grid, sets its label and shows or hides the first
	/// UISprite on the row or below it as a marker; the prefab needs a UILabel on its root.
	/// </summary>
	void AddCellOption( string text , bool isVisibleMark = true)
	{
		GameObject newOption	= KMonoSingletonGeneratable<KResourceManager>.Instance.GetClone("gui/cell_itemOp");
		KUtil.AttachNodeIdentity(m_gridOption.gameObject, newOption);
		
		UILabel label			= newOption.GetComponent<UILabel>();
		label.text				= text;
		UISprite sprVisibleMark	= newOption.GetComponentInChildren<UISprite>();
		sprVisibleMark.gameObject.SetActive(isVisibleMark);
	}

	/// <summary>
	/// Sends a lock request and plays the lock sound only when the toggle differs from the item's
	/// stored flag; m_isLock itself is not changed here.
	/// </summary>
	void OnChangeLock( )
	{
		if( m_tglLock.value == true )
		{
			if( m_item.m_isLock == true )
				return;

			KMonoSingletonGeneratable<KNetwork>.Instance.REQ_LOCK(m_item.m_ID, true);
			KMonoSingletonGeneratable<KSoundManager>.Instance.PlaySoundFx("kfx_ui_lock");
		}
		else
		{
			if( m_item.m_isLock == false)
				return;

			KMonoSingletonGeneratable<KNetwork>.Instance.REQ_LOCK(m_item.m_ID, false);
			KMonoSingletonGeneratable<KSoundManager>.Instance.PlaySoundFx("kfx_ui_lock");
		}
	}

	/// <summary>
	/// Moves back one page and redraws with comparison; on page 1 the page is clamped and nothing
	/// is redrawn.
	/// </summary>
	void OnClickPrev( GameObject go )
	{
		--m_page;
		if(1 > m_page)
		{
			m_page = 1;
			return;
		}

		m_item = m_haveItems[m_page -1];

		UpdateItemInfo(true);
	}

	/// <summary>
	/// Moves forward one page; past the last copy the page is clamped to the count, so Next on 3 of
	/// 3 leaves page 3 without a redraw.
	/// </summary>
	void OnClickNext( GameObject go )
	{
		++m_page;

		if(m_haveItems.Count < m_page)
		{
			m_page = m_haveItems.Count;
			return;
		}

		m_item = m_haveItems[m_page -1];

		UpdateItemInfo(true);
	}
	
	/// <summary>
	/// A locked copy gets a message box and no request. Otherwise the combination request carries
	/// the shown copy's ID and the stored rune indices, and the window is popped at once without
	/// waiting for a reply.
	/// </summary>
	void OnClickMix( GameObject go )
	{
		if( m_item.m_isLock )
		{
			KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(eMASSEGE_TYPE.OK, KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(200),
			                         KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(191), null);
			return;
		}

		KMonoSingletonGeneratable<KNetwork>.Instance.REQ_COMBINATION_RUNE_ITEM(m_item.m_ID, m_runeIdxs);

		KMonoSingletonGeneratable<KGUI>.Instance.PopWindow(this);
	}



}
