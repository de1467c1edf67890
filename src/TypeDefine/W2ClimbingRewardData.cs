/*
 * Holds one climbing reward row: reward index, the floor checked and the floor required, item type
 * and class as strings, and item index and count. Serialize and UnSerialize stream these seven
 * fields in declaration order.
 */
using System;
using PelveVio;

//****************************************************
// 등반 보상 테이블
// Generation Date : 2016-11-15
//****************************************************
namespace TypeDefine {
public class W2ClimbingRewardData
{
	public Int32	m_rewardIndex		= 0;
	public Int32	m_checkFloor		= 0;
	public Int32	m_conditionFloor	= 0;
	/// <summary>
	/// Two strings sit between the floor fields and the item index, and their position in the
	/// stream must match on both sides.
	/// </summary>
	public String	m_itemType			= null;
	public String	m_itemClass			= null;
	public Int32	m_itemIndex			= 0;
	public Int32	m_itemCount			= 0;

    public virtual void Serialize(ref PacketWriter ar) {
	    ar.Write(m_rewardIndex);
	    ar.Write(m_checkFloor);
	    ar.Write(m_conditionFloor);
	    ar.Write(m_itemType);
	    ar.Write(m_itemClass);
	    ar.Write(m_itemIndex);
	    ar.Write(m_itemCount);
    }
	
	public virtual void UnSerialize(ref PacketReader reader) {
	    reader.Read(out m_rewardIndex);
	    reader.Read(out m_checkFloor);
	    reader.Read(out m_conditionFloor);
	    reader.Read(out m_itemType);
	    reader.Read(out m_itemClass);
	    reader.Read(out m_itemIndex);
	    reader.Read(out m_itemCount);
    }
}
}
