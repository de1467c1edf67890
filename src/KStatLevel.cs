/// <summary>
/// LEVELTABLE: stats a champion gains at a level.
/// </summary>
public class KStatLevel
{
	public int m_str;
	public int m_vit;
	public int m_int;
}
