using System;
using System.Collections.Generic;
using PelveVio;

namespace HS_C_Packet
{
	/// <summary>
	/// Reply to receiving mails (code 1506): result, then the ids of the mails received.
	/// </summary>
	public class PKT_HS2C_READ_MAILS
	{
		public Byte m_result;
		public List<UInt64> m_mailIDs = new List<UInt64>();

		/// <summary>
		/// Codes carried in m_result as a single byte; the numeric values are on the wire.
		/// </summary>
		public enum Result : byte
		{
			SUCCESS = 0,
			UNKNOWN_ERROR = 1,
			DUPULICATE_PACKET = 2,
			NOT_HAVE_SLOT = 3,
		}

		public PKT_HS2C_READ_MAILS()
		{
		}
		public PKT_HS2C_READ_MAILS( ref Byte result, ref List<UInt64> mailIDs )
		{
			this.m_result = result;
			this.m_mailIDs = mailIDs;
		}

		/// <summary>
		/// Reads the fields in exactly the order Serialize writes them.
		/// </summary>
		public PKT_HS2C_READ_MAILS( ref PacketReader reader ) : this()
		{
			reader.Read( out m_result );
			m_mailIDs = new List<UInt64>();
			UInt16 cnt0 = 0;
			reader.Read( out cnt0 );
			for( UInt16 i=0; i<cnt0; i++ ){
				UInt64 s;
				reader.Read( out s );
				m_mailIDs.Add( s );
			}
		}

		public void Serialize( ref PacketWriter ar )
		{
			ar.Write( m_result );
			UInt16 arCnt0 = (UInt16)m_mailIDs.Count;
			ar.Write( arCnt0 );
			for( UInt16 i=0; i<arCnt0; i++ ){
				ar.Write( m_mailIDs[i] );
			}
		}
	}
}
