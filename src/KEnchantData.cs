using System.Collections.Generic;

/// <summary>
/// LEVELTABLE: item level-up prices and mastery values of a level.
/// </summary>
public class KEnchantData
{
	public int m_priceGold;
	public int m_priceStone;
	public List<int> m_masteryValues = new List<int>();	// armor, weapon, accessory
}
