/*
 * Message pairing one item id with a list of rune indexes. The layout is task id, item id, a
 * UInt16 count, then each Int32 index, and the reader constructor reads it back in the same order.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using PelveVio;

namespace HS_C_Packet 
{
	public class PKT_C2HS_COMBINATION_RUNE_ITEM
	{
		public UInt32 m_taskId;
		public UInt64 m_itemId;
		public List<Int32> m_runeIndexs = new System.Collections.Generic.List<Int32>();

		public PKT_C2HS_COMBINATION_RUNE_ITEM()
		{
		}
		public PKT_C2HS_COMBINATION_RUNE_ITEM( ref UInt32 taskId, ref UInt64 itemId, ref List<Int32> runeIndexs )
		{
			this.m_taskId = taskId;
			this.m_itemId = itemId;
			// Stores the caller's list by reference, so changes made to it before Serialize are
			// sent.
			this.m_runeIndexs = runeIndexs;
		}

		public PKT_C2HS_COMBINATION_RUNE_ITEM( ref PacketReader reader ) : this()
		{
			reader.Read( out m_taskId );
			reader.Read( out m_itemId );
			// Starts from a new list, so the decoded entries replace the one made by the field
			// initializer.
			m_runeIndexs = new System.Collections.Generic.List<Int32>();
			UInt16 m_runeIndexsCount = 0;
			reader.Read( out m_runeIndexsCount );
			for(UInt16 i = 0; i < m_runeIndexsCount; ++i )
			{
				Int32 temp;
				reader.Read( out temp );
				m_runeIndexs.Add(temp);
			}
		}

		public void Serialize( ref PacketWriter ar )
		{
			ar.Write( m_taskId );
			ar.Write( m_itemId );
			UInt16 m_runeIndexsCount = (UInt16)m_runeIndexs.Count;
			ar.Write( m_runeIndexsCount );
			for(UInt16 i = 0; i < m_runeIndexsCount; ++i)
			{
				ar.Write( m_runeIndexs[i] );
			}
		}
	}
}
