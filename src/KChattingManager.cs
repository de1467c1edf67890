/*
 * Keeps the client's chat history, ban list and notices in one singleton. AddChatMessage is the
 * only way messages enter: it drops banned senders, stores the message in a per-type list and a
 * prefixed copy in the combined list, then refreshes the small and full chat windows. The current
 * type decides which list GetCurrentChattingMessages returns and which lists ID lookup searches.
 * Notices are kept by index, and StartCheckNotice schedules a single notice request after ten
 * minutes.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class KChattingManager : KMonoSingletonGeneratable<KChattingManager> 
{
	/// <summary>
	/// Trim threshold for each list; AddChatMessage shows the size a list settles at.
	/// </summary>
	private const short	CHATTING_MAX_COUNT		= 50;

	private int			m_uniqueID		= 0;
	private string		m_channelName	= null;
	private int			m_debugCount	= 0;

	private eCHATTING_TYPE	m_currentType		= eCHATTING_TYPE.ALL;
	/// <summary>
	/// Per-type histories indexed by (int)eCHATTING_TYPE. There are only two slots, so once ALL has
	/// been mapped away, the types passed to Remove or AddChatMessage must cast to 0 or 1.
	/// </summary>
	private List<KChatMessage>[]	m_msgs		= { new List<KChatMessage>(), new List<KChatMessage>() };
	/// <summary>
	/// Combined view holding formatted copies; its entries are separate objects from those in
	/// m_msgs.
	/// </summary>
	private List<KChatMessage>		m_allMsgs	= new List<KChatMessage>();
	private List<TypeDefine.W2NoticeData>	m_notices		= new List<TypeDefine.W2NoticeData>();

	public List<string> m_banTable = new List<string>();

	/// <summary>
	/// Adds the seconds to a fixed base of 1970-01-01 09:00:00 parsed as a DateTime, so 3600 gives
	/// 1970-01-01 10:00:00.
	/// </summary>
	public static DateTime ToDateTime(int timestamp)
	{
		DateTime dt = DateTime.Parse("1970-01-01 09:00:00");
		dt = dt.AddSeconds(timestamp);
		return dt;
	}
	/// <summary>
	/// Inverse of ToDateTime: seconds from the same base to DateTime.Now, rounded by
	/// Convert.ToInt32, which throws OverflowException outside the int range.
	/// </summary>
	public static int   GetLocalTimeStamp()
	{
		DateTime startDt = System.DateTime.Parse("1970-01-01 09:00:00");
		DateTime currentDt = System.DateTime.Now;
		TimeSpan span = currentDt - startDt;
		int ret = System.Convert.ToInt32(span.TotalSeconds);
		return ret;
	}

	public eCHATTING_TYPE ChattingType
	{
		// ALL is only a view selection, so readers get CHANNEL instead, while the stored value
		// stays ALL.
		get {
			eCHATTING_TYPE ret = m_currentType;
			if (m_currentType == eCHATTING_TYPE.ALL)
				ret = eCHATTING_TYPE.CHANNEL;
			return ret;
		}
		set { m_currentType = value;  }
	}

	public string ChannelName { get { return m_channelName; } }

	public bool Init()
	{
		m_currentType = eCHATTING_TYPE.ALL;
		m_uniqueID = 0;
		return true;
	}

	public void RemoveAll() { m_msgs[0].Clear(); m_msgs[1].Clear(); m_allMsgs.Clear(); }
	/// <summary>
	/// For ALL, only the combined list is cleared; other types clear their own list.
	/// </summary>
	public void Remove( eCHATTING_TYPE type ) { if(type == eCHATTING_TYPE.ALL){ m_allMsgs.Clear(); } else { m_msgs[(int)type].Clear(); } }

	/// <summary>
	/// Searches only the list of the current type, indexed by (int)m_currentType (every per-type
	/// list in the ALL view), not the combined list.
	/// </summary>
	public KChatMessage GetChatMessageByUniqueID(int ID)
	{
		for (int t = 0; t < m_msgs.Length; ++t)
		{
			if (m_currentType != eCHATTING_TYPE.ALL && t != (int)m_currentType)
				continue;
			for (int i = 0; i < m_msgs[t].Count; ++i)
			{
				KChatMessage msg = m_msgs[t][i];
				if (msg.m_uniqueID == ID)
					return msg;
			}
		}
		return null;
	}

	public List<KChatMessage> GetCurrentChattingMessages() { if (m_currentType == eCHATTING_TYPE.ALL) { return m_allMsgs; } return m_msgs[(int)m_currentType]; }

	/// <summary>
	/// Pre-increments, so the first ID handed out after Init is 1.
	/// </summary>
	public int GetUniqueID() { return ++m_uniqueID; }

	public void SetChannel( string name )
	{
		// When the name is unchanged, only the displayed name is refreshed through
		// SetOnlyChannemName. A changed name is stored and then pushed with SetChannelName.
		if (string.Equals(m_channelName, name))
		{
			if (null != KMonoSingletonGeneratable<KGUI>.Instance.ChattingWindow) { KMonoSingletonGeneratable<KGUI>.Instance.ChattingWindow.SetOnlyChannemName(m_channelName); }
			return;
		}
		m_channelName = name;
		if (null != KMonoSingletonGeneratable<KGUI>.Instance.ChattingWindow) { KMonoSingletonGeneratable<KGUI>.Instance.ChattingWindow.SetChannelName(m_channelName); }
	}

	public void AddChatMessage(eCHATTING_TYPE type, int kindCount, string senderNick, string message, int timeStamp, TypeDefine.W2Item item = null, int lawMakerIdx = 0)
	{
		// Banned senders are dropped before an ID is consumed, so they leave no gap in the
		// numbering.
		if (IsBanNick(senderNick)) { return; }

		// ALL cannot index m_msgs, so it is stored as CHANNEL.
		if(type == eCHATTING_TYPE.ALL) { type = eCHATTING_TYPE.CHANNEL; }

		KChatMessage msg = new KChatMessage(type, timeStamp, kindCount, senderNick, message, item, lawMakerIdx);
		msg.m_uniqueID	= GetUniqueID();

		// Trimming runs before the add and only when the count is above 50. A list therefore
		// levels off at 51: at 51 the oldest entry is removed, and the new one brings the count
		// back to 51.
		if (m_msgs[(int)type].Count > CHATTING_MAX_COUNT) { m_msgs[(int)type].RemoveAt(0); }
		if (m_allMsgs.Count > CHATTING_MAX_COUNT) { m_allMsgs.RemoveAt(0); }

		string allMessage = string.Empty;
		// Only CHANNEL and GUILD get a prefix built from UI text; any other type leaves the
		// combined copy with an empty message.
		switch(type)
		{
		case eCHATTING_TYPE.CHANNEL:	allMessage = KString.Format ("[{0}]{1}", KMonoSingletonGeneratable<KLanguageManager>.Instance.GetUiText (34), message);	break;
		case eCHATTING_TYPE.GUILD:		allMessage = KString.Format ("[E8851B][{0}][-]{1}", KMonoSingletonGeneratable<KLanguageManager>.Instance.GetUiText(3054), message); break;
		}

		// The combined copy is a second object and is not given m_uniqueID here, so ID lookups
		// find only the per-type entry.
		KChatMessage allMessageClass = new KChatMessage (type, timeStamp, kindCount, senderNick, allMessage, item, lawMakerIdx);

		m_msgs[(int)type].Add(msg);
		m_allMsgs.Add (allMessageClass);

		// Each window is refreshed only when it exists.
		if (null != KMonoSingletonGeneratable<KGUI>.Instance.SmallChattingWindow) { KMonoSingletonGeneratable<KGUI>.Instance.SmallChattingWindow.UpdateChatting(); }
		if (null != KMonoSingletonGeneratable<KGUI>.Instance.ChattingWindow) { KMonoSingletonGeneratable<KGUI>.Instance.ChattingWindow.UpdateChatting(); }
	}

	public void AddBanNick( string nick ) { m_banTable.Add( nick ); }
	/// <summary>
	/// Linear, case-sensitive string comparison over the whole ban list.
	/// </summary>
	public bool IsBanNick( string nick )
	{
		for(int i = 0; i < m_banTable.Count; i++)
		{
			if(m_banTable[i] == nick) { return true; }
		}
		return false;
	}
	/// <summary>
	/// Removes the nick locally, then notifies KIOSystem and shows a coloured confirmation, whether
	/// or not the nick was in the list.
	/// </summary>
	public void ReleaseBan( string nick )
	{
		for (int i = 0; i < m_banTable.Count; i++)
		{
			if (m_banTable[i] == nick)
			{
				m_banTable.Remove( nick );
			}
		}

		KMonoSingletonGeneratable<KIOSystem>.Instance.ReleaseBan(nick);
		KMonoSingletonGeneratable<KGUI>.Instance.AddSimpleMessage( KString.Format( "[FF00FF]{0}", nick ), KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText( 134 ) );
	}

	public void ClearNotice() { m_notices.Clear(); }
	/// <summary>
	/// Upserts by m_idx: a known index keeps its list position and only its text is replaced.
	/// </summary>
	public void AddNotice(TypeDefine.W2NoticeData noti ) { TypeDefine.W2NoticeData oldNoti = GetNotice( noti.m_idx ); if (oldNoti == null) { m_notices.Add( noti ); } else { oldNoti.m_notice = noti.m_notice; } }

	TypeDefine.W2NoticeData GetNotice( int index ) { for (int i = 0; i < m_notices.Count; i++) { TypeDefine.W2NoticeData notice = m_notices[i]; if (notice.m_idx == index) { return notice; } } return null; }

	/// <summary>
	/// Only the first stored notice is shown; returns an empty string when there is none.
	/// </summary>
	public string GetNoticeMessage( ) { if (1 > m_notices.Count) { return string.Empty; } return m_notices[0].m_notice; }

	/// <summary>
	/// Stopping by name first leaves a single pending check. The coroutine sends one REQ_NOTICE
	/// after 600 seconds and does not repeat by itself.
	/// </summary>
	public void StartCheckNotice() { StopCoroutine("CoCheckNotice"); StartCoroutine("CoCheckNotice"); }

	IEnumerator CoCheckNotice()
	{
		yield return new WaitForSeconds(600f);
		KMonoSingletonGeneratable<KNetwork>.Instance.REQ_NOTICE();
	}
	public void	AddDebugMessage(string message)
	{
		// Works only when the config flag is set. The sender nick carries a running counter, and
		// the message still goes through the ban check.
		if (false == KMonoSingletonGeneratable<KConfig>.Instance.m_cfgData.m_isDebugChatting)
			return;

		AddChatMessage(eCHATTING_TYPE.CHANNEL, 0, KString.Format("[FF0000FF]DEBUG = {0}", m_debugCount), message, GetLocalTimeStamp());
		++m_debugCount;
	}
}
