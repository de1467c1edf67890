/*
 * Represents one option on an item: an option index and two values. Serialize streams them in that
 * order and UnSerialize reads them back the same way.
 */
using System;
using PelveVio;

//****************************************************
// 아이템 옵션
// Generation Date : 2016-09-02
//****************************************************
namespace TypeDefine {
    public class ItemOption
    {
	    public UInt32	m_optionIndex		= 0;
	    public Int32	m_optionValue		= 0;
	    /// <summary>
	    /// The second value is written unconditionally, even when it is zero.
	    /// </summary>
	    public Int32	m_optionValue2		= 0;

	    public virtual void Serialize(ref PacketWriter ar) {
		    ar.Write(m_optionIndex);
		    ar.Write(m_optionValue);
		    ar.Write(m_optionValue2);
	    }

	    public virtual void UnSerialize(ref PacketReader reader) {
		    reader.Read(out m_optionIndex);
		    reader.Read(out m_optionValue);
		    reader.Read(out m_optionValue2);
	    }
    }
    }
