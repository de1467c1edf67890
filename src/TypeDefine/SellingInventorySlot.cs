/*
 * Describes one slot offered for sale: its slot id, name, type, purchase and after-purchase
 * counts, price type and price, plus a rune slot type. Serialize writes all eight fields in
 * declaration order and UnSerialize reads them back in the same order.
 */
using System;
using PelveVio;

//****************************************************
// 판매하려는 인벤 슬롯
// Generation Date : 2016-09-16
//****************************************************
namespace TypeDefine {
    public class SellingInventorySlot
    {
	    public UInt32	m_idx				= 0;							//! 슬롯
	    public String	m_name				= null;							//! 아이템이나 재화의 이름
	    public UInt16	m_slotType			= 0;							//! 슬롯 타입
	    public Int32	m_buyCnt			= 0;							//! 구매개수
	    public Int32	m_afterCnt			= 0;							//! 구매 후 재화 개수
	    /// <summary>
	    /// Sent as a single byte, while m_price is an Int32.
	    /// </summary>
	    public byte		m_priceType			= 0;							//! 지불 타입
	    public Int32	m_price				= 0;							//! 지불액
	    public Int32	m_runeSlotType      = 0;

	    public virtual void Serialize(ref PacketWriter ar) {
		    ar.Write(m_idx);
		    ar.Write(m_name);
		    ar.Write(m_slotType);
		    ar.Write(m_buyCnt);
		    ar.Write(m_afterCnt);
		    ar.Write(m_priceType);
            ar.Write(m_price);
            // The last value in the stream, after the price.
            ar.Write(m_runeSlotType);
	    }

	    public virtual void UnSerialize(ref PacketReader reader) {
		    reader.Read(out m_idx);
		    reader.Read(out m_name);
		    reader.Read(out m_slotType);
		    reader.Read(out m_buyCnt);
		    reader.Read(out m_afterCnt);
		    reader.Read(out m_priceType);
            reader.Read(out m_price);
            reader.Read(out m_runeSlotType);
	    }
    }
}
