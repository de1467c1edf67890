/*
 * Message listing guild holy items. Serialize writes a UInt16 count and then each item through its
 * own Serialize. The reader constructor reads the count, builds that many new items and fills each
 * one with UnSerialize from the same reader.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using PelveVio;

namespace HS_C_Packet 
{
	public class PKT_HS2C_GUILD_HOLY_ITEM_INFO
	{
		public List<TypeDefine.W2GuildHolyItem> m_guildHolyItems = new System.Collections.Generic.List<TypeDefine.W2GuildHolyItem>();

		public PKT_HS2C_GUILD_HOLY_ITEM_INFO()
		{
		}
		public PKT_HS2C_GUILD_HOLY_ITEM_INFO( ref List<TypeDefine.W2GuildHolyItem> guildHolyItems )
		{
			this.m_guildHolyItems = guildHolyItems;
		}

		public PKT_HS2C_GUILD_HOLY_ITEM_INFO( ref PacketReader reader ) : this()
		{
			m_guildHolyItems = new System.Collections.Generic.List<TypeDefine.W2GuildHolyItem>();
			UInt16 m_guildHolyItemsCount = 0;
			reader.Read( out m_guildHolyItemsCount );
			for(UInt16 i = 0; i < m_guildHolyItemsCount; ++i )
			{
				TypeDefine.W2GuildHolyItem tempClassData = new TypeDefine.W2GuildHolyItem();
				tempClassData.UnSerialize(ref reader);
				m_guildHolyItems.Add(tempClassData);
			}
		}

		public void Serialize( ref PacketWriter ar )
		{
			// Cast to UInt16, so at most 65535 items are written; the loop uses the cast count,
			// which keeps the written count and the item records in step.
			UInt16 m_guildHolyItemsCount = (UInt16)m_guildHolyItems.Count;
			ar.Write( m_guildHolyItemsCount );
			for(UInt16 i = 0; i < m_guildHolyItemsCount; ++i)
			{
				TypeDefine.W2GuildHolyItem tempClassData = m_guildHolyItems[i];
				tempClassData.Serialize(ref ar);
			}
		}
	}
}
