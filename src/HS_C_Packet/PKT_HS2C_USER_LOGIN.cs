using System;
using PelveVio;

namespace HS_C_Packet
{
	/// <summary>
	/// Reply to the host login (code 501): result (0 ok, 4 new account), game token, host room id.
	/// </summary>
	public class PKT_HS2C_USER_LOGIN
	{
		public Byte m_result;
		public String m_gameToken;
		public UInt32 m_hostRoomId;

		public PKT_HS2C_USER_LOGIN()
		{
		}
		public PKT_HS2C_USER_LOGIN( ref Byte result, ref String gameToken, ref UInt32 hostRoomId )
		{
			this.m_result = result;
			this.m_gameToken = gameToken;
			this.m_hostRoomId = hostRoomId;
		}

		/// <summary>
		/// Reads the fields in exactly the order Serialize writes them.
		/// </summary>
		public PKT_HS2C_USER_LOGIN( ref PacketReader reader ) : this()
		{
			reader.Read( out m_result );
			reader.Read( out m_gameToken );
			reader.Read( out m_hostRoomId );
		}

		public void Serialize( ref PacketWriter ar )
		{
			ar.Write( m_result );
			ar.Write( m_gameToken );
			ar.Write( m_hostRoomId );
		}
	}
}
