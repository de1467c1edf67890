using System;
using System.Collections.Generic;
using PelveVio;
using TypeDefine;

namespace HS_C_Packet
{
	/// <summary>
	/// First finders of the runewords (code 1012): a UInt16 count, then the records.
	/// </summary>
	public class PKT_HS2C_GET_RUNE_FINDER_LIST
	{
		public List<W2RuneFinderInfo> m_finderInfos = new List<W2RuneFinderInfo>();

		public PKT_HS2C_GET_RUNE_FINDER_LIST()
		{
		}
		public PKT_HS2C_GET_RUNE_FINDER_LIST( ref List<W2RuneFinderInfo> finderInfos )
		{
			this.m_finderInfos = finderInfos;
		}

		/// <summary>
		/// Reads the fields in exactly the order Serialize writes them.
		/// </summary>
		public PKT_HS2C_GET_RUNE_FINDER_LIST( ref PacketReader reader ) : this()
		{
			m_finderInfos = new List<W2RuneFinderInfo>();
			UInt16 cnt0 = 0;
			reader.Read( out cnt0 );
			for( UInt16 i=0; i<cnt0; i++ ){
				W2RuneFinderInfo s = new W2RuneFinderInfo();
				s.UnSerialize( ref reader );
				m_finderInfos.Add( s );
			}
		}

		public void Serialize( ref PacketWriter ar )
		{
			UInt16 arCnt0 = (UInt16)m_finderInfos.Count;
			ar.Write( arCnt0 );
			for( UInt16 i=0; i<arCnt0; i++ ){
				W2RuneFinderInfo s = m_finderInfos[i];
				s.Serialize( ref ar );
			}
		}
	}
}
