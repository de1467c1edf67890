/// <summary>
/// HOLY_PACKAGES row.
/// </summary>
public class KHolyPackageData
{
	public int m_idx;
	public string m_name;
	public int m_packageIndex;
}
