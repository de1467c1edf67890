/*
 * Message carrying a task id and a guild name string; Serialize writes them and the reader
 * constructor reads them in that same order.
 */
using System;
using UnityEngine;
using PelveVio;

namespace HS_C_Packet 
{
	public class PKT_C2HS_GUILD_CREATE_GUILD
	{
		public UInt32 m_taskId;
		public string m_guildName;

		public PKT_C2HS_GUILD_CREATE_GUILD()
		{
		}
		public PKT_C2HS_GUILD_CREATE_GUILD( ref UInt32 taskId, ref string guildName )
		{
			this.m_taskId = taskId;
			this.m_guildName = guildName;
		}

		public PKT_C2HS_GUILD_CREATE_GUILD( ref PacketReader reader ) : this()
		{
			reader.Read( out m_taskId );
			reader.Read( out m_guildName );
		}

		public void Serialize( ref PacketWriter ar )
		{
			ar.Write( m_taskId );
			ar.Write( m_guildName );
		}
	}
}
