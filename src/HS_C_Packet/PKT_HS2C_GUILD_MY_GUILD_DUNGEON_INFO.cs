/*
 * Wraps one guild dungeon object and hands both writing and reading to its own Serialize and
 * UnSerialize.
 */
using UnityEngine;
using PelveVio;

namespace HS_C_Packet 
{
	public class PKT_HS2C_GUILD_MY_GUILD_DUNGEON_INFO
	{
		public TypeDefine.W2GuildDungeon m_dungeonInfo = new TypeDefine.W2GuildDungeon();

		public PKT_HS2C_GUILD_MY_GUILD_DUNGEON_INFO()
		{
		}
		public PKT_HS2C_GUILD_MY_GUILD_DUNGEON_INFO( ref TypeDefine.W2GuildDungeon dungeonInfo )
		{
			this.m_dungeonInfo = dungeonInfo;
		}

		public PKT_HS2C_GUILD_MY_GUILD_DUNGEON_INFO( ref PacketReader reader ) : this()
		{
			// Fills the object the field initializer already created, so no new instance is made
			// here.
			m_dungeonInfo.UnSerialize(ref reader);
		}

		public void Serialize( ref PacketWriter ar )
		{
			m_dungeonInfo.Serialize(ref ar);
		}
	}
}
