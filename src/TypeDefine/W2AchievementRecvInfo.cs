/*
 * Pairs an achievement type with the number of rewards received for it. Serialize writes the type,
 * then the count, and UnSerialize reads them back in that order.
 */
using System;
using PelveVio;

//****************************************************
// 업적 타입별 보상 받은 카운트 
// Generation Date : 2016-11-29
//****************************************************
namespace TypeDefine {
public class W2AchievementRecvInfo
{
	public Int32	m_type			= 0;
	public Int32	m_recvCount		= 0;

    public virtual void Serialize(ref PacketWriter ar) {
	    ar.Write(m_type);
	    ar.Write(m_recvCount);
    }
	
	public virtual void UnSerialize(ref PacketReader reader) {
	    reader.Read(out m_type);
	    reader.Read(out m_recvCount);
    }
}
}
