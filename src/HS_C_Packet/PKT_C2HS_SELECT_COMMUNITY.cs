using System;
using PelveVio;

namespace HS_C_Packet
{
	/// <summary>
	/// Moves to a chat community (code 2001): community type, then number.
	/// </summary>
	public class PKT_C2HS_SELECT_COMMUNITY
	{
		public UInt32 m_taskId;
		public Byte m_communityType;
		public UInt64 m_communityNumber;

		public PKT_C2HS_SELECT_COMMUNITY()
		{
		}
		public PKT_C2HS_SELECT_COMMUNITY( ref UInt32 taskId, ref Byte communityType, ref UInt64 communityNumber )
		{
			this.m_taskId = taskId;
			this.m_communityType = communityType;
			this.m_communityNumber = communityNumber;
		}

		/// <summary>
		/// Reads the fields in exactly the order Serialize writes them.
		/// </summary>
		public PKT_C2HS_SELECT_COMMUNITY( ref PacketReader reader ) : this()
		{
			reader.Read( out m_taskId );
			reader.Read( out m_communityType );
			reader.Read( out m_communityNumber );
		}

		public void Serialize( ref PacketWriter ar )
		{
			ar.Write( m_taskId );
			ar.Write( m_communityType );
			ar.Write( m_communityNumber );
		}
	}
}
