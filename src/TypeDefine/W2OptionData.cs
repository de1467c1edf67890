/*
 * Holds the base option table row: index, type string, grade, grow value, two min/max pairs and a
 * used flag. Serialize and UnSerialize stream these nine fields in declaration order.
 * W2CommonOptionData calls them first and then appends its own fields.
 */
using System;
using PelveVio;

//****************************************************
// 옵션 테이블
// Generation Date : 2016-09-02
//****************************************************
namespace TypeDefine {
public class W2OptionData
{
	public Int32	m_idx				= 0;
	public String	m_type				= null;
	public Int32	m_optionGrade		= 0;
	public Int32	m_grow				= 0;
	/// <summary>
	/// Each min/max pair is written min first, and pair 1 comes before pair 2.
	/// </summary>
	public Int32	m_min1				= 0;
	public Int32	m_max1				= 0;
	public Int32	m_min2				= 0;
	public Int32	m_max2				= 0;
	public Int32	m_isUsed			= 0;

    public virtual void Serialize(ref PacketWriter ar) {
	    ar.Write(m_idx);
	    ar.Write(m_type);
	    ar.Write(m_optionGrade);
	    ar.Write(m_grow);
	    ar.Write(m_min1);
	    ar.Write(m_max1);
	    ar.Write(m_min2);
	    ar.Write(m_max2);
	    ar.Write(m_isUsed);
    }
	
	public virtual void UnSerialize(ref PacketReader reader) {
	    reader.Read(out m_idx);
	    reader.Read(out m_type);
	    reader.Read(out m_optionGrade);
	    reader.Read(out m_grow);
	    reader.Read(out m_min1);
	    reader.Read(out m_max1);
	    reader.Read(out m_min2);
	    reader.Read(out m_max2);
	    reader.Read(out m_isUsed);
    }

}
}
