using System;
using System.Collections.Generic;
using PelveVio;
using TypeDefine;

namespace HS_C_Packet
{
	/// <summary>
	/// The user's own buffs (code 1009): a UInt16 count, then the records. GET_USER_BUFF_LIST_END
	/// follows.
	/// </summary>
	public class PKT_HS2C_GET_USER_BUFF_LIST
	{
		public List<W2BuffInfo> m_buffInfos = new List<W2BuffInfo>();

		public PKT_HS2C_GET_USER_BUFF_LIST()
		{
		}
		public PKT_HS2C_GET_USER_BUFF_LIST( ref List<W2BuffInfo> buffInfos )
		{
			this.m_buffInfos = buffInfos;
		}

		/// <summary>
		/// Reads the fields in exactly the order Serialize writes them.
		/// </summary>
		public PKT_HS2C_GET_USER_BUFF_LIST( ref PacketReader reader ) : this()
		{
			m_buffInfos = new List<W2BuffInfo>();
			UInt16 cnt0 = 0;
			reader.Read( out cnt0 );
			for( UInt16 i=0; i<cnt0; i++ ){
				W2BuffInfo s = new W2BuffInfo();
				s.UnSerialize( ref reader );
				m_buffInfos.Add( s );
			}
		}

		public void Serialize( ref PacketWriter ar )
		{
			UInt16 arCnt0 = (UInt16)m_buffInfos.Count;
			ar.Write( arCnt0 );
			for( UInt16 i=0; i<arCnt0; i++ ){
				W2BuffInfo s = m_buffInfos[i];
				s.Serialize( ref ar );
			}
		}
	}
}
