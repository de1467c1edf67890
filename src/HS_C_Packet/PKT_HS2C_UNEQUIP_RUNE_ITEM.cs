/*
 * Reply holding a result byte and the UInt64 item id in m_tryUnEquipItemId, written and read in
 * that order.
 */
using System;
using UnityEngine;
using PelveVio;

namespace HS_C_Packet 
{
	public class PKT_HS2C_UNEQUIP_RUNE_ITEM
	{
		public byte m_result;
		public UInt64 m_tryUnEquipItemId;
		
		/// <summary>
		/// Only SUCCESS and UNKNOWN_ERROR exist, so any byte above 1 falls outside this enum.
		/// </summary>
		public enum Result : byte
		{
			SUCCESS											= 0,
			UNKNOWN_ERROR									= 1,
		}
		
		public PKT_HS2C_UNEQUIP_RUNE_ITEM()
		{
		}
		public PKT_HS2C_UNEQUIP_RUNE_ITEM( ref Byte result, ref UInt64 tryUnEquipItemId )
		{
			this.m_result = result;
			this.m_tryUnEquipItemId = tryUnEquipItemId;
		}

		public PKT_HS2C_UNEQUIP_RUNE_ITEM( ref PacketReader reader ) : this()
		{
			reader.Read( out m_result );
			reader.Read( out m_tryUnEquipItemId );
		}

		public void Serialize( ref PacketWriter ar )
		{
			ar.Write( m_result );
			ar.Write( m_tryUnEquipItemId );
		}
	}
}
