using System;
using System.Collections.Generic;
using PelveVio;
using TypeDefine;

namespace HS_C_Packet
{
	/// <summary>
	/// Notice list (code 1019): a UInt16 count, then the notices.
	/// </summary>
	public class PKT_HS2C_NOTICE_MSG
	{
		public List<W2NoticeData> m_noticeDatas = new List<W2NoticeData>();

		public PKT_HS2C_NOTICE_MSG()
		{
		}
		public PKT_HS2C_NOTICE_MSG( ref List<W2NoticeData> noticeDatas )
		{
			this.m_noticeDatas = noticeDatas;
		}

		/// <summary>
		/// Reads the fields in exactly the order Serialize writes them.
		/// </summary>
		public PKT_HS2C_NOTICE_MSG( ref PacketReader reader ) : this()
		{
			m_noticeDatas = new List<W2NoticeData>();
			UInt16 cnt0 = 0;
			reader.Read( out cnt0 );
			for( UInt16 i=0; i<cnt0; i++ ){
				W2NoticeData s = new W2NoticeData();
				s.UnSerialize( ref reader );
				m_noticeDatas.Add( s );
			}
		}

		public void Serialize( ref PacketWriter ar )
		{
			UInt16 arCnt0 = (UInt16)m_noticeDatas.Count;
			ar.Write( arCnt0 );
			for( UInt16 i=0; i<arCnt0; i++ ){
				W2NoticeData s = m_noticeDatas[i];
				s.Serialize( ref ar );
			}
		}
	}
}
