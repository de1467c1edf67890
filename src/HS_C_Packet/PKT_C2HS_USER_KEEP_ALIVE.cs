using System;
using PelveVio;

namespace HS_C_Packet
{
	/// <summary>
	/// User keep-alive (code 3); the body is one placeholder byte.
	/// </summary>
	public class PKT_C2HS_USER_KEEP_ALIVE
	{
		public Byte m_empty;

		public PKT_C2HS_USER_KEEP_ALIVE()
		{
		}
		public PKT_C2HS_USER_KEEP_ALIVE( ref Byte empty )
		{
			this.m_empty = empty;
		}

		/// <summary>
		/// Reads the fields in exactly the order Serialize writes them.
		/// </summary>
		public PKT_C2HS_USER_KEEP_ALIVE( ref PacketReader reader ) : this()
		{
			reader.Read( out m_empty );
		}

		public void Serialize( ref PacketWriter ar )
		{
			ar.Write( m_empty );
		}
	}
}
