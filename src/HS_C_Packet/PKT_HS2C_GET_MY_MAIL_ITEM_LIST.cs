using System;
using System.Collections.Generic;
using PelveVio;
using TypeDefine;

namespace HS_C_Packet
{
	/// <summary>
	/// Mail attachments (code 1502): a UInt16 count, then the records.
	/// </summary>
	public class PKT_HS2C_GET_MY_MAIL_ITEM_LIST
	{
		public const ushort ID = (ushort)HS_C_Protocol.HS2C_GET_MY_MAIL_ITEM_LIST;

		public List<W2MailItem> m_mailItemList = new List<W2MailItem>();

		public PKT_HS2C_GET_MY_MAIL_ITEM_LIST()
		{
		}
		public PKT_HS2C_GET_MY_MAIL_ITEM_LIST( ref List<W2MailItem> mailItemList )
		{
			this.m_mailItemList = mailItemList;
		}

		/// <summary>
		/// Reads the fields in exactly the order Serialize writes them.
		/// </summary>
		public PKT_HS2C_GET_MY_MAIL_ITEM_LIST( ref PacketReader reader ) : this()
		{
			m_mailItemList = new List<W2MailItem>();
			UInt16 cnt0 = 0;
			reader.Read( out cnt0 );
			for( UInt16 i=0; i<cnt0; i++ ){
				W2MailItem s = new W2MailItem();
				s.UnSerialize( ref reader );
				m_mailItemList.Add( s );
			}
		}

		public void Serialize( ref PacketWriter ar )
		{
			UInt16 arCnt0 = (UInt16)m_mailItemList.Count;
			ar.Write( arCnt0 );
			for( UInt16 i=0; i<arCnt0; i++ ){
				W2MailItem s = m_mailItemList[i];
				s.Serialize( ref ar );
			}
		}
	}
}
