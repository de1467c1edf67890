using System;
using PelveVio;

namespace HS_C_Packet
{
	/// <summary>
	/// Answer to the host keep-alive: the client time in seconds (code 1, sent in clear).
	/// </summary>
	public class PKT_C2HS_KEEP_ALIVE
	{
		public UInt64 m_time;

		public PKT_C2HS_KEEP_ALIVE()
		{
		}
		public PKT_C2HS_KEEP_ALIVE( ref UInt64 time )
		{
			this.m_time = time;
		}

		/// <summary>
		/// Reads the fields in exactly the order Serialize writes them.
		/// </summary>
		public PKT_C2HS_KEEP_ALIVE( ref PacketReader reader ) : this()
		{
			reader.Read( out m_time );
		}

		public void Serialize( ref PacketWriter ar )
		{
			ar.Write( m_time );
		}
	}
}
