using System;
using PelveVio;

namespace HS_C_Packet
{
	/// <summary>
	/// Ends the mail list request (code 1504).
	/// </summary>
	public class PKT_HS2C_GET_MY_MAIL_LIST_END
	{
		public Byte m_result;

		/// <summary>
		/// Codes carried in m_result as a single byte; the numeric values are on the wire.
		/// </summary>
		public enum Result : byte
		{
			SUCCESS = 0,
			UNKNOWN_ERROR = 1,
			DUPULICATE_PACKET = 2,
		}

		public PKT_HS2C_GET_MY_MAIL_LIST_END()
		{
		}
		public PKT_HS2C_GET_MY_MAIL_LIST_END( ref Byte result )
		{
			this.m_result = result;
		}

		/// <summary>
		/// Reads the fields in exactly the order Serialize writes them.
		/// </summary>
		public PKT_HS2C_GET_MY_MAIL_LIST_END( ref PacketReader reader ) : this()
		{
			reader.Read( out m_result );
		}

		public void Serialize( ref PacketWriter ar )
		{
			ar.Write( m_result );
		}
	}
}
