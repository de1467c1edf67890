/// <summary>
/// LEVELTABLE: base item values of a level.
/// </summary>
public class KPerformanceData
{
	public int m_armor;
	public int m_accesory;
	public int m_weapon;
	public int m_optionSTR;
	public int m_optionVIT;
	public int m_optionINT;
}
