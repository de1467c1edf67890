/*
 * Draws a read-only detail panel for one item. SetItem stores the item, and UpdateItemInfo fills
 * the name, grade sprites, icon, descriptions, set bonuses and level from the item's data.
 * UpdateCompairAbility then shows how the champion's DPS, defense, resist and max HP would change
 * with that item equipped. The panel has no list, buttons or lock toggle, and the difference text
 * starts empty with no heading. Init must run before SetItem, since the drawing code uses the
 * widgets it looks up.
 */
using System.Collections.Generic;
using UnityEngine;

public class KHolyCollectedItemUI : MonoBehaviour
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

	GameObject m_gpLine;
    UILabel m_level;

	KCompareCharacterInfo m_compariInfo;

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

        // The difference label and line start hidden and are shown by the first comparison.
        m_labDifference.gameObject.SetActive(false);

		m_gpLine.SetActive( false );
        m_options.color = Color.white;
    }

    public void UpdateItemInfo()
    {
        // Does nothing until SetItem has supplied a non-null item.
        if (m_currItem == null)
            return;

        KItemData itemData = KMonoSingletonGeneratable<KDataManager>.Instance.GetItemData(m_currItem.m_index);
        Color color = KItem.GetItemColor(m_currItem.m_class, itemData.m_dropFloor == 0);

        // InitItem is given the item's data before any description is read from the item.
        m_currItem.InitItem(itemData);

        KDropItemData dropItemData = KMonoSingletonGeneratable<KDataManager>.Instance.GetDropItemDataByType(itemData.m_type);

        if (dropItemData != null)
        {
            // Without options the item is shown in white under the NORMAL class name; with options
            // it uses its class colour and name. The colour comes from the class and from whether
            // the data's drop floor is 0.
            if (m_currItem.m_options.Count == 0)
            {
                m_title.color = m_name.color = Color.white;
                m_title.text = KItem.GetItemName(itemData, (int)m_currItem.m_isAncient );
                m_name.text = KString.Format("{0} {1}", KItem.GetItemClassName(eITEM_CLASS.NORMAL), KMonoSingletonGeneratable<KLanguageManager>.Instance.GetItemText(dropItemData.m_langIdx));
            }
            else
            {
                m_title.text = KItem.GetItemName(itemData, (int)m_currItem.m_isAncient );
                m_title.color = m_name.color = color;
                m_name.text = KString.Format("{0} {1}", KItem.GetItemClassName(itemData.m_class), KMonoSingletonGeneratable<KLanguageManager>.Instance.GetItemText(dropItemData.m_langIdx));
            }
        }

		// Rune items replace whatever title and name were set above with a fixed item text.
		if( itemData.m_category == eITEM_CATEGORY.RUNE_ITEM )
		{
			m_title.text = KItem.GetItemName(itemData, (int)m_currItem.m_isAncient );
			m_title.color = m_name.color = color;
			m_name.text = KString.Format("{0} {1}", KItem.GetItemClassName(itemData.m_class), KMonoSingletonGeneratable<KLanguageManager>.Instance.GetItemText( 112 ) );
		}

        string itemClassSpriteName;
        string itemGradeSpriteName;
        // The class gives two sprite names: the grade one goes on img_bg and the class one on
        // item_back.
        KItem.GetSpriteNameByClass(itemData.m_class, out itemClassSpriteName, out itemGradeSpriteName);
        m_grade.spriteName = itemGradeSpriteName;
        m_gradeBack.spriteName = itemClassSpriteName;

        // The icon path is texture/icon plus the data's image name. If no such asset loads, the
        // texture is set to null.
        m_image.mainTexture = Resources.Load(KString.Format("texture/icon/{0}", itemData.m_image)) as Texture;
        m_coreAbility.text = m_currItem.GetDescription();
        m_labItemAbility.text = m_currItem.GetItemDescription();
        m_options.text = m_currItem.GetOptionDescription();

        if (0 != itemData.m_setIndex)
        {
            KItemSetData setData = KMonoSingletonGeneratable<KDataManager>.Instance.GetItemSetData(itemData.m_setIndex);
            m_options.text += KString.Format("\n [00FF56]{0}", KMonoSingletonGeneratable<KLanguageManager>.Instance.GetItemText(setData.m_langIdx));

            // Worn set pieces. A count over 1 gets the champion's extra set count added and is
            // capped at 8: 2 worn plus 1 extra gives 3, and 7 worn plus 3 extra gives 8.
            int currentSetItemCount = KMonoSingletonGeneratable< KMy >.Instance.ChampInfo.GetEquipSetItemCount(itemData.m_setIndex, itemData.m_index);
            if (1 < currentSetItemCount)
            {
                currentSetItemCount += (int)KMonoSingletonGeneratable< KActorManager >.Instance.Chamion.Ablility.m_addSetCount;
                if (8 < currentSetItemCount)
                    currentSetItemCount = 8;
            }

            // Entry i is the bonus for i+2 pieces, and zero entries are skipped. Unreached bonuses
            // get a grey tag, and because the threshold climbs with i, all later ones are grey as
            // well. Example: 4 pieces keeps the 2-, 3- and 4-piece bonuses normal and greys the
            // 5-piece one.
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
                m_options.text += KString.Format("\n ㆍ {0}{1} : ", setCnt, KMonoSingletonGeneratable<KLanguageManager>.Instance.GetUiText(58));

                KOptionData optionData = KMonoSingletonGeneratable< KDataManager >.Instance.GetOptionData(optionIndex);
                string originalText = KMonoSingletonGeneratable< KLanguageManager >.Instance.GetOptionText(optionData.m_type);
                // Each comma-separated piece containing {0} takes the next m_min value in order.
                // Pieces without it are formatted with 0 and so print as written. With "X {0},Y
                // {0}", the first piece gets m_min[0] and the second m_min[1].
                string[] originalTextArray = originalText.Split(new char[] { ',' });

                float temp = 0f;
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

        // The level label is switched on for every drawn item and shows, for example, "12 Lv".
        m_level.gameObject.SetActive(true);
        m_level.text = KString.Format("{0} Lv", m_currItem.m_level);

        UpdateCompairAbility(m_currItem);
    }

    public void SetItem(KItem item)
    {
        // Draws immediately, and the comparison is rebuilt on every call.
        m_currItem = item;
        UpdateItemInfo();
    }

    public void UpdateCompairAbility(KItem currItem)
    {
		m_gpLine.SetActive(true);
		m_labDifference.gameObject.SetActive(true);

		// Rebuilt from scratch each time: the champion's status and every equipped item and rune
		// are copied. The shown item is then equipped in its own slot, replacing the copy's item
		// there.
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

		// Runs after the copy and swap; its m_ability is then read as the stats with the shown
		// item worn.
		m_compariInfo.Init();
		#region compute difference
		KChampion mine = KMonoSingletonGeneratable< KActorManager >.Instance.Chamion;
        // Projected minus current, with each value cast to int first. Example: current defense 50
        // and projected 65 give +15 in green. A projected 40 gives -10 in red, and equal values
        // give +0 with no colour.
        int dpsDifferecr = m_compariInfo.m_ability.DPS - mine.Ablility.DPS;
        int defenseDifference = (int)m_compariInfo.m_ability.Defense - (int)(mine.Ablility.Defense);
        int resistDifference = (int)m_compariInfo.m_ability.Resist - (int)(mine.Ablility.Resist);
        int maxHpDifference = (int)(m_compariInfo.m_ability.m_maxHP) - (int)(mine.Ablility.m_maxHP);

		// Starts empty, with no heading. The max HP line, written last, has no trailing newline.
		m_labDifference.text = string.Empty;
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
			m_labDifference.text += KString.Format("[-]  {1}  +{0}", maxHpDifference, KMonoSingletonGeneratable< KLanguageManager >.Instance.GetUiText( 1008 ) );
        }
        else if (0 < maxHpDifference)
        {
            m_labDifference.text += KString.Format("[-]  {1}  [00FF00]+{0}", maxHpDifference, KMonoSingletonGeneratable< KLanguageManager >.Instance.GetUiText( 1008 ) );
        }
        else
        {
            m_labDifference.text += KString.Format("[-]  {1}  [FF5555]{0}", maxHpDifference, KMonoSingletonGeneratable< KLanguageManager >.Instance.GetUiText( 1008 ) );
        }
		#endregion
	}
}
