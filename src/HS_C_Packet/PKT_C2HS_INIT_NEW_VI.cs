using System;
using PelveVio;

namespace HS_C_Packet
{
	/// <summary>
	/// Creates the first hero of a new account (code 504): hero index and nickname.
	/// </summary>
	public class PKT_C2HS_INIT_NEW_VI
	{
		public UInt32 m_taskId;
		public UInt32 m_heroIndex;
		public String m_nickName;

		public PKT_C2HS_INIT_NEW_VI()
		{
		}
		public PKT_C2HS_INIT_NEW_VI( ref UInt32 taskId, ref UInt32 heroIndex, ref String nickName )
		{
			this.m_taskId = taskId;
			this.m_heroIndex = heroIndex;
			this.m_nickName = nickName;
		}

		/// <summary>
		/// Reads the fields in exactly the order Serialize writes them.
		/// </summary>
		public PKT_C2HS_INIT_NEW_VI( ref PacketReader reader ) : this()
		{
			reader.Read( out m_taskId );
			reader.Read( out m_heroIndex );
			reader.Read( out m_nickName );
		}

		public void Serialize( ref PacketWriter ar )
		{
			ar.Write( m_taskId );
			ar.Write( m_heroIndex );
			ar.Write( m_nickName );
		}
	}
}
