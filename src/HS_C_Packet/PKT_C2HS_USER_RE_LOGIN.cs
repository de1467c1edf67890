using System;
using PelveVio;

namespace HS_C_Packet
{
	/// <summary>
	/// Re-login after a reconnect (code 502) with the game token; it carries no task id.
	/// </summary>
	public class PKT_C2HS_USER_RE_LOGIN
	{
		public UInt32 m_hostRoomID;
		public UInt64 m_accountId;
		public String m_gameToken;

		public PKT_C2HS_USER_RE_LOGIN()
		{
		}
		public PKT_C2HS_USER_RE_LOGIN( ref UInt32 hostRoomID, ref UInt64 accountId, ref String gameToken )
		{
			this.m_hostRoomID = hostRoomID;
			this.m_accountId = accountId;
			this.m_gameToken = gameToken;
		}

		/// <summary>
		/// Reads the fields in exactly the order Serialize writes them.
		/// </summary>
		public PKT_C2HS_USER_RE_LOGIN( ref PacketReader reader ) : this()
		{
			reader.Read( out m_hostRoomID );
			reader.Read( out m_accountId );
			reader.Read( out m_gameToken );
		}

		public void Serialize( ref PacketWriter ar )
		{
			ar.Write( m_hostRoomID );
			ar.Write( m_accountId );
			ar.Write( m_gameToken );
		}
	}
}
