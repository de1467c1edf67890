/// <summary>
/// SHOPPACKAGE row.
/// </summary>
public class KPackageData
{
	public uint m_index;
	public string m_name;
	public string m_imageName;
	public int m_order;
	public int m_typeIdx;
	public string m_bannerName;
	public int m_infoIdx1;
	public int m_infoIdx2;
	public int m_descLangIdx;
	public float m_buffweight;
	public int m_selling;
	public int m_isSellingIOS;
	public int m_isVisibleReward;
	public int m_groupID;
	public int m_buyHeroLevelMin;
	public int m_buyHeroLevelMax;
	public int m_buyFloorLevelMin;
	public int m_buyFloorLevelMax;
	public int m_itemIndex;
	public int m_priceType;
	public int m_price;
	public uint m_bonusIndex;
	public int m_bonusCount;
	public string m_productID;	// store product id with "_g" appended
	public int m_dupulicateBuy;	// set from the server's selling list
}
