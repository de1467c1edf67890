/*
 * Holds one chat message with its sender, text, timestamp and channel key, and moves it through a
 * packet stream field by field. Serialize and UnSerialize walk the seven fields in declaration
 * order, so both must stay in step.
 */
using System;
using PelveVio;

//****************************************************
// Generation Date : 2016-08-03
//****************************************************
namespace TypeDefine {
    public class ChatMsgInfo
    {
	    public byte		m_chatType			= 0;						// 일반 채팅 0, 전체공지 1, 길드 2, 귓속말 3
	    public String	m_senderName		= null;						// 보낸자  닉네임
	    public String	m_chatMsg			= null;						// 채팅 메시지
	    public Int32	m_timeStamp			= 0;						// 타임 스탬프
	    public UInt64	m_channelKey		= 0;						// 채팅 채널 키
	    public Int32	m_kindCount			= 0;						
	    public Int32	m_W2LawmakerFlag	= 0;

	    /// <summary>
	    /// Each field is written in declaration order, and UnSerialize expects the same order and
	    /// types, including the single byte for the chat type.
	    /// </summary>
	    public virtual void Serialize(ref PacketWriter ar) {
		    ar.Write(m_chatType);
		    ar.Write(m_senderName);
		    ar.Write(m_chatMsg);
		    ar.Write(m_timeStamp);
		    ar.Write(m_channelKey);
		    ar.Write(m_kindCount);
		    ar.Write(m_W2LawmakerFlag);
	    }
    	
	    public virtual void UnSerialize(ref PacketReader reader) {
		    reader.Read(out m_chatType);
		    reader.Read(out m_senderName);
		    reader.Read(out m_chatMsg);
		    reader.Read(out m_timeStamp);
		    reader.Read(out m_channelKey);
		    reader.Read(out m_kindCount);
		    reader.Read(out m_W2LawmakerFlag);
	    }
    }
}
