/*
 * Pairs an item id with its unit cost for a sale. Serialize writes the id first and then the cost,
 * and UnSerialize reads them back in that order.
 */
using System;
using PelveVio;

//****************************************************
// 팔때 사용되는 아이템
// Generation Date : 2016-09-08
//****************************************************
namespace TypeDefine {
    public class ItemInfoForSell
    {
	    public UInt64	m_itemId			= 0;
	    public Int32	m_unitCost			= 0;

	    public virtual void Serialize(ref PacketWriter ar) {
		    ar.Write(m_itemId);
		    ar.Write(m_unitCost);
	    }

	    public virtual void UnSerialize(ref PacketReader reader) {
		    reader.Read(out m_itemId);
		    reader.Read(out m_unitCost);
	    }
    }
    }
