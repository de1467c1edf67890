/*
 * Message carrying a task id and a rune item's UInt64 id, in that order on both the write and the
 * read paths.
 */
using System;
using UnityEngine;
using PelveVio;

namespace HS_C_Packet 
{
	public class PKT_C2HS_UNEQUIP_RUNE_ITEM
	{
		public UInt32 m_taskId;
		public UInt64 m_runeItemID;

		public PKT_C2HS_UNEQUIP_RUNE_ITEM()
		{
		}
		public PKT_C2HS_UNEQUIP_RUNE_ITEM( ref UInt32 taskId, ref UInt64 runeItemID )
		{
			this.m_taskId = taskId;
			this.m_runeItemID = runeItemID;
		}

		public PKT_C2HS_UNEQUIP_RUNE_ITEM( ref PacketReader reader ) : this()
		{
			reader.Read( out m_taskId );
			reader.Read( out m_runeItemID );
		}

		public void Serialize( ref PacketWriter ar )
		{
			ar.Write( m_taskId );
			ar.Write( m_runeItemID );
		}
	}
}
