/// <summary>
/// ITEM_ARMOR row.
/// </summary>
public class KArmorItemData : KItemData
{
	public float m_defense;
}
