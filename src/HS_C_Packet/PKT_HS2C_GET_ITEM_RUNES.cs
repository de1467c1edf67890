using System;
using System.Collections.Generic;
using PelveVio;
using TypeDefine;

namespace HS_C_Packet
{
	/// <summary>
	/// Rune counts (code 1006): a UInt16 count, then the records; a count of 0 removes the rune.
	/// </summary>
	public class PKT_HS2C_GET_ITEM_RUNES
	{
		public List<W2RuneElementInfo> m_items = new List<W2RuneElementInfo>();

		public PKT_HS2C_GET_ITEM_RUNES()
		{
		}
		public PKT_HS2C_GET_ITEM_RUNES( ref List<W2RuneElementInfo> items )
		{
			this.m_items = items;
		}

		/// <summary>
		/// Reads the fields in exactly the order Serialize writes them.
		/// </summary>
		public PKT_HS2C_GET_ITEM_RUNES( ref PacketReader reader ) : this()
		{
			m_items = new List<W2RuneElementInfo>();
			UInt16 cnt0 = 0;
			reader.Read( out cnt0 );
			for( UInt16 i=0; i<cnt0; i++ ){
				W2RuneElementInfo s = new W2RuneElementInfo();
				s.UnSerialize( ref reader );
				m_items.Add( s );
			}
		}

		public void Serialize( ref PacketWriter ar )
		{
			UInt16 arCnt0 = (UInt16)m_items.Count;
			ar.Write( arCnt0 );
			for( UInt16 i=0; i<arCnt0; i++ ){
				W2RuneElementInfo s = m_items[i];
				s.Serialize( ref ar );
			}
		}
	}
}
