/// <summary>
/// INVENTORYSLOTSHOP row: price of more slots.
/// </summary>
public class KSlotShopData
{
	public int m_index;
	public string m_description;
	public int m_slotType;
	public int m_buyCount;
	public int m_afterCount;
	public int m_priceType;
	public int m_price;
}
