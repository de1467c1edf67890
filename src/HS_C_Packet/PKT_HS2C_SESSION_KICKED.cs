using System;
using PelveVio;

namespace HS_C_Packet
{
	/// <summary>
	/// The host closes the session (code 8); the kick code selects the text shown.
	/// </summary>
	public class PKT_HS2C_SESSION_KICKED
	{
		public Byte m_kickCode;

		public PKT_HS2C_SESSION_KICKED()
		{
		}
		public PKT_HS2C_SESSION_KICKED( ref Byte kickCode )
		{
			this.m_kickCode = kickCode;
		}

		/// <summary>
		/// Reads the fields in exactly the order Serialize writes them.
		/// </summary>
		public PKT_HS2C_SESSION_KICKED( ref PacketReader reader ) : this()
		{
			reader.Read( out m_kickCode );
		}

		public void Serialize( ref PacketWriter ar )
		{
			ar.Write( m_kickCode );
		}
	}
}
