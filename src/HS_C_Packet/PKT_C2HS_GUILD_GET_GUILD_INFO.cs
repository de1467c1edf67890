/*
 * Message holding only a task id, which Serialize writes as a single UInt32 and the reader
 * constructor reads back.
 */
using System;
using UnityEngine;
using PelveVio;

namespace HS_C_Packet 
{
	public class PKT_C2HS_GUILD_GET_GUILD_INFO
	{
		public UInt32 m_taskId;

		public PKT_C2HS_GUILD_GET_GUILD_INFO()
		{
		}
		public PKT_C2HS_GUILD_GET_GUILD_INFO( ref UInt32 taskId )
		{
			this.m_taskId = taskId;
		}

		public PKT_C2HS_GUILD_GET_GUILD_INFO( ref PacketReader reader ) : this()
		{
			reader.Read( out m_taskId );
		}

		public void Serialize( ref PacketWriter ar )
		{
			ar.Write( m_taskId );
		}
	}
}
