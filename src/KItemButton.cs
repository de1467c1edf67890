/*
 * Renders one item cell from either a live KItem or a KItemData template. It draws the grade board
 * and class sprites, icon texture, level, stack count, new and lock marks, rune labels and a
 * selection mark. Init must run first, since every setter writes to the child widgets it finds by
 * name. The IsGrayscale setter moves the icon onto a cloned material once, after which
 * SetItemTexture writes icons into that material. KInventoryWindow reads m_item back to key its
 * selection.
 */
using UnityEngine;

public class KItemButton : MonoBehaviour
{
    /// <summary>
    /// Set by SetItem(KItem); the KItemData overload leaves it untouched, so both fields can be set
    /// at once.
    /// </summary>
    public KItem        m_item          = null;
    public KItemData    m_itemData      = null;
    public int          m_slotIndex     = -1;
    
    private UISprite    m_class     = null;
    private UISprite    m_sprGradeBoard  = null;
    private UITexture   m_image     = null;
    private UISprite    m_question  = null;
    private UILabel     m_level     = null;
    private UILabel     m_count     = null;
    private UISprite    m_new       = null;
    private UISprite    m_selected  = null;
    private UISprite    m_lock      = null;
    private GameObject  m_disable   = null;

    private UILabel     m_labEx     = null;

    // 아이템 명
    private UILabel     m_labName   = null;

    // 회색 톤
    public bool IsGrayscale
    {
        set {
            // The first call moves the current icon from the UITexture into a cloned material so
            // the shader keyword can grey it. The widget's own mainTexture is cleared because the
            // material now holds the icon.
            if (null == m_image.material)
            {
                m_image.material = KMonoSingletonGeneratable<KResourceManager>.Instance.GetCloneEx("material/item_icon") as Material;
                m_image.material.mainTexture = m_image.mainTexture;
                m_image.mainTexture = null;
            }

            if (true == value)
            {
                // Greyed cells use one fixed grayscale board whatever the grade.
                m_image.material.EnableKeyword("GLAYSCALE_ON");
                m_sprGradeBoard.spriteName = "grayscale_back";
            }
            else
            {
                m_image.material.DisableKeyword("GLAYSCALE_ON");

                // When gray is turned off, the grade board is restored from m_itemData or, failing
                // that, from m_item.
                if (null != m_itemData)
                {
                    string backgroundSpriteName;
                    string classSpriteName;
                    // Only the background name is used; the class sprite keeps whatever SetItem
                    // set.
                    KItem.GetSpriteNameByClass(m_itemData.m_class, out backgroundSpriteName, out classSpriteName);

                    m_sprGradeBoard.spriteName   = backgroundSpriteName;
                }
                else if (null != m_item)
                {
                    string backgroundSpriteName;
                    string classSpriteName;
                    KItem.GetSpriteNameByClass(m_item.m_class, out backgroundSpriteName, out classSpriteName);

                    m_sprGradeBoard.spriteName   = backgroundSpriteName;
                }
            }
        }
    }

    public bool Init()
    {
        m_disable       = KUtil.FindGameObjectByName(this.gameObject, "disable", true);

        m_class         = KUtil.FindComponentByName<UISprite>(this.gameObject, "class_bg");
        m_sprGradeBoard   = KUtil.FindComponentByName<UISprite>(this.gameObject, "sprGrade");
        m_image         = KUtil.FindComponentByName<UITexture>(this.gameObject, "img");
        m_question      = KUtil.FindComponentByName<UISprite>(this.gameObject, "question");
        m_level         = KUtil.FindComponentByName<UILabel>(this.gameObject, "level");
        m_count         = KUtil.FindComponentByName<UILabel>(this.gameObject, "count");
        m_new           = KUtil.FindComponentByName<UISprite>(this.gameObject, "new");
        m_selected      = KUtil.FindComponentByName<UISprite>(this.gameObject, "selected");
        m_lock          = KUtil.FindComponentByName<UISprite>(this.gameObject, "lock");
        m_labEx         = KUtil.FindComponentByName<UILabel>(this.gameObject, "ex");

        m_labName       = KUtil.FindComponentByName<UILabel>(this.gameObject, "name");

        // default 상태
        m_disable.SetActive(false);
        // Count, new, question, selected, lock and rune label start hidden; the SetItem overloads
        // turn them on as each item needs.
        m_count.gameObject.SetActive(false);
        m_new.gameObject.SetActive(false);
        m_question.gameObject.SetActive(false);
        m_selected.gameObject.SetActive(false);
        m_lock.gameObject.SetActive(false);
        m_labEx.gameObject.SetActive(false);

        return (true);
    }

    public void SetVisibleGrade(bool visible)
    {
        // Only the renderers are switched off; the GameObjects stay active, so activeSelf checks
        // on them are unaffected.
        m_class.enabled         = visible;
        m_sprGradeBoard.enabled  = visible;
        m_lock.enabled          = visible;
    }

    public bool IsSelected()
    {
        return (m_selected.gameObject.activeSelf);
    }

    public void SetDisable(bool disable)
    {
        m_disable.SetActive(disable);
    }

    public bool GetDisiableButton()
    {
        // Unity's bool conversion makes this false before Init finds the child or after it is
        // destroyed; IsBlock reads activeSelf directly.
        return (m_disable && m_disable.activeSelf);
    }

    public void SetActiveNewMark(bool active)
    {
        m_new.gameObject.SetActive(active);
    }

    public bool IsBlock()
    {
        return (m_disable.activeSelf);
    }

    public void SetActiveSelected(bool active)
    {
        // Tolerates a cell with no selected sprite, so ClearAllSelectedItem can call it on every
        // cell.
        if (null == m_selected)
        {
            return;
        }
        m_selected.gameObject.SetActive(active);
    }

    public void SetVisibleItemCount(bool visible)
    {
        m_count.gameObject.SetActive(visible);
    }

    public void SetItem(KItemData itemData)
    {
        m_itemData  = itemData;

        string backgroundSpriteName;
        string classSpriteName;
        // Template display: the level label is hidden, and the count, new and lock marks are not
        // changed.
        KItem.GetSpriteNameByClass(m_itemData.m_class, out backgroundSpriteName, out classSpriteName);

        m_class.spriteName       = classSpriteName;
        m_sprGradeBoard.spriteName = backgroundSpriteName;
        m_level.gameObject.SetActive(false);

        KRuneAlphabetItemData runeAlphabetData = KMonoSingletonGeneratable<KDataManager>.Instance.GetRuneAlphabetData(m_itemData.m_index);
        if ( null!=runeAlphabetData )
        {
            m_labEx.gameObject.SetActive(true);
            m_labEx.text = runeAlphabetData.m_combinationName;
        }
        else
        {
            m_labEx.gameObject.SetActive( false );
        }

        // Only rune-category items show their name, tinted by their class color.
        if ( itemData.m_category == eITEM_CATEGORY.RUNE_ITEM )
        {
            UnityEngine.Color color = KItem.GetItemColor(m_itemData.m_class, false);
            m_labName.gameObject.SetActive(true);
            m_labName.text = m_itemData.m_name;
            m_labName.color = color;
        }
        else
        {
            m_labName.gameObject.SetActive(false);
        }

        SetItemTexture(m_itemData.m_image);
    }

    private void SetItemTexture(string fileName)
    {
        // UnityEngine.Object's bool test picks the material once IsGrayscale has created one;
        // otherwise the texture goes on the widget. Icons load from Resources under texture/icon/.
        if (m_image.material)
        {
            m_image.material.mainTexture = (Texture)Resources.Load(KString.Format("texture/icon/{0}", fileName)) as Texture;
        }
        else
        {
            m_image.mainTexture = (Texture)Resources.Load(KString.Format("texture/icon/{0}", fileName)) as Texture;
        }
    }

    public void SetItem(KItem item)
    {
        m_item = item;
        KItemData itemData  = KMonoSingletonGeneratable<KDataManager>.Instance.GetItemData(item.m_index);

        string backgroundSpriteName;
        string classSpriteName;
        KItem.GetSpriteNameByClass(m_item.m_class, out backgroundSpriteName, out classSpriteName);

        m_class.spriteName       = classSpriteName;
        m_sprGradeBoard.spriteName = backgroundSpriteName;

        // Unidentified items: the listed indices keep their own icon, with the question mark shown
        // for all of them except 22. Every other index shows the generic drop icon for its type,
        // also with the question mark. Level and new marks stay hidden.
        if (false == item.m_identify)
        {
            if (22 == m_item.m_index)
            {
                SetItemTexture(itemData.m_image);
                m_question.gameObject.SetActive(false);
            }
            else if (27 == m_item.m_index || 28 == m_item.m_index || 29 == m_item.m_index || DEFINE.DRAGON_EGG_ITEM_INDEX == m_item.m_index || 910001 == m_item.m_index )
            {
                SetItemTexture(itemData.m_image);
                m_question.gameObject.SetActive(false);
                m_question.gameObject.SetActive(true);
            }
            else
            {
                KDropItemData dropItem = KMonoSingletonGeneratable<KDataManager>.Instance.GetDropItemDataByType(m_item.m_type);
                SetItemTexture(dropItem.m_imageName);
                m_question.gameObject.SetActive(true);
            }

            m_level.gameObject.SetActive(false);
            m_new.gameObject.SetActive(false);
        }
        else
        {
            SetItemTexture(itemData.m_image);
            m_question.gameObject.SetActive(false);

            m_level.gameObject.SetActive(false);

            // Identified items: consumables never show the new mark, while runes and other types
            // show it when KIOSystem reports the ID as new.
            if (item.m_type == eITEM_TYPE.CONSUMABLE)
            {
                m_new.gameObject.SetActive(false);
            }
            else if (item.m_type == eITEM_TYPE.RUNE)
            {
                m_level.gameObject.SetActive(false);
                m_new.gameObject.SetActive( KMonoSingletonGeneratable<KIOSystem>.Instance.IsNewItem(item.m_ID) );
            }
            else
            {
                m_new.gameObject.SetActive( KMonoSingletonGeneratable<KIOSystem>.Instance.IsNewItem( item.m_ID ) );
                // The level shows only above 0. Ancient items, those with m_isAncient of 1, get an
                // NGUI color tag, so level 7 reads "[FF5000]Lv7".
                if ( 0 < item.m_level )
                {
                    if (1 == item.m_isAncient)
                    {
                        m_level.text = KString.Format("[FF5000]Lv{0}", item.m_level);
                    }
                    else
                    {
                        m_level.text = KString.Format("Lv{0}", item.m_level);
                    }

                    m_level.gameObject.SetActive(true);
                }
            }
        }

        m_count.text    = m_item.m_count.ToString();
        // Stackable items, those with m_maxStackCount above 1, show the count instead of the
        // level; a stack of 5 displays "5" and hides any level set above.
        if (null != itemData && 1 < itemData.m_maxStackCount)
        {
            m_level.gameObject.SetActive(false);
            m_count.gameObject.SetActive(true);
        }
        else
        {
            m_count.gameObject.SetActive(false);
        }

        // The extra label carries a rune alphabet combination name whenever the item index has
        // one.
        KRuneAlphabetItemData runeAlphabetData = KMonoSingletonGeneratable<KDataManager>.Instance.GetRuneAlphabetData(m_item.m_index);
        if (null != runeAlphabetData)
        {
            m_labEx.gameObject.SetActive(true);
            m_labEx.text = runeAlphabetData.m_combinationName;
        }
        else
        {
            m_labEx.gameObject.SetActive(false);
        }

        if (null != itemData)
        {
            if (itemData.m_category == eITEM_CATEGORY.RUNE_ITEM)
            {
                UnityEngine.Color color = KItem.GetItemColor(m_item.m_class, false);
                m_labName.gameObject.SetActive(true);
                m_labName.text = itemData.m_name;
                m_labName.color = color;
            }
            else
            {
                m_labName.gameObject.SetActive(false);
            }
        }
        else
        {
            m_labName.gameObject.SetActive(false);
        }

        // The lock mark follows m_isLock on every call, so it also clears when the item is
        // unlocked.
        m_lock.gameObject.SetActive( m_item.m_isLock );

    }
}
