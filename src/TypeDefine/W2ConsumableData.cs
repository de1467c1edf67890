/*
 * Adds two Int32 values, an immediate-use flag and a linked index, after the base item fields.
 * Both methods handle W2ItemData first, then these two.
 */
using System;
using PelveVio;

//****************************************************
// 물약 테이블(Potion/Elixir)
// ARalImport : PotionTable
// Generation Date : 2016-09-23
//****************************************************
namespace TypeDefine {
public class W2ConsumableData : W2ItemData
{
	public Int32	m_ImmediateUse		= 0;
	public Int32	m_linkedindex		= 0;

	public override void Serialize(ref PacketWriter ar) {
	    base.Serialize(ref ar);
	    ar.Write(m_ImmediateUse);
	    ar.Write(m_linkedindex);
    }
	
	public override void UnSerialize(ref PacketReader reader) {
	    base.UnSerialize(ref reader);
	    reader.Read(out m_ImmediateUse);
	    reader.Read(out m_linkedindex);
    }
}
}
