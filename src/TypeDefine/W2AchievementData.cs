/*
 * Holds one achievement table row: index, type string, target count, reward item index and count,
 * and title index. Serialize and UnSerialize stream the six fields in declaration order, so the
 * two call lists must stay aligned.
 */
using System;
using PelveVio;

//****************************************************
// 업적 테이블 Achievement
// Generation Date : 2016-11-23
//****************************************************
namespace TypeDefine {
public class W2AchievementData
{
	public Int32	m_idx			= 0;
	/// <summary>
	/// Sent as a string between two Int32 fields, so both sides must use a string read and write at
	/// this position.
	/// </summary>
	public String	m_type			= null;
	public Int32	m_targetCount	= 0;
	public Int32	m_itemIndex		= 0;
	public Int32	m_itemCount		= 0;
	public Int32	m_titleIndex	= 0;

    public virtual void Serialize(ref PacketWriter ar) {
	    ar.Write(m_idx);
	    ar.Write(m_type);
	    ar.Write(m_targetCount);
	    ar.Write(m_itemIndex);
	    ar.Write(m_itemCount);
	    ar.Write(m_titleIndex);
    }
	
	public virtual void UnSerialize(ref PacketReader reader) {
	    reader.Read(out m_idx);
	    reader.Read(out m_type);
	    reader.Read(out m_targetCount);
	    reader.Read(out m_itemIndex);
	    reader.Read(out m_itemCount);
	    reader.Read(out m_titleIndex);
    }
}
}
