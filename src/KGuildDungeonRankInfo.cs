/// <summary>
/// One guild member's row in the guild rank window; the window sets m_rank after sorting.
/// </summary>
public class KGuildDungeonRankInfo
{
	public int		m_rank;
	public string	m_nickName;
	public ulong	m_point;
}
