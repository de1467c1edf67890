/*
 * Reply holding a result byte and the UInt64 item id in m_tryEquipItemId, written and read in that
 * order.
 */
using System;
using UnityEngine;
using PelveVio;

namespace HS_C_Packet 
{
	public class PKT_HS2C_EQUIP_RUNE_ITEM
	{
		public byte m_result;
		public UInt64 m_tryEquipItemId;
		
		/// <summary>
		/// Unlike most of the enums here this one has no DUPULICATE_PACKET, so the value 2 means
		/// NOT_EMPTY_SLOT.
		/// </summary>
		public enum Result : byte
		{
			SUCCESS											= 0,
			UNKNOWN_ERROR									= 1,
			NOT_EMPTY_SLOT									= 2,
			EXISTS_SAME_RUNE								= 3,
		}
		
		public PKT_HS2C_EQUIP_RUNE_ITEM()
		{
		}
		public PKT_HS2C_EQUIP_RUNE_ITEM( ref Byte result, ref UInt64 tryEquipItemId )
		{
			this.m_result = result;
			this.m_tryEquipItemId = tryEquipItemId;
		}

		public PKT_HS2C_EQUIP_RUNE_ITEM( ref PacketReader reader ) : this()
		{
			reader.Read( out m_result );
			reader.Read( out m_tryEquipItemId );
		}

		public void Serialize( ref PacketWriter ar )
		{
			ar.Write( m_result );
			ar.Write( m_tryEquipItemId );
		}
	}
}
