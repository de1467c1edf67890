using System;
using System.Collections.Generic;
using PelveVio;

namespace HS_C_Packet
{
	/// <summary>
	/// New feature notices (code 1021): a UInt16 count, then the notices (title and text each).
	/// NEW_FEATURE_MSG_END follows.
	/// </summary>
	public class PKT_HS2C_NEW_FEATURE_MSG
	{
		public List<KNoticeInfoManager.NewFeature> m_newFeature = new List<KNoticeInfoManager.NewFeature>();

		public PKT_HS2C_NEW_FEATURE_MSG()
		{
		}
		public PKT_HS2C_NEW_FEATURE_MSG( ref List<KNoticeInfoManager.NewFeature> newFeature )
		{
			this.m_newFeature = newFeature;
		}

		/// <summary>
		/// Reads the fields in exactly the order Serialize writes them.
		/// </summary>
		public PKT_HS2C_NEW_FEATURE_MSG( ref PacketReader reader ) : this()
		{
			m_newFeature = new List<KNoticeInfoManager.NewFeature>();
			UInt16 cnt0 = 0;
			reader.Read( out cnt0 );
			for( UInt16 i=0; i<cnt0; i++ ){
				KNoticeInfoManager.NewFeature s = new KNoticeInfoManager.NewFeature();
				s.UnSerialize( ref reader );
				m_newFeature.Add( s );
			}
		}

		public void Serialize( ref PacketWriter ar )
		{
			UInt16 arCnt0 = (UInt16)m_newFeature.Count;
			ar.Write( arCnt0 );
			for( UInt16 i=0; i<arCnt0; i++ ){
				KNoticeInfoManager.NewFeature s = m_newFeature[i];
				s.Serialize( ref ar );
			}
		}
	}
}
