/*
 * Reply with only a result byte, whose values come from the nested Result enum.
 */
using System;
using UnityEngine;
using PelveVio;

namespace HS_C_Packet 
{
	public class PKT_HS2C_GUILD_CREATE_GUILD
	{
		/// <summary>
		/// Values 2 to 5 are the failure codes listed below, and 0 is SUCCESS.
		/// </summary>
		public byte m_result;
		
		public enum Result : byte
		{
			SUCCESS											= 0,
			UNKNOWN_ERROR									= 1,
			ERROR_GUILD_NAME								= 2,
			ERROR_ACTION_POINT								= 3,
			DUPULICATE_GUILD								= 4,
			DUPULICATE_GUILD_NAME							= 5,
		}
		
		public PKT_HS2C_GUILD_CREATE_GUILD()
		{
		}
		public PKT_HS2C_GUILD_CREATE_GUILD( ref Byte result )
		{
			this.m_result = result;
		}

		public PKT_HS2C_GUILD_CREATE_GUILD( ref PacketReader reader ) : this()
		{
			reader.Read( out m_result );
		}

		public void Serialize( ref PacketWriter ar )
		{
			ar.Write( m_result );
		}
	}
}
