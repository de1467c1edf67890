/// <summary>
/// EVENTATTENDANCE row: reward of one attendance day.
/// </summary>
public class KAccumRewardData
{
	public int m_index;
	public int m_itemIndex;
	public int m_itemCount;
}
