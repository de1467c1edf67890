/*
 * Holds one event notice: id, title index and text, begin and end times as strings, type, an
 * enabled flag and two reserved Int16 values. Serialize writes these in declaration order and
 * UnSerialize reads them in that same order. A new field must go at the matching spot in both
 * methods.
 */
using System;
using PelveVio;

//****************************************************
// 이벤트 공지정보
// Generation Date : 2016-11-02
//****************************************************
namespace TypeDefine {
    public class EventInfo
    {
	    public UInt64		m_eventId					= 0;
	    public Int32		m_eventTitleIndex			= 0;
	    public String		m_eventTitle				= null;
	    public String		m_beginTime					= null;
	    public String		m_endTime					= null;
	    public Int32		m_eventType					= 0;
	    public Int32		m_isEnable					= 0;
	    /// <summary>
	    /// Written and read as the last two values, even when zero.
	    /// </summary>
	    public Int16		m_reserved1					= 0;
	    public Int16		m_reserved2					= 0;

	    public virtual void Serialize(ref PacketWriter ar) {
		    ar.Write(m_eventId);
		    ar.Write(m_eventTitleIndex);
		    ar.Write(m_eventTitle);
		    ar.Write(m_beginTime);
		    ar.Write(m_endTime);
		    ar.Write(m_eventType);
		    ar.Write(m_isEnable);
		    ar.Write(m_reserved1);
		    ar.Write(m_reserved2);
	    }

	    public virtual void UnSerialize(ref PacketReader reader) {
		    reader.Read(out m_eventId);
		    reader.Read(out m_eventTitleIndex);
		    reader.Read(out m_eventTitle);
		    reader.Read(out m_beginTime);
		    reader.Read(out m_endTime);
		    reader.Read(out m_eventType);
		    reader.Read(out m_isEnable);
		    reader.Read(out m_reserved1);
		    reader.Read(out m_reserved2);
	    }
    }
}
