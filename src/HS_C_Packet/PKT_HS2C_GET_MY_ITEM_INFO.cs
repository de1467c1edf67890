using System;
using PelveVio;

namespace HS_C_Packet
{
	/// <summary>
	/// Reply to the item info request (code 1017); success moves the client to the lobby.
	/// </summary>
	public class PKT_HS2C_GET_MY_ITEM_INFO
	{
		public const ushort Id = (ushort)HS_C_Protocol.HS2C_GET_MY_ITEM_INFO;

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

		public PKT_HS2C_GET_MY_ITEM_INFO()
		{
		}
		public PKT_HS2C_GET_MY_ITEM_INFO( ref Byte result )
		{
			this.m_result = result;
		}

		/// <summary>
		/// Reads the fields in exactly the order Serialize writes them.
		/// </summary>
		public PKT_HS2C_GET_MY_ITEM_INFO( ref PacketReader reader ) : this()
		{
			reader.Read( out m_result );
		}

		public void Serialize( ref PacketWriter ar )
		{
			ar.Write( m_result );
		}
	}
}
