/*
 * Message naming one hero by UInt64 id under a task id; both fields go out and come back in the
 * order task id, hero id.
 */
using System;
using UnityEngine;
using PelveVio;

namespace HS_C_Packet 
{
	public class PKT_C2HS_GUILD_JOIN_APPROVAL
	{
		public UInt32 m_taskId;
		public UInt64 m_heroId;

		public PKT_C2HS_GUILD_JOIN_APPROVAL()
		{
		}
		public PKT_C2HS_GUILD_JOIN_APPROVAL( ref UInt32 taskId, ref UInt64 heroId )
		{
			this.m_taskId = taskId;
			this.m_heroId = heroId;
		}

		public PKT_C2HS_GUILD_JOIN_APPROVAL( ref PacketReader reader ) : this()
		{
			reader.Read( out m_taskId );
			reader.Read( out m_heroId );
		}

		public void Serialize( ref PacketWriter ar )
		{
			ar.Write( m_taskId );
			ar.Write( m_heroId );
		}
	}
}
