/*
 * Message naming one guild by UInt64 id, sent after the task id; the reader constructor reads the
 * two fields in the same order.
 */
using System;
using UnityEngine;
using PelveVio;

namespace HS_C_Packet 
{
	public class PKT_C2HS_GUILD_JOIN_WAITING
	{
		public UInt32 m_taskId;
		public UInt64 m_guildId;

		public PKT_C2HS_GUILD_JOIN_WAITING()
		{
		}
		public PKT_C2HS_GUILD_JOIN_WAITING( ref UInt32 taskId, ref UInt64 guildId )
		{
			this.m_taskId = taskId;
			this.m_guildId = guildId;
		}

		public PKT_C2HS_GUILD_JOIN_WAITING( ref PacketReader reader ) : this()
		{
			reader.Read( out m_taskId );
			reader.Read( out m_guildId );
		}

		public void Serialize( ref PacketWriter ar )
		{
			ar.Write( m_taskId );
			ar.Write( m_guildId );
		}
	}
}
