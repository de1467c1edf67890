using System;
using System.Collections.Generic;
using PelveVio;
using TypeDefine;

namespace HS_C_Packet
{
	/// <summary>
	/// Collected item book entries (code 1011): a UInt16 count, then the records.
	/// </summary>
	public class PKT_HS2C_GET_HOLY_ITEM_LIST
	{
		public List<W2CollectedItemBookInfo> m_itemBook = new List<W2CollectedItemBookInfo>();

		public PKT_HS2C_GET_HOLY_ITEM_LIST()
		{
		}
		public PKT_HS2C_GET_HOLY_ITEM_LIST( ref List<W2CollectedItemBookInfo> itemBook )
		{
			this.m_itemBook = itemBook;
		}

		/// <summary>
		/// Reads the fields in exactly the order Serialize writes them.
		/// </summary>
		public PKT_HS2C_GET_HOLY_ITEM_LIST( ref PacketReader reader ) : this()
		{
			m_itemBook = new List<W2CollectedItemBookInfo>();
			UInt16 cnt0 = 0;
			reader.Read( out cnt0 );
			for( UInt16 i=0; i<cnt0; i++ ){
				W2CollectedItemBookInfo s = new W2CollectedItemBookInfo();
				s.UnSerialize( ref reader );
				m_itemBook.Add( s );
			}
		}

		public void Serialize( ref PacketWriter ar )
		{
			UInt16 arCnt0 = (UInt16)m_itemBook.Count;
			ar.Write( arCnt0 );
			for( UInt16 i=0; i<arCnt0; i++ ){
				W2CollectedItemBookInfo s = m_itemBook[i];
				s.Serialize( ref ar );
			}
		}
	}
}
