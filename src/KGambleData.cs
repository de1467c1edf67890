/// <summary>
/// SHOPRANDOMITEM row: one gamble slot.
/// </summary>
public class KGambleData
{
	public int m_index;
	public string m_imageName;
	public int m_langIdx;
	public int m_typeLangIdx;
	public int m_slotType;
	public ePRICE_TYPE m_priceType;
	public int m_price;
	public int m_priceItemIdx;
	public int m_priceItemCount;
}
