/// <summary>
/// ITEM_CONSUMABLE row.
/// </summary>
public class KConsumableItemData : KItemData
{
	public string m_description;
	public int m_linkBuffIndex;
}
