/// <summary>
/// SHOP and SHOPMILEAGE row.
/// </summary>
public class KShopData
{
	public int m_index;
	public string m_name;
	public int m_langIdx;
	public string m_imageName;
	public string m_description;
	public int m_itemIndex;
	public int m_itemCount;
	public int m_bonusItemIndex;
	public int m_bonusItemCount;
	public int m_packageIndex;
	public int m_buyPossibleCount;
	public int m_priceType;
	public int m_priceCount;
	public string m_productID;	// store product id with "_g" appended
}
