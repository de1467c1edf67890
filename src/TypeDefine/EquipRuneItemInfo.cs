/*
 * Describes a rune fitted into an equipment slot: its slot number, a lock flag, the rune item and
 * a list of options. Serialize writes the scalars, then the rune through W2SimpleItem.Serialize,
 * then a UInt16 count and each ItemOption. UnSerialize reverses the same path.
 */
using System;
using System.Collections.Generic;
using PelveVio;

//****************************************************
// 장비에 장착된 룬
// Generation Date : 2016-09-02
//****************************************************
namespace TypeDefine {
    public class EquipRuneItemInfo
    {
	    public UInt16				m_enchantSlot		= 0;
	    public Int32				m_isLock			= 0;
	    public W2SimpleItem			m_runeIrem			= new W2SimpleItem();
	    public List<ItemOption>		m_options			= new List<ItemOption>();

	    public virtual void Serialize(ref PacketWriter ar) {
		    ar.Write(m_enchantSlot);
		    ar.Write(m_isLock);
		    m_runeIrem.Serialize(ref ar);
		    {
			    // The count goes out as UInt16, so at most 65535 options fit. An empty list writes
			    // only 0.
			    UInt16 size = (UInt16)m_options.Count;
			    ar.Write(size);
			    for(UInt16 i = 0 ; i < size; ++i) {
				    ItemOption obj = m_options[i] as ItemOption;
				    obj.Serialize(ref ar);
			    }
		    }
	    }

	    public virtual void UnSerialize(ref PacketReader reader) {
		    reader.Read(out m_enchantSlot);
		    reader.Read(out m_isLock);
		    m_runeIrem.UnSerialize(ref reader);
		    {
			    // Replaces the list, so options from an earlier read are not kept.
			    m_options = new List<ItemOption>();
			    UInt16 size = 0;
			    reader.Read(out size);
			    for(UInt16 i = 0 ; i < size; ++i) {
				    ItemOption obj = new ItemOption();
				    obj.UnSerialize(ref reader);
				    m_options.Add(obj);
			    }
		    }
	    }
    }
    }
