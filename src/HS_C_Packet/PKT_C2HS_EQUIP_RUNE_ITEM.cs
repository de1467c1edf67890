/*
 * Message carrying a task id, a rune item id and a slot number, always in that fixed order on both
 * the write and read paths.
 */
using System;
using UnityEngine;
using PelveVio;

namespace HS_C_Packet 
{
	public class PKT_C2HS_EQUIP_RUNE_ITEM
	{
		public UInt32 m_taskId;
		public UInt64 m_runeItemID;
		public Int32 m_runeSlot;

		public PKT_C2HS_EQUIP_RUNE_ITEM()
		{
		}
		public PKT_C2HS_EQUIP_RUNE_ITEM( ref UInt32 taskId, ref UInt64 runeItemID, ref Int32 runeSlot )
		{
			this.m_taskId = taskId;
			this.m_runeItemID = runeItemID;
			this.m_runeSlot = runeSlot;
		}

		public PKT_C2HS_EQUIP_RUNE_ITEM( ref PacketReader reader ) : this()
		{
			reader.Read( out m_taskId );
			reader.Read( out m_runeItemID );
			reader.Read( out m_runeSlot );
		}

		public void Serialize( ref PacketWriter ar )
		{
			ar.Write( m_taskId );
			ar.Write( m_runeItemID );
			// The slot is written last, so the reader constructor must also read it last.
			ar.Write( m_runeSlot );
		}
	}
}
