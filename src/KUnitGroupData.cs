using System.Collections.Generic;

/// <summary>
/// MON_GROUP row: monsters spawned together.
/// </summary>
public class KUnitGroupData
{
	public int m_groupIndex;
	public string m_desc;
	public List<int> m_unitIndexs;
}
