using System;
using PelveVio;

namespace HS_C_Packet
{
	/// <summary>
	/// Reply to the kind player vote (code 510).
	/// </summary>
	public class PKT_HS2C_INSERT_KIND_PLAYER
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
			UNKNOWN_PLAYER = 3,
			FULL_INSERT_PLAYER = 4,
			NOT_PICK_YOUR_SELF = 5,
			LEVEL_CONDITION_FAIL = 6,
			DUPLUCATE_VOTE = 7,
		}

		public PKT_HS2C_INSERT_KIND_PLAYER()
		{
		}
		public PKT_HS2C_INSERT_KIND_PLAYER( ref Byte result )
		{
			this.m_result = result;
		}

		/// <summary>
		/// Reads the fields in exactly the order Serialize writes them.
		/// </summary>
		public PKT_HS2C_INSERT_KIND_PLAYER( ref PacketReader reader ) : this()
		{
			reader.Read( out m_result );
		}

		public void Serialize( ref PacketWriter ar )
		{
			ar.Write( m_result );
		}
	}
}
