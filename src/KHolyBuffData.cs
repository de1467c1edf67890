/// <summary>
/// HOLY_BUFFS row.
/// </summary>
public class KHolyBuffData
{
	public int m_idx;
	public string m_name;
	public int[] m_buff = new int[4];
}
