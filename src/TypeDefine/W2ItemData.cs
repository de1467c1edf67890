/*
 * Holds the base item table row that the accessory, armor, consumable and costume classes extend;
 * their overrides call these methods first. The record holds identity strings, stack, drop and
 * enchant limits, a required level, an option count with six option slots, a set index, quest
 * fields and a transform index. Both methods stream the 24 fields in declaration order.
 */
using System;
using PelveVio;

//****************************************************
// 아이템 테이블
// Generation Date : 2016-10-07
//****************************************************
namespace TypeDefine {
public class W2ItemData
{
	public Int32	m_idx				= 0;
	public String	m_type				= null;
	public String	m_subType			= null;
	public String	m_slot				= null;
	public String	m_name				= null;
	public String	m_class				= null;
	public Int32	m_maxStackCount		= 0;
	public Int32	m_dropFloor			= 0;
	public Int32	m_maxEnchantLevel	= 0;
	public Int32	m_dropLevel			= 0;
	public Int32	m_dropGamble		= 0;
	public Int32	m_ancient			= 0;
	public Int32	m_requireLevel		= 0;
	/// <summary>
	/// The option count travels separately from the six fixed option slots, and all six slots are
	/// written whatever its value.
	/// </summary>
	public Int32	m_optionCnt			= 0;
	public Int32	m_option1			= 0;
	public Int32	m_option2			= 0;
	public Int32	m_option3			= 0;
	public Int32	m_option4			= 0;
	public Int32	m_option5			= 0;
	public Int32	m_option6			= 0;
	public Int32	m_setIndex			= 0;
	public Int32	m_itemQuestIndex	= 0;
	public Int32	m_itemQuestCount	= 0;
	public Int32	m_transformItemIndex= 0;

    /// <summary>
    /// Subclasses append their own fields after these. Adding a field here therefore shifts every
    /// subclass's data in the stream too.
    /// </summary>
    public virtual void Serialize(ref PacketWriter ar) {
	    ar.Write(m_idx);
	    ar.Write(m_type);
	    ar.Write(m_subType);
	    ar.Write(m_slot);
	    ar.Write(m_name);
	    ar.Write(m_class);
	    ar.Write(m_maxStackCount);
	    ar.Write(m_dropFloor);
	    ar.Write(m_maxEnchantLevel);
	    ar.Write(m_dropLevel);
	    ar.Write(m_dropGamble);
	    ar.Write(m_ancient);
	    ar.Write(m_requireLevel);
	    ar.Write(m_optionCnt);
	    ar.Write(m_option1);
	    ar.Write(m_option2);
	    ar.Write(m_option3);
	    ar.Write(m_option4);
	    ar.Write(m_option5);
	    ar.Write(m_option6);
	    ar.Write(m_setIndex);
	    ar.Write(m_itemQuestIndex);
	    ar.Write(m_itemQuestCount);
	    ar.Write(m_transformItemIndex);
    }
	
	/// <summary>
	/// Must read the same 24 values in the same order as Serialize, before any subclass reads its
	/// own fields.
	/// </summary>
	public virtual void UnSerialize(ref PacketReader reader) {
	    reader.Read(out m_idx);
	    reader.Read(out m_type);
	    reader.Read(out m_subType);
	    reader.Read(out m_slot);
	    reader.Read(out m_name);
	    reader.Read(out m_class);
	    reader.Read(out m_maxStackCount);
	    reader.Read(out m_dropFloor);
	    reader.Read(out m_maxEnchantLevel);
	    reader.Read(out m_dropLevel);
	    reader.Read(out m_dropGamble);
	    reader.Read(out m_ancient);
	    reader.Read(out m_requireLevel);
	    reader.Read(out m_optionCnt);
	    reader.Read(out m_option1);
	    reader.Read(out m_option2);
	    reader.Read(out m_option3);
	    reader.Read(out m_option4);
	    reader.Read(out m_option5);
	    reader.Read(out m_option6);
	    reader.Read(out m_setIndex);
	    reader.Read(out m_itemQuestIndex);
	    reader.Read(out m_itemQuestCount);
	    reader.Read(out m_transformItemIndex);
    }
}
}
