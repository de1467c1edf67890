/*
 * Extends the option table row with a subtype and one Int32 per equipment slot name, from weapon
 * through wing. Both methods run the W2OptionData part first, so the stream holds the base option
 * fields followed by these eleven values.
 */
using System;
using PelveVio;

//****************************************************
// 아이템 고유 옵션 테이블
// ARalImport : RadomOptionTable
// Generation Date : 2016-09-02
//****************************************************
namespace TypeDefine {
public class W2CommonOptionData : W2OptionData
{
	public Int32	m_subType			= 0;
	public Int32	m_weapon			= 0;
	public Int32	m_armor				= 0;
	public Int32	m_helmet			= 0;
	public Int32	m_boots				= 0;
	public Int32	m_necklace			= 0;
	public Int32	m_earing			= 0;
	public Int32	m_ring				= 0;
	public Int32	m_gloves			= 0;
	public Int32	m_rune				= 0;
	public Int32	m_wing				= 0;

	public override void Serialize(ref PacketWriter ar) {
	    // The base option fields must come before these, and the reader calls base.UnSerialize at
	    // the same point.
	    base.Serialize(ref ar);
	    ar.Write(m_subType);
	    ar.Write(m_weapon);
	    ar.Write(m_armor);
	    ar.Write(m_helmet);
	    ar.Write(m_boots);
	    ar.Write(m_necklace);
	    ar.Write(m_earing);
	    ar.Write(m_ring);
	    ar.Write(m_gloves);
	    ar.Write(m_rune);
	    ar.Write(m_wing);
    }
	
	public override void UnSerialize(ref PacketReader reader) {
	    base.UnSerialize(ref reader);
	    reader.Read(out m_subType);
	    reader.Read(out m_weapon);
	    reader.Read(out m_armor);
	    reader.Read(out m_helmet);
	    reader.Read(out m_boots);
	    reader.Read(out m_necklace);
	    reader.Read(out m_earing);
	    reader.Read(out m_ring);
	    reader.Read(out m_gloves);
	    reader.Read(out m_rune);
	    reader.Read(out m_wing);
    }
}
}
