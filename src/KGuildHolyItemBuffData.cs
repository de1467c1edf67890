/// <summary>
/// GuildHolyItemBuff row: buff value from a point threshold on.
/// </summary>
public class KGuildHolyItemBuffData
{
	public int m_index;
	public int m_buffPoint;
	public int m_buffValue;
}
