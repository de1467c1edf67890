/*
 * Shows one rune item in a detail panel whose buttons depend on where the item comes from:
 * storage, warehouse, newly gained or equipped. Each SetItemIs method sets the buttons, stores the
 * item and redraws through UpdateItemInfo; all but the equipped case also run UpdateCompairAbility
 * to show how equipping it would change the stats. Init must run before any setter, because it
 * binds the widgets and button handlers. The handlers act on the stored m_item through network
 * requests, equip tasks and message boxes.
 */
using UnityEngine;
using System.Collections.Generic;

public class KRuneItemUI : MonoBehaviour 
{
	KItem				m_item			= null;

	UILabel				m_labTitle		= null;		
	UILabel				m_labName		= null;

	UITexture			m_texIcon		= null;		
	UISprite			m_sprGradeFrm	= null;		
	UISprite			m_sprGradeBoard	= null;
							
	UILabel				m_labLevel			= null;
	UILabel				m_labDifference		= null;

	UIButton			m_btnEquip			= null;
	UIButton			m_btnRelease		= null;
	UIButton			m_btnSell			= null;
	UIButton			m_btnBoast			= null;

	UIButton			m_btnLock			= null;
	UIToggle			m_tglLock			= null;
	UIGrid				m_gridOption		= null;

	KCompareCharacterInfo m_compariInfo		= null;		//!< 캐릭터 능력치 비교하는데이터
	
	/// <summary>
	/// Binds widgets by child name and hooks the handlers. The difference and level labels start
	/// hidden, and only UpdateCompairAbility shows the difference again.
	/// </summary>
	public void Init()
	{	
		m_gridOption		= KUtil.FindComponentByName<UIGrid>(gameObject, "grid_option");

		m_labTitle 			= KUtil.FindComponentByName<UILabel>(gameObject, "title");				
		m_labName 			= KUtil.FindComponentByName<UILabel>(gameObject, "name");		
		m_labLevel 			= KUtil.FindComponentByName<UILabel>(gameObject, "item_level");		

		m_texIcon			= KUtil.FindComponentByName<UITexture>(gameObject, "item_img");		
		m_sprGradeFrm		= KUtil.FindComponentByName<UISprite>(gameObject, "img_bg");		
		m_sprGradeBoard 	= KUtil.FindComponentByName<UISprite>(gameObject, "item_back");         

		m_labDifference 	= KUtil.FindComponentByName<UILabel>(gameObject, "difference");		

		m_btnEquip			= KUtil.FindComponentByName<UIButton>(gameObject, "btn_equip");
		m_btnRelease		= KUtil.FindComponentByName<UIButton>(gameObject, "btn_release");
		m_btnSell			= KUtil.FindComponentByName<UIButton>(gameObject, "btn_sell");
		m_btnBoast			= KUtil.FindComponentByName<UIButton>(gameObject, "btn_boast");

		// The lock button and the lock toggle are found under the same name; clicks go to
		// OnChangeLock, while the toggle only mirrors the item's lock flag.
		m_btnLock			= KUtil.FindComponentByName<UIButton>(gameObject, "lock");
		UIEventListener.Get(m_btnLock.gameObject).onClick =OnChangeLock;
		m_tglLock			= KUtil.FindComponentByName<UIToggle>(gameObject, "lock");

		m_labDifference.gameObject.SetActive(false);
		m_labLevel.gameObject.SetActive(false);

		UIEventListener.Get(m_btnEquip.gameObject).onClick	= OnClickEquip;
		UIEventListener.Get(m_btnRelease.gameObject).onClick	= OnClickRelease;
		UIEventListener.Get(m_btnSell.gameObject).onClick	= OnClickSell;
		UIEventListener.Get(m_btnBoast.gameObject).onClick	= OnClickBoast;
	}


	/// <summary>
	/// Storage items hide equip, release and sell, leaving boast, and the item's new marker is
	/// removed by its ID.
	/// </summary>
	public void SetItemIsStorageItem( KItem item )
	{
		m_btnEquip.gameObject.SetActive(false);
		m_btnRelease.gameObject.SetActive(false);
		m_btnSell.gameObject.SetActive(false);

		m_item = item;

		KMonoSingletonGeneratable<KIOSystem>.Instance.RemoveNewItem(m_item.m_ID);
		UpdateItemInfo();
		UpdateCompairAbility();
	}

	/// <summary>
	/// Warehouse items can be equipped or sold, and their new marker is removed.
	/// </summary>
	public void SetItemIsWareHouseItem( KItem item )
	{
		m_btnEquip.gameObject.SetActive(true);
		m_btnRelease.gameObject.SetActive(false);
		m_btnSell.gameObject.SetActive(true);
		
		m_item = item;
		KMonoSingletonGeneratable<KIOSystem>.Instance.RemoveNewItem(m_item.m_ID);
		
		UpdateItemInfo();
		UpdateCompairAbility();
	}

	/// <summary>
	/// Shows the same buttons as a warehouse item, but the new marker is kept.
	/// </summary>
	public void SetItemIsNewItem( KItem item )
	{
		m_btnEquip.gameObject.SetActive(true);
		m_btnRelease.gameObject.SetActive(false);
		m_btnSell.gameObject.SetActive(true);
		
		m_item = item;
		UpdateItemInfo();
		UpdateCompairAbility();
	}

	/// <summary>
	/// Equipped items can only be released; the difference label is hidden and no comparison runs.
	/// </summary>
	public void SetItemIsEquipedItem( KItem item )
	{
		m_btnEquip.gameObject.SetActive(false);
		m_btnRelease.gameObject.SetActive(true);
		m_btnSell.gameObject.SetActive(false);
		m_labDifference.gameObject.SetActive(false);
		
		m_item = item;
		KMonoSingletonGeneratable<KIOSystem>.Instance.RemoveNewItem(m_item.m_ID);
		
		UpdateItemInfo();
	}

	/// <summary>
	/// Builds a comparison from the current status, every non-null equipped item in its own slot
	/// and every equipped rune, then equips m_item last and shows each stat as comparison minus the
	/// live champion.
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
		int dpsDiff			= m_compariInfo.m_ability.DPS - champion.Ablility.DPS;
		int defDiff			= (int)m_compariInfo.m_ability.Defense - (int)champion.Ablility.Defense;
		int resistDiff		= (int)m_compariInfo.m_ability.Resist - (int)champion.Ablility.Resist;
		int hpDiff			= (int)m_compariInfo.m_ability.m_maxHP - (int)champion.Ablility.m_maxHP;
		
		m_labDifference.text = string.Empty;			
		// Zero shows +0 uncolored, a gain shows green with a plus, and a loss shows red, so a
		// defense drop of 5 shows as [FF5555]-5.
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
	}

	/// <summary>
	/// Clones an option row under the grid, sets its text and shows or hides its marker sprite; the
	/// only caller in this class keeps the default, so the marker is shown.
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
	/// Returns early without an item or its data. Otherwise it redraws the name, level text, grade
	/// sprites, icon and option rows, and with compairAbility set also the difference.
	/// </summary>
	public void UpdateItemInfo(bool compairAbility = false)
	{
		if( m_item == null )
			return;

		KItemData itemData = KMonoSingletonGeneratable<KDataManager>.Instance.GetItemData(m_item.m_index);
		
		if(itemData == null || m_item == null)
			return;
		
		// The color is always computed with false, and the name line always uses the rune text.
		Color itemColor = KItem.GetItemColor(m_item.m_class, false);
		m_item.InitItem(itemData);
		
		m_labTitle.text		= KItem.GetItemName(itemData, (int)m_item.m_isAncient);
		m_labName.color		= m_labTitle.color = itemColor;
		m_labName.text		= KString.Format( "{0} {1}", KItem.GetItemClassName(itemData.m_class), KMonoSingletonGeneratable<KLanguageManager>.Instance.GetItemText(itemTextTYPE.RUNE));
		m_labLevel.text		= KString.Format("Lv.{0}", m_item.m_level);
		
		string frmSprite, boardSprite;
		// Here the grade sprites come from the item data's class; img_bg gets the board name and
		// item_back the frame name.
		KItem.GetSpriteNameByClass(itemData.m_class, out frmSprite, out boardSprite);
		
		m_sprGradeFrm.spriteName	= boardSprite;
		m_sprGradeBoard.spriteName	= frmSprite;
		
		
		m_texIcon.mainTexture		= Resources.Load(KString.Format("texture/icon/{0}", itemData.m_image)) as Texture;
		
		// Old rows are destroyed and detached, so Reposition sees only the rows added below.
		NGUITools.DestroyChildren(m_gridOption.transform);			
		m_gridOption.transform.DetachChildren();
		
		// Null options and options without data are skipped, but the description is looked up by
		// the original index i.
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
		
		
		m_gridOption.Reposition();			
		if( compairAbility == true )
			UpdateCompairAbility();


		// The boast button is shown for every source, and its handler is reassigned, replacing the
		// one set in Init.
		m_btnBoast.gameObject.SetActive(true);
		UIEventListener.Get(m_btnBoast.gameObject).onClick	= OnClickBoast;
		
		// Mirrors the stored lock flag; this class attaches no onChange handler to the toggle.
		m_tglLock.value = m_item.m_isLock;
	}

	/// <summary>
	/// Sends a boast request for the shown item's ID.
	/// </summary>
	void OnClickBoast( GameObject go )
	{
		KMonoSingletonGeneratable<KNetwork>.Instance.REQ_ITEM_BOAST(m_item.m_ID);
	}

	/// <summary>
	/// During a tutorial the item goes to the tutorial manager before the null check, and nothing
	/// else happens. Otherwise equipping goes through a task built from the item ID and the rune
	/// data's slot type index.
	/// </summary>
	void OnClickEquip( GameObject go )
	{
		if( KMonoSingletonGeneratable<KTutorialManager>.Instance.IsOnGoingTutorial() )
		{
			KMonoSingletonGeneratable<KTutorialManager>.Instance.EquipRuneboolItem(m_item);
			return;
		}

		if( null == m_item )
			return;
		
		// The data must be a KRuneItemData, or the explicit cast throws InvalidCastException.
		KRuneItemData data = (KRuneItemData)KMonoSingletonGeneratable<KDataManager>.Instance.GetItemData(m_item.m_index);
		if( null == data )
			return;
		
		PelveVio.EquipRuneItemTask equipRuneItemTask = new PelveVio.EquipRuneItemTask( m_item.m_ID, data.m_slotTypeIdx ); 
	}

	/// <summary>
	/// Releasing needs at least one free slot; when GetRemainSlot is 0 or below, a message box is
	/// shown and no task is created.
	/// </summary>
	void OnClickRelease( GameObject go )
	{		
		if(0 >= KMonoSingletonGeneratable<KMy>.Instance.User.GetRemainSlot() )
		{
			KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(eMASSEGE_TYPE.OK, KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(200),
			                                                        KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(16), null);
			return;
		}
		
		PelveVio.UnEquipRuneItemTask unEquipRuneItemTask = new PelveVio.UnEquipRuneItemTask( m_item.m_ID );
	}

	/// <summary>
	/// Locked items get a message box. Otherwise a confirm box appears, and the sell request is
	/// sent only from its OK callback, using m_item as it is when OK is pressed.
	/// </summary>
	void OnClickSell( GameObject go )
	{
		if( m_item.m_isLock )
		{
			KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(eMASSEGE_TYPE.OK, KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(200),
			                                                        KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(159), null);
			return;
		}

		KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(eMASSEGE_TYPE.OK_CANCEL, KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(200),
		                                                        KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(153), delegate(GameObject sender)
		{
			KMonoSingletonGeneratable<KNetwork>.Instance.REQ_ITEM_SELL(m_item.m_ID);
		}, null);
	}
	
	/// <summary>
	/// Requests the opposite of the item's current lock flag, so an unlocked item sends true, and
	/// plays the lock sound.
	/// </summary>
	void OnChangeLock(GameObject go)
	{
		if( m_item.m_isLock == true )
		{
			KMonoSingletonGeneratable<KNetwork>.Instance.REQ_LOCK(m_item.m_ID, false);
			KMonoSingletonGeneratable<KSoundManager>.Instance.PlaySoundFx("kfx_ui_lock");
		}
		else
		{
			KMonoSingletonGeneratable<KNetwork>.Instance.REQ_LOCK(m_item.m_ID, true);
			KMonoSingletonGeneratable<KSoundManager>.Instance.PlaySoundFx("kfx_ui_lock");
		}
	}

}
