/*
 * Wraps one guild info object; Serialize and the reader constructor simply pass the writer or
 * reader through to that object.
 */
using UnityEngine;
using PelveVio;

namespace HS_C_Packet 
{
	public class PKT_HS2C_GUILD_MY_GUILD_INFO
	{
		public TypeDefine.W2GuildInfo m_guildInfo = new TypeDefine.W2GuildInfo();

		public PKT_HS2C_GUILD_MY_GUILD_INFO()
		{
		}
		public PKT_HS2C_GUILD_MY_GUILD_INFO( ref TypeDefine.W2GuildInfo guildInfo )
		{
			this.m_guildInfo = guildInfo;
		}

		public PKT_HS2C_GUILD_MY_GUILD_INFO( ref PacketReader reader ) : this()
		{
			m_guildInfo.UnSerialize(ref reader);
		}

		public void Serialize( ref PacketWriter ar )
		{
			m_guildInfo.Serialize(ref ar);
		}
	}
}
