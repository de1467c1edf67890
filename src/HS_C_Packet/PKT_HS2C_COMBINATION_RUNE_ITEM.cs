/*
 * Reply holding a result byte and then a UInt64 item id, in the same order both ways.
 */
using System;
using UnityEngine;
using PelveVio;

namespace HS_C_Packet 
{
	public class PKT_HS2C_COMBINATION_RUNE_ITEM
	{
		/// <summary>
		/// A raw byte for the nested Result enum. Here 5 means NOT_HAVE_ITEM, whereas
		/// PKT_HS2C_COMBINATION_RUNE uses 5 for NOT_HAVE_INVENTORY.
		/// </summary>
		public byte m_result;
		public UInt64 m_itemId;
		
		public enum Result : byte
		{
			SUCCESS											= 0,
			UNKNOWN_ERROR									= 1,
			DUPULICATE_PACKET								= 2,
			NOT_FOUND_COMBINATION_TABLE						= 3,
			NOT_HAVE_RUNE									= 4,
			NOT_HAVE_ITEM									= 5,
			ERROR_ITEM_TYPE									= 6,
		}
		
		public PKT_HS2C_COMBINATION_RUNE_ITEM()
		{
		}
		public PKT_HS2C_COMBINATION_RUNE_ITEM( ref Byte result, ref UInt64 itemId )
		{
			this.m_result = result;
			this.m_itemId = itemId;
		}

		public PKT_HS2C_COMBINATION_RUNE_ITEM( ref PacketReader reader ) : this()
		{
			reader.Read( out m_result );
			reader.Read( out m_itemId );
		}

		public void Serialize( ref PacketWriter ar )
		{
			ar.Write( m_result );
			ar.Write( m_itemId );
		}
	}
}
