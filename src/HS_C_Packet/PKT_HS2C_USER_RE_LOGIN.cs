using System;
using PelveVio;

namespace HS_C_Packet
{
	/// <summary>
	/// Reply to the re-login (code 503): the new game token.
	/// </summary>
	public class PKT_HS2C_USER_RE_LOGIN
	{
		public String m_gameToken;

		public PKT_HS2C_USER_RE_LOGIN()
		{
		}
		public PKT_HS2C_USER_RE_LOGIN( ref String gameToken )
		{
			this.m_gameToken = gameToken;
		}

		/// <summary>
		/// Reads the fields in exactly the order Serialize writes them.
		/// </summary>
		public PKT_HS2C_USER_RE_LOGIN( ref PacketReader reader ) : this()
		{
			reader.Read( out m_gameToken );
		}

		public void Serialize( ref PacketWriter ar )
		{
			ar.Write( m_gameToken );
		}
	}
}
