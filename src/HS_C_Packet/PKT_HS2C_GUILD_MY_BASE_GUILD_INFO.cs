/*
 * Wraps one base guild info object and hands both writing and reading to that object's Serialize
 * and UnSerialize.
 */
using UnityEngine;
using PelveVio;

namespace HS_C_Packet 
{
	public class PKT_HS2C_GUILD_MY_BASE_GUILD_INFO
	{
		public TypeDefine.W2BaseGuildInfo m_guildInfo = new TypeDefine.W2BaseGuildInfo();

		public PKT_HS2C_GUILD_MY_BASE_GUILD_INFO()
		{
		}
		public PKT_HS2C_GUILD_MY_BASE_GUILD_INFO( ref TypeDefine.W2BaseGuildInfo guildInfo )
		{
			this.m_guildInfo = guildInfo;
		}

		public PKT_HS2C_GUILD_MY_BASE_GUILD_INFO( ref PacketReader reader ) : this()
		{
			// Decodes into the instance made by the field initializer.
			m_guildInfo.UnSerialize(ref reader);
		}

		public void Serialize( ref PacketWriter ar )
		{
			m_guildInfo.Serialize(ref ar);
		}
	}
}
