using System;
using System.Collections.Generic;
using PelveVio;
using TypeDefine;

namespace HS_C_Packet
{
	/// <summary>
	/// Recommended chat communities (code 2004): a UInt16 count, then the records.
	/// </summary>
	public class PKT_HS2C_GET_RECOMMEND_COMMUNITY
	{
		public List<W2CommunityInfo> m_communityInfos = new List<W2CommunityInfo>();

		public PKT_HS2C_GET_RECOMMEND_COMMUNITY()
		{
		}
		public PKT_HS2C_GET_RECOMMEND_COMMUNITY( ref List<W2CommunityInfo> communityInfos )
		{
			this.m_communityInfos = communityInfos;
		}

		/// <summary>
		/// Reads the fields in exactly the order Serialize writes them.
		/// </summary>
		public PKT_HS2C_GET_RECOMMEND_COMMUNITY( ref PacketReader reader ) : this()
		{
			m_communityInfos = new List<W2CommunityInfo>();
			UInt16 cnt0 = 0;
			reader.Read( out cnt0 );
			for( UInt16 i=0; i<cnt0; i++ ){
				W2CommunityInfo s = new W2CommunityInfo();
				s.UnSerialize( ref reader );
				m_communityInfos.Add( s );
			}
		}

		public void Serialize( ref PacketWriter ar )
		{
			UInt16 arCnt0 = (UInt16)m_communityInfos.Count;
			ar.Write( arCnt0 );
			for( UInt16 i=0; i<arCnt0; i++ ){
				W2CommunityInfo s = m_communityInfos[i];
				s.Serialize( ref ar );
			}
		}
	}
}
