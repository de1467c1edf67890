/*
 * Fills a detail panel for one item out of a list and lets the player attach it, lock it and page
 * through the list. SetItem stores the list or single item, then UpdateItemInfo draws the name,
 * grade sprites, icon, descriptions, set bonuses and level. It ends by calling
 * UpdateCompairAbility, which builds a copy of the champion's equipment with the shown item
 * swapped in and prints the stat changes. Prev and next move m_currIndex without wrapping and
 * redraw. The lock toggle sends a request only when its state differs from the item's stored flag.
 * Init must run first, since every other method uses the widgets it finds.
 */
using System.Collections.Generic;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class KHolyAttachItemUI : MonoBehaviour
{
    KItem m_currItem;
    UILabel m_title;
    UILabel m_name;
    UITexture m_image;
    UISprite m_grade;
    UISprite m_gradeBack;
    UILabel m_coreAbility;
    UILabel m_labItemAbility;
    UILabel m_options;
    UILabel m_labDifference;

	UILabel m_CurrLabel;
	GameObject	m_gpLine;

    UILabel m_level;
    UIButton m_btnAttach;
    UIButton m_btnPrev;
    UIButton m_btnNext;

	UIToggle	m_tglLock;

	KCompareCharacterInfo m_compariInfo;
	/// <summary>
	/// Position of m_currItem in m_items, shown one-based in the counter label.
	/// </summary>
	int m_currIndex;

    List<KItem> m_items = new List<KItem>();

    public void Init()
    {
        m_title = KUtil.FindComponentByName<UILabel>(gameObject, "title");
        m_name = KUtil.FindComponentByName<UILabel>(gameObject, "name");
        m_image = KUtil.FindComponentByName<UITexture>(gameObject, "item_img");
        m_grade = KUtil.FindComponentByName<UISprite>(gameObject, "img_bg");
        m_gradeBack = KUtil.FindComponentByName<UISprite>(gameObject, "item_back");
        m_coreAbility = KUtil.FindComponentByName<UILabel>(gameObject, "base_desc");
        m_labItemAbility = KUtil.FindComponentByName<UILabel>(gameObject, "item_desc");
        m_options = KUtil.FindComponentByName<UILabel>(gameObject, "option_desc");
        m_labDifference = KUtil.FindComponentByName<UILabel>(gameObject, "difference");

		m_gpLine = KUtil.FindGameObjectByName( gameObject , "line" , true );
        m_level = KUtil.FindComponentByName<UILabel>(gameObject, "item_level");
        m_btnAttach = KUtil.FindComponentByName<UIButton>(gameObject, "btn_1");

		m_CurrLabel = KUtil.FindComponentByName<UILabel>( gameObject, "CurrLabel" );

		m_tglLock = KUtil.FindComponentByName<UIToggle>( gameObject, "lock" );

		EventDelegate.Add( m_tglLock.onChange, OnChangeLock );

        UILabel btnAttachLabel = m_btnAttach.gameObject.GetComponentInChildren<UILabel>();
        btnAttachLabel.text = KMonoSingletonGeneratable< KLanguageManager >.Instance.GetUiText( 1046 );

        UIEventListener.Get(m_btnAttach.gameObject).onClick = OnClickAttach;

        m_btnPrev = KUtil.FindComponentByName<UIButton>(gameObject, "btn_prev");
        UIEventListener.Get(m_btnPrev.gameObject).onClick = OnClickPrev;

        m_btnNext = KUtil.FindComponentByName<UIButton>(gameObject, "btn_next");
        UIEventListener.Get(m_btnNext.gameObject).onClick = OnClickNext;

        // The comparison label and its line stay hidden until the first UpdateCompairAbility call
        // shows them.
        m_labDifference.gameObject.SetActive(false);
        m_gpLine.SetActive(false);

        m_options.color = Color.white;
    }

    public void UpdateItemInfo()
    {
        // Returns with nothing drawn if no item has been set, for example when the first call is
        // SetItem with an empty list.
        if (m_currItem == null)
            return;

		m_CurrLabel.text = KString.Format("{0} / {1}", m_currIndex+1 , m_items.Count );

        KItemData itemData = KMonoSingletonGeneratable< KDataManager >.Instance.GetItemData(m_currItem.m_index);
        // Class colour for the title and name; the second argument is true when the item's data
        // has a drop floor of 0.
        Color color = KItem.GetItemColor(m_currItem.m_class, itemData.m_dropFloor == 0 );

        m_currItem.InitItem(itemData);

        KDropItemData dropItemData = KMonoSingletonGeneratable< KDataManager >.Instance.GetDropItemDataByType(itemData.m_type);

        if (dropItemData != null)
        {
            // An item without options is shown in white with the NORMAL class name, whatever its
            // real class. Otherwise the class colour and class name are used.
            if( m_currItem.m_options.Count == 0 )
            {
                m_title.color = m_name.color = Color.white;
                m_title.text = KItem.GetItemName(itemData, (int)m_currItem.m_isAncient);
                m_name.text = KString.Format("{0} {1}", KItem.GetItemClassName(eITEM_CLASS.NORMAL), KMonoSingletonGeneratable< KLanguageManager >.Instance.GetItemText(dropItemData.m_langIdx));
            }
            else
            {
                m_title.text = KItem.GetItemName(itemData, (int)m_currItem.m_isAncient);
                m_title.color = m_name.color = color;
                m_name.text = KString.Format("{0} {1}", KItem.GetItemClassName(itemData.m_class), KMonoSingletonGeneratable< KLanguageManager >.Instance.GetItemText(dropItemData.m_langIdx));
            }
        }

		// Rune items overwrite the title and name set above, using a fixed item text in place of
		// the drop type's text.
		if( itemData.m_category == eITEM_CATEGORY.RUNE_ITEM )
		{
			m_title.text = KItem.GetItemName(itemData, (int)m_currItem.m_isAncient);
			m_title.color = m_name.color = color;
			m_name.text = KString.Format("{0} {1}", KItem.GetItemClassName(itemData.m_class), KMonoSingletonGeneratable< KLanguageManager >.Instance.GetItemText( 112 ) );
		}

        string itemClassSpriteName;
        string itemGradeSpriteName;
        KItem.GetSpriteNameByClass(itemData.m_class, out itemClassSpriteName, out itemGradeSpriteName);
        m_grade.spriteName = itemGradeSpriteName;
        m_gradeBack.spriteName = itemClassSpriteName;

        // The icon is loaded from texture/icon using the data's image name. If no such asset
        // loads, the texture is set to null.
        m_image.mainTexture = Resources.Load(KString.Format("texture/icon/{0}", itemData.m_image)) as Texture;
        m_coreAbility.text = m_currItem.GetDescription();
        m_labItemAbility.text = m_currItem.GetItemDescription();
        m_options.text = m_currItem.GetOptionDescription();
        m_tglLock.isChecked = m_currItem.m_isLock;

        if (0 != itemData.m_setIndex)
        {
            KItemSetData setData = KMonoSingletonGeneratable< KDataManager >.Instance.GetItemSetData(itemData.m_setIndex);
            m_options.text += KString.Format("\n [00FF56]{0}", KMonoSingletonGeneratable< KLanguageManager >.Instance.GetItemText(setData.m_langIdx));

            // Set pieces are counted from the champion's equipment. A count above 1 is raised by
            // the champion's extra set count and capped at 8: 3 worn with 2 extra gives 5, while 7
            // worn with 2 extra gives 8. A count of 0 or 1 gets no extra.
            int currentSetItemCount = KMonoSingletonGeneratable< KMy >.Instance.ChampInfo.GetEquipSetItemCount(itemData.m_setIndex, itemData.m_index);
            if (1 < currentSetItemCount)
            {
                currentSetItemCount += (int)KMonoSingletonGeneratable< KActorManager >.Instance.Chamion.Ablility.m_addSetCount;
                if (8 < currentSetItemCount)
                    currentSetItemCount = 8;
            }
            // Option i is the bonus for i+2 pieces, and entries of 0 are skipped. An option whose
            // piece count is not reached gets a grey colour tag. Because the threshold rises with
            // i, every later option is grey too. Example: with 3 pieces, the 2- and 3-piece
            // bonuses show normally and the 4-piece bonus is grey.
            for (int i = 0; i < setData.m_setOptions.Length; ++i)
            {
                int optionIndex = setData.m_setOptions[i];
                if (0 == optionIndex)
                    continue;

                if (currentSetItemCount < (i + 2))
                {
                    m_options.text += "[7F7F7F]";
                }

                int setCnt = i + 2;
                m_options.text += KString.Format("\n ㆍ {0}{1} : ", setCnt, KMonoSingletonGeneratable< KLanguageManager >.Instance.GetUiText(58));

                KOptionData optionData = KMonoSingletonGeneratable< KDataManager >.Instance.GetOptionData(optionIndex);
                string originalText = KMonoSingletonGeneratable< KLanguageManager >.Instance.GetOptionText(optionData.m_type);
                // The option text is split on commas. Each piece holding {0} is filled with the
                // next m_min value in order, and other pieces are formatted with 0. Example: "A
                // {0},B,C {0}" uses m_min[0] for A and m_min[1] for C; the commas themselves are
                // not put back.
                string[] originalTextArray = originalText.Split(new char[] { ',' });

                ObscuredFloat temp = 0f;
                int idx = 0;
                for (int j = 0; j < originalTextArray.Length; j++)
                {
                    if (!originalTextArray[j].Contains("{0}"))
                    {
                        temp = 0f;
                    }
                    else
                    {
                        temp = optionData.m_min[idx];
                        idx++;
                    }
                    m_options.text += KString.Format(originalTextArray[j], temp);
                }
            }
        }

        m_level.gameObject.SetActive(true);
        m_level.text = KString.Format("{0} Lv", m_currItem.m_level);

        UpdateCompairAbility(m_currItem);
    }

    public void SetItem(KItem item)
    {
        // Only the index is reset. m_items keeps the list last passed, so the counter and the prev
        // and next buttons still work on that list.
        m_currIndex = 0;
        m_currItem = item;
        UpdateItemInfo();
    }

    public void SetItem(List<KItem> items)
    {
        m_items = items;
		m_currIndex = 0;

		// An empty list leaves m_currItem as it was, so the previous item, if any, is drawn again.
		if( 0 < m_items.Count )
		{
			m_currItem = m_items[ m_currIndex ];	
		}
        
        UpdateItemInfo();
    }

    public void UpdateCompairAbility(KItem currItem)
    {
		m_gpLine.SetActive(true);
		m_labDifference.gameObject.SetActive(true);
		
		// Starts a fresh comparison character from the champion's status and copies every equipped
		// item and rune into it. It then equips the shown item in its own slot, replacing whatever
		// the copy held there.
		m_compariInfo = null;
		m_compariInfo = new KCompareCharacterInfo();
		m_compariInfo.m_status = KMonoSingletonGeneratable< KMy >.Instance.ChampInfo.m_status;

		#region copy equipment
		foreach (KeyValuePair<eITEM_SLOT, KItem> pair in KMonoSingletonGeneratable< KMy >.Instance.ChampInfo.CurrentEquipItems)
		{
			KItem item = pair.Value;
			if (null == item)
				continue;

			m_compariInfo.Equip((eITEM_SLOT)item.m_slotIndex, item);
		}
	
		for( int i = 0; i < KMonoSingletonGeneratable< KMy >.Instance.ChampInfo.m_equipRuneItems.Count; i++ )
		{
			KRuneItem item = (KRuneItem)KMonoSingletonGeneratable< KMy >.Instance.ChampInfo.m_equipRuneItems[ i ];
			m_compariInfo.AddRuneItem( item );
		}

		m_compariInfo.Equip((eITEM_SLOT)currItem.m_slotIndex, currItem);
	
		#endregion

		// Init runs after the equipment is copied and swapped; its m_ability is then read as the
		// projected stats.
		m_compariInfo.Init();

		KChampion mine = KMonoSingletonGeneratable< KActorManager >.Instance.Chamion;
        // Each difference is projected minus current, taken between int-cast values. Example:
        // projected DPS 120 against current 100 gives 20, printed green as +20. A projected 90
        // gives -10, printed red with the number's own minus sign. Equal values print +0
        // uncoloured.
        int dpsDifferecr = m_compariInfo.m_ability.DPS - mine.Ablility.DPS;
        int defenseDifference = (int)m_compariInfo.m_ability.Defense - (int)(mine.Ablility.Defense);
        int resistDifference = (int)m_compariInfo.m_ability.Resist - (int)(mine.Ablility.Resist);
        int maxHpDifference = (int)(m_compariInfo.m_ability.m_maxHP) - (int)(mine.Ablility.m_maxHP);
		// Heading line from UI text 165; each stat line after it ends with a newline.
		m_labDifference.text = KString.Format("{0}:\n" , KMonoSingletonGeneratable< KLanguageManager >.Instance.GetUiText( 165 ) );
        if (dpsDifferecr == 0)
		{
			m_labDifference.text += KString.Format("[-]  {1}  +{0}\n", dpsDifferecr, KMonoSingletonGeneratable< KLanguageManager >.Instance.GetUiText( 1005 ) );
        }
        else if (0 < dpsDifferecr)
        {
            m_labDifference.text += KString.Format("[-]  {1}  [00FF00]+{0}\n", dpsDifferecr, KMonoSingletonGeneratable< KLanguageManager >.Instance.GetUiText( 1005 ) );
        }
        else
        {
            m_labDifference.text += KString.Format("[-]  {1}  [FF5555]{0}\n", dpsDifferecr, KMonoSingletonGeneratable< KLanguageManager >.Instance.GetUiText( 1005 ) );
        }

        if (defenseDifference == 0)
		{
			m_labDifference.text += KString.Format("[-]  {1}  +{0}\n", defenseDifference, KMonoSingletonGeneratable< KLanguageManager >.Instance.GetUiText( 1006 ) );
        }
        else if (0 < defenseDifference)
        {
            m_labDifference.text += KString.Format("[-]  {1}  [00FF00]+{0}\n", defenseDifference, KMonoSingletonGeneratable< KLanguageManager >.Instance.GetUiText( 1006 ) );
        }
        else
        {
            m_labDifference.text += KString.Format("[-]  {1}  [FF5555]{0}\n", defenseDifference, KMonoSingletonGeneratable< KLanguageManager >.Instance.GetUiText( 1006 ) );
        }

        if (resistDifference == 0)
		{
			m_labDifference.text += KString.Format("[-]  {1}  +{0}\n", resistDifference, KMonoSingletonGeneratable< KLanguageManager >.Instance.GetUiText( 1007 ) );
        }
        else if (0 < resistDifference)
        {
            m_labDifference.text += KString.Format("[-]  {1}  [00FF00]+{0}\n", resistDifference, KMonoSingletonGeneratable< KLanguageManager >.Instance.GetUiText( 1007 ) );
        }
        else
        {
            m_labDifference.text += KString.Format("[-]  {1}  [FF5555]{0}\n", resistDifference, KMonoSingletonGeneratable< KLanguageManager >.Instance.GetUiText( 1007 ) );
        }

        if (maxHpDifference == 0)
		{
			m_labDifference.text += KString.Format("[-]  {1}  +{0}\n", maxHpDifference, KMonoSingletonGeneratable< KLanguageManager >.Instance.GetUiText( 1008 ) );
        }
        else if (0 < maxHpDifference)
        {
            m_labDifference.text += KString.Format("[-]  {1}  [00FF00]+{0}\n", maxHpDifference, KMonoSingletonGeneratable< KLanguageManager >.Instance.GetUiText( 1008 ) );
        }
        else
        {
            m_labDifference.text += KString.Format("[-]  {1}  [FF5555]{0}\n", maxHpDifference, KMonoSingletonGeneratable< KLanguageManager >.Instance.GetUiText( 1008 ) );
        }
	}

    void OnClickAttach(GameObject go)
    {
        KMonoSingletonGeneratable< KGUI >.Instance.ShowMessageBox(eMASSEGE_TYPE.OK_CANCEL, KMonoSingletonGeneratable< KLanguageManager >.Instance.GetText(200), KMonoSingletonGeneratable< KLanguageManager >.Instance.GetText(158), (GameObject sender) =>
        {
				// Uses the item currently shown, whichever SetItem overload filled the panel.
				ApplyHolyItem attachHolyItem = new ApplyHolyItem( m_currItem.m_ID );
        }, null, false);
    }

    void OnClickPrev(GameObject go)
    {
        // Stops at the first item instead of wrapping.
        if (m_currIndex == 0)
            return;

        m_currIndex--;
		m_currItem = m_items[m_currIndex];
		UpdateItemInfo();
    }

    void OnClickNext(GameObject go)
    {
        // Stops at the last item; with an empty list nothing happens.
        if ((m_currIndex + 1) >= m_items.Count)
            return;

        m_currIndex++;
		m_currItem = m_items[m_currIndex];
        UpdateItemInfo();
    }

	void OnChangeLock()
	{
		// A request is sent only when the toggle differs from the item's lock flag, so copying
		// that flag into the toggle in UpdateItemInfo sends nothing. The flag itself is not
		// changed here.
		if ( true == m_tglLock.isChecked )
		{
			if( false == m_currItem.m_isLock )
			{
                KMonoSingletonGeneratable< KNetwork >.Instance.REQ_LOCK(m_currItem.m_ID, true);
				KMonoSingletonGeneratable< KSoundManager >.Instance.PlaySoundFx("kfx_ui_lock");
			}
		}
		else
		{
			if( true == m_currItem.m_isLock )
			{
				KMonoSingletonGeneratable< KNetwork >.Instance.REQ_LOCK( m_currItem.m_ID , false );
				KMonoSingletonGeneratable< KSoundManager >.Instance.PlaySoundFx( "kfx_ui_lock" );
			}
		}
	}
}
