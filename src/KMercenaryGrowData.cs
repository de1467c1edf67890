/// <summary>
/// LEVELTABLE: cost of raising a mercenary to a level.
/// </summary>
public class KMercenaryGrowData
{
	public int m_levelIndex;
	public int m_needGold;
	public int m_needSoulStone;
}
