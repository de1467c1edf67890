/*
 * Reply holding a result byte followed by a UInt64 item id, written and read in that order.
 */
using System;
using UnityEngine;
using PelveVio;

namespace HS_C_Packet 
{
	public class PKT_HS2C_COMBINATION_RUNE
	{
		/// <summary>
		/// Holds one of the Result values as a raw byte, with 0 meaning SUCCESS; the codes only
		/// make sense against this class's own enum.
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
			NOT_HAVE_INVENTORY								= 5,
		}
		
		public PKT_HS2C_COMBINATION_RUNE()
		{
		}
		public PKT_HS2C_COMBINATION_RUNE( ref Byte result, ref UInt64 itemId )
		{
			this.m_result = result;
			this.m_itemId = itemId;
		}

		public PKT_HS2C_COMBINATION_RUNE( ref PacketReader reader ) : this()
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
