/*
 * Reply holding a result byte, Int32 gold and diamond amounts, and a list of simple items.
 * Serialize writes the three scalar values, then a UInt16 item count, then each item's own
 * serialized form. The reader constructor reads the same sequence and builds a new item object for
 * each entry.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using PelveVio;

namespace HS_C_Packet 
{
	public class PKT_HS2C_REWARD_PREV_SEASON_TOWER
	{
		public byte m_result;
		public Int32 m_gold;
		public Int32 m_diamond;
		public List<TypeDefine.W2SimpleItem> m_getItems = new System.Collections.Generic.List<TypeDefine.W2SimpleItem>();
		
		public enum Result : byte
		{
			SUCCESS											= 0,
			UNKNOWN_ERROR									= 1,
			DUPULICATE_PACKET								= 2,
		}

		public PKT_HS2C_REWARD_PREV_SEASON_TOWER()
		{
		}
		public PKT_HS2C_REWARD_PREV_SEASON_TOWER( ref Byte result, ref Int32 gold, ref Int32 diamond, ref List<TypeDefine.W2SimpleItem> getItems )
		{
			this.m_result = result;
			this.m_gold = gold;
			this.m_diamond = diamond;
			// Keeps the caller's list reference, so any edits made to it before Serialize are what
			// gets sent.
			this.m_getItems = getItems;
		}

		public PKT_HS2C_REWARD_PREV_SEASON_TOWER( ref PacketReader reader ) : this()
		{
			reader.Read( out m_result );
			reader.Read( out m_gold );
			reader.Read( out m_diamond );
			m_getItems = new System.Collections.Generic.List<TypeDefine.W2SimpleItem>();
			UInt16 m_getItemsCount = 0;
			reader.Read( out m_getItemsCount );
			for(UInt16 i = 0; i < m_getItemsCount; ++i )
			{
				TypeDefine.W2SimpleItem tempClassData = new TypeDefine.W2SimpleItem();
				tempClassData.UnSerialize(ref reader);
				m_getItems.Add(tempClassData);
			}
		}

		public void Serialize( ref PacketWriter ar )
		{
			ar.Write( m_result );
			ar.Write( m_gold );
			ar.Write( m_diamond );
			// Cast to UInt16. An empty list writes a count of 0 and no items, and the reader then
			// returns an empty list.
			UInt16 m_getItemsCount = (UInt16)m_getItems.Count;
			ar.Write( m_getItemsCount );
			for(UInt16 i = 0; i < m_getItemsCount; ++i)
			{
				TypeDefine.W2SimpleItem tempClassData = m_getItems[i];
				tempClassData.Serialize(ref ar);
			}
		}
	}
}
