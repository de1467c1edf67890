using System;
using PelveVio;

namespace HS_C_Packet
{
	/// <summary>
	/// Host version check (code 5, sent in clear): client version string, OS type, packet version.
	/// </summary>
	public class PKT_C2HS_CHECK_VERSION
	{
		public String m_clientVersion;
		public Byte m_OSType;
		public Int32 m_packetVersion;

		public PKT_C2HS_CHECK_VERSION()
		{
		}
		public PKT_C2HS_CHECK_VERSION( ref String clientVersion, ref Byte OSType, ref Int32 packetVersion )
		{
			this.m_clientVersion = clientVersion;
			this.m_OSType = OSType;
			this.m_packetVersion = packetVersion;
		}

		/// <summary>
		/// Reads the fields in exactly the order Serialize writes them.
		/// </summary>
		public PKT_C2HS_CHECK_VERSION( ref PacketReader reader ) : this()
		{
			reader.Read( out m_clientVersion );
			reader.Read( out m_OSType );
			reader.Read( out m_packetVersion );
		}

		public void Serialize( ref PacketWriter ar )
		{
			ar.Write( m_clientVersion );
			ar.Write( m_OSType );
			ar.Write( m_packetVersion );
		}
	}
}
