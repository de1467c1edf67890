/*
 * Reply carrying only a result byte, 0 for SUCCESS and 1 for UNKNOWN_ERROR, written and read as a
 * single field.
 */
using System;
using UnityEngine;
using PelveVio;

namespace HS_C_Packet 
{
	public class PKT_HS2C_GUILD_GET_GUILD_INFO
	{
		public byte m_result;
		
		public enum Result : byte
		{
			SUCCESS											= 0,
			UNKNOWN_ERROR									= 1,
		}
		
		public PKT_HS2C_GUILD_GET_GUILD_INFO()
		{
		}
		public PKT_HS2C_GUILD_GET_GUILD_INFO( ref Byte result )
		{
			this.m_result = result;
		}

		public PKT_HS2C_GUILD_GET_GUILD_INFO( ref PacketReader reader ) : this()
		{
			reader.Read( out m_result );
		}

		public void Serialize( ref PacketWriter ar )
		{
			ar.Write( m_result );
		}
	}
}
