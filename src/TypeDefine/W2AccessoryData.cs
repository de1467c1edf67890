/*
 * Adds accessory-only values to the base item record. Both methods first handle the W2ItemData
 * part, then append or read the resist value and the two variation bounds.
 */
using System;
using PelveVio;

//****************************************************
// 악세서리 테이블 
// Generation Date : 2016-10-11
//****************************************************
namespace TypeDefine {
public class W2AccessoryData : W2ItemData
{
	public float 	m_allResist			= 0f;
	public Int32	m_PvariationMin		= 0;
	public Int32	m_PvariationMax		= 0;

	public override void Serialize(ref PacketWriter ar) {
	    // Base item fields come first on the wire.
	    base.Serialize(ref ar);
	    ar.Write(m_allResist);
	    ar.Write(m_PvariationMin);
	    ar.Write(m_PvariationMax);
    }
	
	public override void UnSerialize(ref PacketReader reader) {
	    base.UnSerialize(ref reader);
	    reader.Read(out m_allResist);
	    reader.Read(out m_PvariationMin);
	    reader.Read(out m_PvariationMax);
    }
}
}
