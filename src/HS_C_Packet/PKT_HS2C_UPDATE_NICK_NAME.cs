using System;
using PelveVio;

namespace HS_C_Packet
{
	/// <summary>
	/// Reply to the nickname change (code 512): result, then the nickname now in use.
	/// </summary>
	public class PKT_HS2C_UPDATE_NICK_NAME
	{
		public const ushort Id = (ushort)HS_C_Protocol.HS2C_UPDATE_NICK_NAME;

		public Byte m_result;
		public String m_nickName;

		/// <summary>
		/// Codes carried in m_result as a single byte; the numeric values are on the wire.
		/// </summary>
		public enum Result : byte
		{
			SUCCESS = 0,
			UNKNOWN_ERROR = 1,
			DUPULICATE_PACKET = 2,
			DUPULICATE_NICKNAME = 3,
			NOT_USE_NICKNAME = 4,
		}

		public PKT_HS2C_UPDATE_NICK_NAME()
		{
		}
		public PKT_HS2C_UPDATE_NICK_NAME( ref Byte result, ref String nickName )
		{
			this.m_result = result;
			this.m_nickName = nickName;
		}

		/// <summary>
		/// Reads the fields in exactly the order Serialize writes them.
		/// </summary>
		public PKT_HS2C_UPDATE_NICK_NAME( ref PacketReader reader ) : this()
		{
			reader.Read( out m_result );
			reader.Read( out m_nickName );
		}

		public void Serialize( ref PacketWriter ar )
		{
			ar.Write( m_result );
			ar.Write( m_nickName );
		}
	}
}
