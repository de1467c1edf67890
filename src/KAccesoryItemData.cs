/// <summary>
/// ITEM_ACCESSORY row.
/// </summary>
public class KAccesoryItemData : KItemData
{
	public float m_resist;
}
