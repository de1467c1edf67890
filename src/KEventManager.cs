/*
 * Stores server-sent event data per event ID and answers whether a reward is waiting. AddEvent
 * creates or updates an entry. AddEventItem and AddRecompense attach items and the receive record
 * to an entry that must already exist, since they dereference the GetEventData result without a
 * null check. The reward checks compare the highest item day index with the last received day, and
 * the receive date with today.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One event's info, its per-day reward items (null until the first item arrives) and its receive
/// record (null until one arrives).
/// </summary>
public class KEventData
{
	public TypeDefine.EventInfo m_info;
	public List< TypeDefine.W2EventItem > m_items;
	public TypeDefine.W2EventRecompenseInfo m_recompense;
}
public class KEventManager :KMonoSingletonGeneratable<KEventManager>
{
	private List< KEventData > m_events = new List<KEventData>();

	//=======================================================================================
	public List< KEventData > EventInfos{ get{ return m_events; } }

	public bool Init() { return true; }
	/// <summary>
	/// Empties each item list before dropping the events, so anyone still holding one of those
	/// lists sees it empty.
	/// </summary>
	public void Clear()
	{
		for( int count = 0; count < m_events.Count; count++ )
		{
			if( m_events[ count ].m_items != null )
			{
				m_events[ count ].m_items.Clear();
			}
		}
		m_events.Clear();
	}

	public bool IsExistEvent()
	{
		if( EventInfos.Count > 0 )
			return true;
		else
			return false;
	}

	/// <summary>
	/// 0 stands for no event.
	/// </summary>
	public ulong GetFirstEventID()
	{
		if( m_events.Count > 0 )
			return m_events[ 0 ].m_info.m_eventId;
		else
			return 0;
	}

	/// <summary>
	/// Updates the received day index in place; does nothing when the event or its receive record
	/// is unknown.
	/// </summary>
	public void SetReceiveEventData( ulong eventID, int dayIdx )
	{
		KEventData evData = GetEventData( eventID );
		if( evData == null )
			return;

		if( evData.m_recompense == null )
			return;
		evData.m_recompense.m_dayIndex = dayIdx;
	}
	//======================================================================================
	public void	AddEvent( TypeDefine.EventInfo info )
	{
		// Upserts by m_eventId. A new entry gets its own EventInfo, and fields are copied into it
		// rather than keeping the caller's object.
		KEventData evData = GetEventData( info.m_eventId );
		if( evData == null )
		{
			evData		= new KEventData();
			evData.m_info = new TypeDefine.EventInfo();
			m_events.Add(evData);
		}
		evData.m_info.m_eventId				= info.m_eventId;
        evData.m_info.m_eventTitleIndex     = info.m_eventTitleIndex;
        evData.m_info.m_beginTime			= info.m_beginTime;
		evData.m_info.m_endTime				= info.m_endTime;
		evData.m_info.m_eventType			= info.m_eventType;
		evData.m_info.m_isEnable			= info.m_isEnable;
		evData.m_info.m_eventTitle			= info.m_eventTitle;
		evData.m_info.m_reserved1			= info.m_reserved1;
		evData.m_info.m_reserved2			= info.m_reserved2;
	}

	public void AddEventItem( TypeDefine.W2EventItem item)
	{
		KEventData evData = GetEventData(item.m_eventId);
		if( evData.m_items == null )
			evData.m_items = new List<TypeDefine.W2EventItem>();
		evData.m_items.Add(item);
	}

	public void AddRecompense(TypeDefine.W2EventRecompenseInfo recompense)
	{
		KEventData evData = GetEventData(recompense.m_eventId);
		if( evData.m_recompense == null )
		{
			evData.m_recompense = new TypeDefine.W2EventRecompenseInfo();
		}
		evData.m_recompense.m_eventId = recompense.m_eventId;
		evData.m_recompense.m_dayIndex = recompense.m_dayIndex;
		evData.m_recompense.m_recvTime = recompense.m_recvTime;
	}

	//======================================================================================
	public KEventData GetEventData( ulong ID )
	{
		for( int count = 0; count < m_events.Count; count++ )
		{
			KEventData evt = m_events[ count ];
			if( evt.m_info.m_eventId == ID )
			{
				return evt;
			}
		}
		return null;
	}

	/// <summary>
	/// Returns null for an unknown event and an empty list when no item has that day index.
	/// </summary>
	public List< TypeDefine.W2EventItem > GetEventItems(ulong eventID, int dayIdx )
	{
		List<TypeDefine.W2EventItem> list = new List<TypeDefine.W2EventItem>();
		KEventData evData = GetEventData(eventID);
		if( evData == null )
			return null;

		for( int count = 0; evData.m_items != null && count < evData.m_items.Count; count++ )
		{
			if( evData.m_items[ count ].m_dayIndex == dayIdx )
				list.Add( evData.m_items[ count ] );
		}
		return list;
	}

	/// <summary>
	/// True as soon as any event has no receive record, or was last received on another day of the
	/// year while items exist for a later day. For example, items for days 1 to 7 with m_dayIndex 3
	/// received yesterday gives true; received today gives false.
	/// </summary>
	public bool IsNewRewardEvent()
	{
		for(int count = 0; count < m_events.Count; count++)
		{
			KEventData evData = m_events[count];
			if(evData.m_recompense == null )
				return true;

			int lastDayIdx = 0;
			for(int innerCount = 0; evData.m_items != null && innerCount < evData.m_items.Count; innerCount++)
			{
				TypeDefine.W2EventItem item = evData.m_items[innerCount];
				if( lastDayIdx < item.m_dayIndex )
					lastDayIdx = item.m_dayIndex;
			}

			// The receive time is parsed from its string form, so that form must be one
			// DateTime.Parse accepts.
			System.DateTime dt	= System.DateTime.Parse(evData.m_recompense.m_recvTime.ToString());
			if( dt.DayOfYear != System.DateTime.Now.DayOfYear && lastDayIdx > evData.m_recompense.m_dayIndex )
				return true;
		}
		return false;
	}

	/// <summary>
	/// Same test as IsNewRewardEvent, applied to one event, which must exist.
	/// </summary>
	public bool IsNewEvent(ulong eventID)
	{
		KEventData evData = GetEventData(eventID);
        if (evData.m_recompense == null)
            return true;

        int lastDayIdx = 0;
        for (int innerCount = 0; evData.m_items != null && innerCount < evData.m_items.Count; innerCount++)
        {
            TypeDefine.W2EventItem item = evData.m_items[innerCount];
            if (lastDayIdx < item.m_dayIndex)
                lastDayIdx = item.m_dayIndex;
        }

        System.DateTime dt = System.DateTime.Parse(evData.m_recompense.m_recvTime.ToString());
        if (dt.DayOfYear != System.DateTime.Now.DayOfYear && lastDayIdx > evData.m_recompense.m_dayIndex)
            return true;
		return false;
	}
}
