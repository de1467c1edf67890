using System;
using System.Collections.Generic;
using PelveVio;
using TypeDefine;

namespace HS_C_Packet
{
	/// <summary>
	/// Mail list (code 1501): a UInt16 count, then the mails with their items.
	/// </summary>
	public class PKT_HS2C_GET_MY_MAIL_LIST
	{
		public const ushort ID = (ushort)HS_C_Protocol.HS2C_GET_MY_MAIL_LIST;

		public List<W2MailInfo> m_mailList = new List<W2MailInfo>();

		public PKT_HS2C_GET_MY_MAIL_LIST()
		{
		}
		public PKT_HS2C_GET_MY_MAIL_LIST( ref List<W2MailInfo> mailList )
		{
			this.m_mailList = mailList;
		}

		/// <summary>
		/// Reads the fields in exactly the order Serialize writes them.
		/// </summary>
		public PKT_HS2C_GET_MY_MAIL_LIST( ref PacketReader reader ) : this()
		{
			m_mailList = new List<W2MailInfo>();
			UInt16 cnt0 = 0;
			reader.Read( out cnt0 );
			for( UInt16 i=0; i<cnt0; i++ ){
				W2MailInfo s = new W2MailInfo();
				s.UnSerialize( ref reader );
				m_mailList.Add( s );
			}
		}

		public void Serialize( ref PacketWriter ar )
		{
			UInt16 arCnt0 = (UInt16)m_mailList.Count;
			ar.Write( arCnt0 );
			for( UInt16 i=0; i<arCnt0; i++ ){
				W2MailInfo s = m_mailList[i];
				s.Serialize( ref ar );
			}
		}
	}
}
