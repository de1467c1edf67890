/*
 * Holds one reward tier for a rank range: reward index, begin and end rank, and the items granted.
 * Serialize writes the three Int32 values, a UInt16 item count and each W2SimpleItem. UnSerialize
 * reads them in the same order and builds new item objects.
 */
using System;
using System.Collections.Generic;
using PelveVio;

//****************************************************
// 도전의 탑 보상 테이블
// Generation Date : 2016-10-18
//****************************************************
namespace TypeDefine {
public class W2ChallengeTowerRewardData
{
	public Int32		m_rewardIndex			= 0;
	public Int32		m_beginRank				= 0;
	public Int32		m_endRank				= 0;
	public List<W2SimpleItem>	
						m_rewardItems			= new List<W2SimpleItem>();

    public virtual void Serialize(ref PacketWriter ar) {
	    ar.Write(m_rewardIndex);
	    ar.Write(m_beginRank);
	    ar.Write(m_endRank);
	    {
		    // At most 65535 items fit the UInt16 prefix. An empty list writes only 0.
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
	    reader.Read(out m_beginRank);
	    reader.Read(out m_endRank);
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
