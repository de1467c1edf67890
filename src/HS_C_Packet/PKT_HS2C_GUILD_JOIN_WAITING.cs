/*
 * Reply with a single result byte drawn from the nested Result enum.
 */
using System;
using UnityEngine;
using PelveVio;

namespace HS_C_Packet 
{
	public class PKT_HS2C_GUILD_JOIN_WAITING
	{
		/// <summary>
		/// Here 3 is AlREADY_WAITING_GUILD, 4 is DUPULICATE_GUILD and 0 is SUCCESS.
		/// </summary>
		public byte m_result;
		
		public enum Result : byte
		{
			SUCCESS											= 0,
			UNKNOWN_ERROR									= 1,
			USER_COUNT_OVER									= 2,
			AlREADY_WAITING_GUILD							= 3,
			DUPULICATE_GUILD								= 4,
		}
		
		public PKT_HS2C_GUILD_JOIN_WAITING()
		{
		}
		public PKT_HS2C_GUILD_JOIN_WAITING( ref Byte result )
		{
			this.m_result = result;
		}

		public PKT_HS2C_GUILD_JOIN_WAITING( ref PacketReader reader ) : this()
		{
			reader.Read( out m_result );
		}

		public void Serialize( ref PacketWriter ar )
		{
			ar.Write( m_result );
		}
	}
}
