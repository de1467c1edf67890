using System;
using System.Collections.Generic;
using PelveVio;
using TypeDefine;

namespace HS_C_Packet
{
	/// <summary>
	/// Owned items (code 1005): a UInt16 count, then the records.
	/// </summary>
	public class PKT_HS2C_GET_MY_ITEMS
	{
		public List<W2Item> m_items = new List<W2Item>();

		public PKT_HS2C_GET_MY_ITEMS()
		{
		}
		public PKT_HS2C_GET_MY_ITEMS( ref List<W2Item> items )
		{
			this.m_items = items;
		}

		/// <summary>
		/// Reads the fields in exactly the order Serialize writes them.
		/// </summary>
		public PKT_HS2C_GET_MY_ITEMS( ref PacketReader reader ) : this()
		{
			m_items = new List<W2Item>();
			UInt16 cnt0 = 0;
			reader.Read( out cnt0 );
			for( UInt16 i=0; i<cnt0; i++ ){
				W2Item s = new W2Item();
				s.UnSerialize( ref reader );
				m_items.Add( s );
			}
		}

		public void Serialize( ref PacketWriter ar )
		{
			UInt16 arCnt0 = (UInt16)m_items.Count;
			ar.Write( arCnt0 );
			for( UInt16 i=0; i<arCnt0; i++ ){
				W2Item s = m_items[i];
				s.Serialize( ref ar );
			}
		}
	}
}
