/*
 * Holds a compact item record for items that need no per-item detail, as in reward lists and rune
 * slots. Serialize writes the id, class, type, index, count, a sale-prohibition byte, an origin
 * value and an identified byte, in that order. UnSerialize reads the same sequence.
 */
using System;
using PelveVio;

//****************************************************
// 단순한 포맷으로 각각의 아이템마다 고유의 특성이 반영될 필요가 없을때 사용
// ex : 퀘스트로 받는 운명의 구슬, 
// Generation Date : 2016-09-19
//****************************************************
namespace TypeDefine {
    public class W2SimpleItem
    {
	    public UInt64	m_itemId			= 0;
	    public UInt16	m_itemClass			= 0;
	    public UInt16	m_itemType			= 0;
	    public UInt32	m_itemIndex			= 0;
	    public Int32	m_itemCount			= 0;
	    /// <summary>
	    /// This field and m_isIdentifyed are byte-wide, so the reader must read a byte at both
	    /// positions.
	    /// </summary>
	    public byte		m_prohibitionOfSales= 0;
	    public Int32	m_itemOrigen		= 0;
	    public byte		m_isIdentifyed		= 0;

	    public virtual void Serialize(ref PacketWriter ar) {
		    ar.Write(m_itemId);
		    ar.Write(m_itemClass);
		    ar.Write(m_itemType);
		    ar.Write(m_itemIndex);
		    ar.Write(m_itemCount);
		    ar.Write(m_prohibitionOfSales);
            ar.Write(m_itemOrigen);
		    ar.Write(m_isIdentifyed);
	    }
    	
	    public virtual void UnSerialize(ref PacketReader reader) {
		    reader.Read(out m_itemId);
		    reader.Read(out m_itemClass);
		    reader.Read(out m_itemType);
		    reader.Read(out m_itemIndex);
		    reader.Read(out m_itemCount);
		    reader.Read(out m_prohibitionOfSales);
            reader.Read(out m_itemOrigen);
		    reader.Read(out m_isIdentifyed);
	    }
    }
    }
