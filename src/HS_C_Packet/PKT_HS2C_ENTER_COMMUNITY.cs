using System;
using PelveVio;

namespace HS_C_Packet
{
	/// <summary>
	/// Push (code 2000): the chat community the user was put in, type then number.
	/// </summary>
	public class PKT_HS2C_ENTER_COMMUNITY
	{
		public Byte m_communityType;
		public UInt64 m_communityNumber;

		public PKT_HS2C_ENTER_COMMUNITY()
		{
		}
		public PKT_HS2C_ENTER_COMMUNITY( ref Byte communityType, ref UInt64 communityNumber )
		{
			this.m_communityType = communityType;
			this.m_communityNumber = communityNumber;
		}

		/// <summary>
		/// Reads the fields in exactly the order Serialize writes them.
		/// </summary>
		public PKT_HS2C_ENTER_COMMUNITY( ref PacketReader reader ) : this()
		{
			reader.Read( out m_communityType );
			reader.Read( out m_communityNumber );
		}

		public void Serialize( ref PacketWriter ar )
		{
			ar.Write( m_communityType );
			ar.Write( m_communityNumber );
		}
	}
}
