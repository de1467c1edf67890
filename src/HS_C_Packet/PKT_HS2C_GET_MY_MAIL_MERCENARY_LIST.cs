using System;
using System.Collections.Generic;
using PelveVio;
using TypeDefine;

namespace HS_C_Packet
{
	/// <summary>
	/// Mercenaries attached to mails (code 1503): a UInt16 count, then the records.
	/// </summary>
	public class PKT_HS2C_GET_MY_MAIL_MERCENARY_LIST
	{
		public const ushort ID = (ushort)HS_C_Protocol.HS2C_GET_MY_MAIL_MERCENARY_LIST;

		public List<W2MailMercenary> m_mailMercenaryList = new List<W2MailMercenary>();

		public PKT_HS2C_GET_MY_MAIL_MERCENARY_LIST()
		{
		}
		public PKT_HS2C_GET_MY_MAIL_MERCENARY_LIST( ref List<W2MailMercenary> mailMercenaryList )
		{
			this.m_mailMercenaryList = mailMercenaryList;
		}

		/// <summary>
		/// Reads the fields in exactly the order Serialize writes them.
		/// </summary>
		public PKT_HS2C_GET_MY_MAIL_MERCENARY_LIST( ref PacketReader reader ) : this()
		{
			m_mailMercenaryList = new List<W2MailMercenary>();
			UInt16 cnt0 = 0;
			reader.Read( out cnt0 );
			for( UInt16 i=0; i<cnt0; i++ ){
				W2MailMercenary s = new W2MailMercenary();
				s.UnSerialize( ref reader );
				m_mailMercenaryList.Add( s );
			}
		}

		public void Serialize( ref PacketWriter ar )
		{
			UInt16 arCnt0 = (UInt16)m_mailMercenaryList.Count;
			ar.Write( arCnt0 );
			for( UInt16 i=0; i<arCnt0; i++ ){
				W2MailMercenary s = m_mailMercenaryList[i];
				s.Serialize( ref ar );
			}
		}
	}
}
