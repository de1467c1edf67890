/*
 * Fills a detail card for one KItem. Init finds the child widgets by name, then SetItem stores the
 * item and calls UpdateItemInfo, which can be called again to redraw. Name and grade background
 * share a color taken from the item class, also passing whether the item data's drop floor is 0.
 * Unidentified items show a question mark, a red title and the generic drop icon for their type.
 * Identified ones show their own icon and a short stat line.
 */
using UnityEngine;

public class KItemGrid : MonoBehaviour 
{
    private KItem       m_item      = null;
    
    private UITexture   m_image     = null;
    private UISprite    m_imageBg   = null;
    private UILabel     m_title     = null;
    private UILabel     m_name      = null;
    private UILabel     m_level     = null;
    private UILabel     m_description = null;
    private UISprite    m_question    = null;

    public void Init()
    {
        m_image         = KUtil.FindComponentByName<UITexture>(this.gameObject, "img");
        m_imageBg       = KUtil.FindComponentByName<UISprite>(gameObject, "grade");

        m_title         = KUtil.FindComponentByName<UILabel>(this.gameObject, "title");
        m_name          = KUtil.FindComponentByName<UILabel>(this.gameObject, "name");
        m_level         = KUtil.FindComponentByName<UILabel>(this.gameObject, "level");
        m_description   = KUtil.FindComponentByName<UILabel>(this.gameObject, "desc");
        m_question      = KUtil.FindComponentByName<UISprite>(this.gameObject, "question");
    }

    public void SetItem(KItem item)
    {
        m_item = item;
        UpdateItemInfo();
    }
    
    public void UpdateItemInfo()
    {
        Color itemColor = KItem.GetItemColor(m_item.m_class, m_item.m_data.m_dropFloor == 0);
        UnityEngine.Color color = m_name.color = itemColor;

        m_imageBg.color = color;

        // The level label is hidden in both branches; only the description and question mark
        // differ.
        if (false == m_item.m_identify)
        {
            m_level.gameObject.SetActive(false);
            m_description.gameObject.SetActive(false);
            m_question.gameObject.SetActive(true);

            m_title.text    = m_item.m_title;
            m_title.color   = Color.red;
            m_name.text     = m_item.m_typeName;

            KDropItemData dropItem = KMonoSingletonGeneratable<KDataManager>.Instance.GetDropItemDataByType(m_item.m_type);
            m_image.mainTexture = Resources.Load(KString.Format("texture/icon/{0}", dropItem.m_imageName)) as Texture;
        }
        else
        {
            m_level.gameObject.SetActive(false);
            m_description.gameObject.SetActive(true);
            m_question.gameObject.SetActive(false);

            KItemData itemData = KMonoSingletonGeneratable<KDataManager>.Instance.GetItemData(m_item.m_index);

            m_name.text     = m_item.m_typeName;
            m_image.mainTexture = Resources.Load(KString.Format("texture/icon/{0}", itemData.m_image)) as Texture;
            switch (itemData.m_type)
            {
                case eITEM_TYPE.WEAPON:
                    {
                        // The casts assume the instance and data types match itemData.m_type;
                        // other types show an empty description.
                        KWeaponItem item        = (KWeaponItem)m_item;
                        KWeaponItemData data    = (KWeaponItemData)itemData;
                        // Weapons show minimum damage read from the instance; armor shows defense
                        // read from the item data.
                        m_description.text      = KString.Format("{0} 공격력", item.m_weaponMinDamage);
                    }break;
                case eITEM_TYPE.ARMOR:
                    {
                        KArmorItemData data     = (KArmorItemData)itemData;
                        m_description.text      = KString.Format("{0}  방어력", data.m_defense);
                    }break;
                default:
                    {
                        m_description.text      = string.Empty;
                    }break;
            }

            m_title.text        = m_item.m_title;
            m_title.color       = itemColor;

            // Items with no options get the language text for their index as title. Their name
            // becomes the normal class name plus the drop data name for their type.
            if (0 == m_item.m_options.Count)
            {
                m_title.text    = KMonoSingletonGeneratable<KLanguageManager>.Instance.GetItemText(itemData.m_index);

                KDropItemData randomItemData = KMonoSingletonGeneratable<KDataManager>.Instance.GetDropItemDataByType(m_item.m_type);
                m_name.text = KString.Format("{0} {1}", KItem.GetItemClassName(eITEM_CLASS.NORMAL), randomItemData.m_name);
            }
        }
    }
}
