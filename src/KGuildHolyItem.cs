using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// The guild's progress on one holy item piece type, kept by KMy from the server's
/// W2GuildHolyItem in obscured values.
/// </summary>
public class KGuildHolyItem
{
	public ObscuredULong	m_guildId;
	public ObscuredInt		m_pieceType;
	public ObscuredULong	m_accumPieceCount;
}
