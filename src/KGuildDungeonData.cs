/// <summary>
/// GUILDDUNGEONLEVEL row.
/// </summary>
public class KGuildDungeonData
{
	/// <summary>
	/// Level this row describes; the drop range and monster counts below belong to it.
	/// </summary>
	public int m_dungeonLevel;
	public int m_dropMinCount;
	public int m_dropMaxCount;
	public int m_monsterLevel;
	public int m_bossMonsterCount;
}
