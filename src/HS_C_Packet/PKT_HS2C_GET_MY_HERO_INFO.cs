using System;
using PelveVio;
using TypeDefine;

namespace HS_C_Packet
{
	/// <summary>
	/// Own hero state sent after GET_MY_INFO (code 1002); the payload is one HeroInfo.
	/// </summary>
	public class PKT_HS2C_GET_MY_HERO_INFO
	{
		public HeroInfo m_heroInfo = new HeroInfo();

		public PKT_HS2C_GET_MY_HERO_INFO()
		{
		}
		public PKT_HS2C_GET_MY_HERO_INFO( ref HeroInfo heroInfo )
		{
			this.m_heroInfo = heroInfo;
		}

		/// <summary>
		/// Reads the fields in exactly the order Serialize writes them.
		/// </summary>
		public PKT_HS2C_GET_MY_HERO_INFO( ref PacketReader reader ) : this()
		{
			m_heroInfo.UnSerialize( ref reader );
		}

		public void Serialize( ref PacketWriter ar )
		{
			m_heroInfo.Serialize( ref ar );
		}
	}
}
