/*
 * Tracks progress on one achievement type as a current count and a received count, both Int64.
 * Serialize and UnSerialize stream the type, the current count and the received count in that
 * order.
 */
using System;
using PelveVio;

//****************************************************
// 업적 정보
// Generation Date : 2016-11-23
//****************************************************
namespace TypeDefine {
public class W2AchievementInfo
{
	public Int32	m_achievementType		= 0;
	public Int64 	m_currentCount			= 0;
	public Int64 	m_receivedCount			= 0;

    public virtual void Serialize(ref PacketWriter ar) {
	    ar.Write(m_achievementType);
	    ar.Write(m_currentCount);
	    ar.Write(m_receivedCount);
    }
	
	public virtual void UnSerialize(ref PacketReader reader) {
	    reader.Read(out m_achievementType);
	    reader.Read(out m_currentCount);
	    reader.Read(out m_receivedCount);
    }
}
}
