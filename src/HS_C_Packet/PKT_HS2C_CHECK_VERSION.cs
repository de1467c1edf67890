using System;
using PelveVio;

namespace HS_C_Packet
{
	/// <summary>
	/// Reply to the host version check (code 6): a result byte, as in the front server sibling.
	/// </summary>
	public class PKT_HS2C_CHECK_VERSION
	{
		public Byte m_result;

		/// <summary>
		/// Codes carried in m_result as a single byte; the numeric values are on the wire.
		/// </summary>
		public enum Result : byte
		{
			SUCCESS = 0,
			UNKNOWN_ERROR = 1,
			INVALID_PROTOCOL_VERSION = 2,
		}

		public PKT_HS2C_CHECK_VERSION()
		{
		}
		public PKT_HS2C_CHECK_VERSION( ref Byte result )
		{
			this.m_result = result;
		}

		/// <summary>
		/// Reads the fields in exactly the order Serialize writes them.
		/// </summary>
		public PKT_HS2C_CHECK_VERSION( ref PacketReader reader ) : this()
		{
			reader.Read( out m_result );
		}

		public void Serialize( ref PacketWriter ar )
		{
			ar.Write( m_result );
		}
	}
}
