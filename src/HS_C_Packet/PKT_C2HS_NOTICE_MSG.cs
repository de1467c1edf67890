using System;
using PelveVio;

namespace HS_C_Packet
{
	/// <summary>
	/// Asks for the notice list (code 1018); the body is one placeholder byte.
	/// </summary>
	public class PKT_C2HS_NOTICE_MSG
	{
		public Byte m_empty;

		public PKT_C2HS_NOTICE_MSG()
		{
		}
		public PKT_C2HS_NOTICE_MSG( ref Byte empty )
		{
			this.m_empty = empty;
		}

		/// <summary>
		/// Reads the fields in exactly the order Serialize writes them.
		/// </summary>
		public PKT_C2HS_NOTICE_MSG( ref PacketReader reader ) : this()
		{
			reader.Read( out m_empty );
		}

		public void Serialize( ref PacketWriter ar )
		{
			ar.Write( m_empty );
		}
	}
}
