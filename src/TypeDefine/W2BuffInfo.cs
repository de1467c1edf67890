/*
 * Holds one active buff instance: id, table index, begin and end times as strings, and remaining
 * time in minutes and ticks. Serialize and UnSerialize handle the six fields in declaration order.
 */
using System;
using PelveVio;

//****************************************************
// 버프 정보
// Generation Date : 2016-10-11
//****************************************************
namespace TypeDefine {
public class W2BuffInfo
{
	public UInt64	m_buffId				= 0;
	public UInt32	m_buffIndex				= 0;
	public String	m_beginTime				= null;
	public String	m_endTime				= null;
	/// <summary>
	/// Both remaining-time values are UInt64 and are written back to back after the end time.
	/// </summary>
	public UInt64	m_remainTimeMin			= 0;
	public UInt64	m_remainTimeTick		= 0;

    public virtual void Serialize(ref PacketWriter ar) {
	    ar.Write(m_buffId);
	    ar.Write(m_buffIndex);
	    ar.Write(m_beginTime);
	    ar.Write(m_endTime);
	    ar.Write(m_remainTimeMin);
	    ar.Write(m_remainTimeTick);
    }
	
	public virtual void UnSerialize(ref PacketReader reader) {
	    reader.Read(out m_buffId);
	    reader.Read(out m_buffIndex);
	    reader.Read(out m_beginTime);
	    reader.Read(out m_endTime);
	    reader.Read(out m_remainTimeMin);
	    reader.Read(out m_remainTimeTick);
    }
}
}
