/// <summary>
/// ITEM_ENCHANT row, keyed by enchant level.
/// </summary>
public class KItemEnchant
{
	public int m_level;
	public int m_normalCount;
	public int m_normalPrice;
	public float m_normalChance;
	public int m_specialCount;
	public int m_specialPrice;
	public float m_specialChance;
	public float m_increment;
}
