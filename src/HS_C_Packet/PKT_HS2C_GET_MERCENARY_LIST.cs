using System;
using System.Collections.Generic;
using PelveVio;
using TypeDefine;

namespace HS_C_Packet
{
	/// <summary>
	/// Owned mercenaries (code 1003): a UInt16 count, then the records.
	/// </summary>
	public class PKT_HS2C_GET_MERCENARY_LIST
	{
		public List<W2MercenaryInfo> m_mercenaryList = new List<W2MercenaryInfo>();

		public PKT_HS2C_GET_MERCENARY_LIST()
		{
		}
		public PKT_HS2C_GET_MERCENARY_LIST( ref List<W2MercenaryInfo> mercenaryList )
		{
			this.m_mercenaryList = mercenaryList;
		}

		/// <summary>
		/// Reads the fields in exactly the order Serialize writes them.
		/// </summary>
		public PKT_HS2C_GET_MERCENARY_LIST( ref PacketReader reader ) : this()
		{
			m_mercenaryList = new List<W2MercenaryInfo>();
			UInt16 cnt0 = 0;
			reader.Read( out cnt0 );
			for( UInt16 i=0; i<cnt0; i++ ){
				W2MercenaryInfo s = new W2MercenaryInfo();
				s.UnSerialize( ref reader );
				m_mercenaryList.Add( s );
			}
		}

		public void Serialize( ref PacketWriter ar )
		{
			UInt16 arCnt0 = (UInt16)m_mercenaryList.Count;
			ar.Write( arCnt0 );
			for( UInt16 i=0; i<arCnt0; i++ ){
				W2MercenaryInfo s = m_mercenaryList[i];
				s.Serialize( ref ar );
			}
		}
	}
}
