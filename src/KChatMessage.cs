/// <summary>
/// A chat entry holds its type, timestamp, count, sender nick, text, optional item and an index.
/// m_uniqueID keeps its default of 0 unless set separately.
/// </summary>
public class KChatMessage
{
	public int m_uniqueID = 0;
	public eCHATTING_TYPE m_type;
	public int m_timestamp;
	public int m_kindCount;
	public string m_nick;
	public string m_message;
	public TypeDefine.W2Item m_item;
	public int m_lawMakerIdx;

	public KChatMessage(eCHATTING_TYPE type, int timestamp, int kindCount, string nick, string msg, TypeDefine.W2Item item, int lawMakerIdx)
	{
		m_type = type;
		m_timestamp = timestamp;
		m_kindCount = kindCount;
		m_nick = nick;
		m_message = msg;
		m_item = item;
		m_lawMakerIdx = lawMakerIdx;
	}
}
