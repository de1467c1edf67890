/*
 * Ties one ItemOption to an item id. Serialize writes the id, then calls the option's own
 * Serialize. UnSerialize reads the id before it fills the existing option instance in place.
 */
using System;
using PelveVio;

//****************************************************
// 옵션값 ItemOption를 가지는 값
// 이벤트 전송시 사용 ex)아이템 리콜
// Generation Date : 2016-10-19
//****************************************************
namespace TypeDefine {
    public class ItemOptionWraper
    {
	    public UInt64		m_itemId			= 0;
	    public ItemOption	m_option			= new ItemOption();

	    public virtual void Serialize(ref PacketWriter ar) {
		    ar.Write(m_itemId);
		    m_option.Serialize(ref ar);
	    }

	    public virtual void UnSerialize(ref PacketReader reader) {
		    reader.Read(out m_itemId);
		    m_option.UnSerialize(ref reader);
	    }
    }
    }
