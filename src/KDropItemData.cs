/// <summary>
/// ITEM_DROP row: how an item of a type looks on the ground.
/// </summary>
public class KDropItemData
{
	public int m_index;
	public string m_name;
	public int m_langIdx;
	public eITEM_TYPE m_type;
	public string m_fileName;	// model/item_drop/{0}
	public string m_imageName;	// texture/icon/{0}
	public int m_itemIndex;
}
