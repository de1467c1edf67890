/*
 * Holds one buff table row: index, name and a list of linked Int32 values. Serialize writes the
 * index and name, then a UInt16 count and each value. UnSerialize mirrors that and replaces the
 * list.
 */
using System;
using System.Collections.Generic;
using PelveVio;

//****************************************************
// 버프 테이블
// Generation Date : 2016-10-11
//****************************************************
namespace TypeDefine {
public class W2BuffData
{
	public Int32		m_idx			= 0;
	public String		m_name			= null;
	public List<Int32>	m_linkValue		= new List<Int32>();

    public virtual void Serialize(ref PacketWriter ar) {
	    ar.Write(m_idx);
	    ar.Write(m_name);
	    {
		    // For link values [10, 20] the stream gets 2, 10, 20. An empty list sends only 0.
		    UInt16 size = (UInt16)m_linkValue.Count;
		    ar.Write(size);
		    for(UInt16 i = 0 ; i < size; ++i) {
			    Int32 key = m_linkValue[i];
			    ar.Write(key);
		    }
	    }
    }
	
	public virtual void UnSerialize(ref PacketReader reader) {
	    reader.Read(out m_idx);
	    reader.Read(out m_name);
	    {
		    m_linkValue = new List<Int32>();
		    UInt16 size = 0;
		    reader.Read(out size);
		    for(UInt16 i = 0 ; i < size; ++i) {
			    Int32 key;
			    reader.Read(out key);
			    m_linkValue.Add(key);
		    }
	    }
    }
}
}
