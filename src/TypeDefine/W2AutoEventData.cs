/*
 * Ties a reward index to a list of reward items. Serialize writes the index, a UInt16 item count
 * and then each W2SimpleItem through its own Serialize. UnSerialize reads the count and builds
 * that many fresh items.
 */
using System;
using System.Collections.Generic;
using PelveVio;

//****************************************************
// 자동 보상 테이블
// Generation Date : 2016-10-31
//****************************************************
namespace TypeDefine {
public class W2AutoEventData
{
	public Int32		m_rewardIndex			= 0;			
	public List<W2SimpleItem>	
						m_rewardItems			= new List<W2SimpleItem>();

    public virtual void Serialize(ref PacketWriter ar) {
	    ar.Write(m_rewardIndex);
	    {
		    // The count must fit in a UInt16, so at most 65535 items can be sent. An empty list
		    // sends just 0.
		    UInt16 size = (UInt16)m_rewardItems.Count;
		    ar.Write(size);
		    for(UInt16 i = 0 ; i < size; ++i) {
			    W2SimpleItem obj = m_rewardItems[i] as W2SimpleItem;
			    obj.Serialize(ref ar);
		    }
	    }
    }
	
	public virtual void UnSerialize(ref PacketReader reader) {
	    reader.Read(out m_rewardIndex);
	    {
		    m_rewardItems = new List<W2SimpleItem>();
		    UInt16 size = 0;
		    reader.Read(out size);
		    for(UInt16 i = 0 ; i < size; ++i) {
			    W2SimpleItem obj = new W2SimpleItem();
			    obj.UnSerialize(ref reader);
			    m_rewardItems.Add(obj);
			}
	    }
    }
}
}
