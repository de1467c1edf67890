/// <summary>
/// Holy quest item row (DoLoopHolyQuestItems; no file is loaded for it).
/// </summary>
public class KHolyQuestItemData
{
	public int m_idx;
	public string m_name;
	public int m_itemIndex;
	public int m_minLevel;
	public int m_maxLevel;
}
