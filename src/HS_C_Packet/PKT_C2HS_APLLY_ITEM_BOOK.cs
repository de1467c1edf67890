/*
 * Message with a task id and an item id; the reader constructor and Serialize both use the order
 * task id then item id, so the two must change together.
 */
using System;
using UnityEngine;
using PelveVio;

namespace HS_C_Packet 
{
	public class PKT_C2HS_APLLY_ITEM_BOOK
	{
		public UInt32 m_taskId;
		public UInt64 m_itemID;

		public PKT_C2HS_APLLY_ITEM_BOOK()
		{
		}
		public PKT_C2HS_APLLY_ITEM_BOOK( ref UInt32 taskId, ref UInt64 itemID )
		{
			this.m_taskId = taskId;
			this.m_itemID = itemID;
		}

		public PKT_C2HS_APLLY_ITEM_BOOK( ref PacketReader reader ) : this()
		{
			reader.Read( out m_taskId );
			reader.Read( out m_itemID );
		}

		public void Serialize( ref PacketWriter ar )
		{
			ar.Write( m_taskId );
			ar.Write( m_itemID );
		}
	}
}
