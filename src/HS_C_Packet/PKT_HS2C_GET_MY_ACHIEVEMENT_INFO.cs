using System;
using System.Collections.Generic;
using PelveVio;
using TypeDefine;

namespace HS_C_Packet
{
	/// <summary>
	/// Achievement progress (code 1004): a UInt16 count, then the records.
	/// </summary>
	public class PKT_HS2C_GET_MY_ACHIEVEMENT_INFO
	{
		public List<W2AchievementInfo> m_achievementInfo = new List<W2AchievementInfo>();

		public PKT_HS2C_GET_MY_ACHIEVEMENT_INFO()
		{
		}
		public PKT_HS2C_GET_MY_ACHIEVEMENT_INFO( ref List<W2AchievementInfo> achievementInfo )
		{
			this.m_achievementInfo = achievementInfo;
		}

		/// <summary>
		/// Reads the fields in exactly the order Serialize writes them.
		/// </summary>
		public PKT_HS2C_GET_MY_ACHIEVEMENT_INFO( ref PacketReader reader ) : this()
		{
			m_achievementInfo = new List<W2AchievementInfo>();
			UInt16 cnt0 = 0;
			reader.Read( out cnt0 );
			for( UInt16 i=0; i<cnt0; i++ ){
				W2AchievementInfo s = new W2AchievementInfo();
				s.UnSerialize( ref reader );
				m_achievementInfo.Add( s );
			}
		}

		public void Serialize( ref PacketWriter ar )
		{
			UInt16 arCnt0 = (UInt16)m_achievementInfo.Count;
			ar.Write( arCnt0 );
			for( UInt16 i=0; i<arCnt0; i++ ){
				W2AchievementInfo s = m_achievementInfo[i];
				s.Serialize( ref ar );
			}
		}
	}
}
