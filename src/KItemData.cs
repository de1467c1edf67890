using System.Collections.Generic;

/// <summary>
/// Static data of one item, one row of an ITEM_* table (KDataManager.DoLoopItem*).
/// The equipment columns (sub type, slot, variation) are kept here because the game reads them
/// through KItemData; the other item tables leave them at their defaults.
/// </summary>
public class KItemData
{
	public eITEM_CATEGORY m_category;
	public int m_index;
	public string m_name;
	public eITEM_TYPE m_type;
	public eITEM_SUBTYPE m_subType;
	public eITEM_SLOT m_slot;
	public eITEM_CLASS m_class;
	public string m_fileName;	// model/item/{0}
	public string m_image;	// texture/icon/{0}
	public int m_maxStackCount;
	public int m_dropFloor;
	public int m_maxEnchantLevel;
	public int m_requireLevel;
	public int m_PvariationMin;
	public int m_PvariationMax;
	public short m_optionCount;
	public List<int> m_options;	// null when the row has no option
	public int m_setIndex;
	public int m_questIndex;
	public int m_questCount;
	public int m_transformItemIndex;
}
