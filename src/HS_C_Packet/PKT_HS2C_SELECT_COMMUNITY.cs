using System;
using PelveVio;

namespace HS_C_Packet
{
	/// <summary>
	/// Reply to a community change (code 2002): result, community type, community number.
	/// </summary>
	public class PKT_HS2C_SELECT_COMMUNITY
	{
		public const ushort Id = (ushort)HS_C_Protocol.HS2C_SELECT_COMMUNITY;

		public Byte m_result;
		public Byte m_communityType;
		public UInt64 m_communityNumber;

		/// <summary>
		/// Codes carried in m_result as a single byte; the numeric values are on the wire.
		/// </summary>
		public enum Result : byte
		{
			SUCCESS = 0,
			UNKNOWN_ERROR = 1,
			DUPULICATE_PACKET = 2,
			FULL_COMMUNITY = 3,
		}

		public PKT_HS2C_SELECT_COMMUNITY()
		{
		}
		public PKT_HS2C_SELECT_COMMUNITY( ref Byte result, ref Byte communityType, ref UInt64 communityNumber )
		{
			this.m_result = result;
			this.m_communityType = communityType;
			this.m_communityNumber = communityNumber;
		}

		/// <summary>
		/// Reads the fields in exactly the order Serialize writes them.
		/// </summary>
		public PKT_HS2C_SELECT_COMMUNITY( ref PacketReader reader ) : this()
		{
			reader.Read( out m_result );
			reader.Read( out m_communityType );
			reader.Read( out m_communityNumber );
		}

		public void Serialize( ref PacketWriter ar )
		{
			ar.Write( m_result );
			ar.Write( m_communityType );
			ar.Write( m_communityNumber );
		}
	}
}
