using System;
using PelveVio;

namespace HS_C_Packet
{
	/// <summary>
	/// Votes for a kind player by nickname (code 509).
	/// </summary>
	public class PKT_C2HS_INSERT_KIND_PLAYER
	{
		public UInt32 m_taskId;
		public String m_nickName;

		public PKT_C2HS_INSERT_KIND_PLAYER()
		{
		}
		public PKT_C2HS_INSERT_KIND_PLAYER( ref UInt32 taskId, ref String nickName )
		{
			this.m_taskId = taskId;
			this.m_nickName = nickName;
		}

		/// <summary>
		/// Reads the fields in exactly the order Serialize writes them.
		/// </summary>
		public PKT_C2HS_INSERT_KIND_PLAYER( ref PacketReader reader ) : this()
		{
			reader.Read( out m_taskId );
			reader.Read( out m_nickName );
		}

		public void Serialize( ref PacketWriter ar )
		{
			ar.Write( m_taskId );
			ar.Write( m_nickName );
		}
	}
}
