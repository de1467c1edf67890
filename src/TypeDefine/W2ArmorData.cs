/*
 * Extends the base item record with a defense value and two variation bounds. Each method handles
 * the W2ItemData fields first and then these three. Armor data on the wire is therefore the item
 * record followed by a float, an Int32 and an Int32.
 */
using System;
using PelveVio;

//****************************************************
// 방어구 테이블 
// Generation Date : 2016-10-11
//****************************************************
namespace TypeDefine {
public class W2ArmorData : W2ItemData
{
	public float	m_DEF				= 0f;
	public Int32	m_PvariationMin		= 0;
	public Int32	m_PvariationMax		= 0;

	public override void Serialize(ref PacketWriter ar) {
	    base.Serialize(ref ar);
	    ar.Write(m_DEF);
	    ar.Write(m_PvariationMin);
	    ar.Write(m_PvariationMax);
    }
	
	public override void UnSerialize(ref PacketReader reader) {
	    base.UnSerialize(ref reader);
	    reader.Read(out m_DEF);
	    reader.Read(out m_PvariationMin);
	    reader.Read(out m_PvariationMax);
    }
}
}
