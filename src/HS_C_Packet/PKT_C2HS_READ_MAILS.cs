using System;
using System.Collections.Generic;
using PelveVio;

namespace HS_C_Packet
{
	/// <summary>
	/// Receives the given mails (code 1505): a UInt16 count, then the mail ids.
	/// </summary>
	public class PKT_C2HS_READ_MAILS
	{
		public UInt32 m_taskId;
		public List<UInt64> m_mailIDs = new List<UInt64>();

		public PKT_C2HS_READ_MAILS()
		{
		}
		public PKT_C2HS_READ_MAILS( ref UInt32 taskId, ref List<UInt64> mailIDs )
		{
			this.m_taskId = taskId;
			this.m_mailIDs = mailIDs;
		}

		/// <summary>
		/// Reads the fields in exactly the order Serialize writes them.
		/// </summary>
		public PKT_C2HS_READ_MAILS( ref PacketReader reader ) : this()
		{
			reader.Read( out m_taskId );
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
			ar.Write( m_taskId );
			UInt16 arCnt0 = (UInt16)m_mailIDs.Count;
			ar.Write( arCnt0 );
			for( UInt16 i=0; i<arCnt0; i++ ){
				ar.Write( m_mailIDs[i] );
			}
		}
	}
}
