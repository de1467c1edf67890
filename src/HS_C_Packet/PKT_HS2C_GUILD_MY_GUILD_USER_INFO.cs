/*
 * Message listing guild user infos, sent as a UInt16 count followed by each entry's own serialized
 * form. The reader constructor rebuilds the list with a new object for each entry.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using PelveVio;

namespace HS_C_Packet 
{
	public class PKT_HS2C_GUILD_MY_GUILD_USER_INFO
	{
		public List<TypeDefine.W2GuildUserInfo> m_userInfos = new System.Collections.Generic.List<TypeDefine.W2GuildUserInfo>();

		public PKT_HS2C_GUILD_MY_GUILD_USER_INFO()
		{
		}
		public PKT_HS2C_GUILD_MY_GUILD_USER_INFO( ref List<TypeDefine.W2GuildUserInfo> userInfos )
		{
			// Shares the caller's list rather than copying it.
			this.m_userInfos = userInfos;
		}

		public PKT_HS2C_GUILD_MY_GUILD_USER_INFO( ref PacketReader reader ) : this()
		{
			m_userInfos = new System.Collections.Generic.List<TypeDefine.W2GuildUserInfo>();
			UInt16 m_userInfosCount = 0;
			reader.Read( out m_userInfosCount );
			for(UInt16 i = 0; i < m_userInfosCount; ++i )
			{
				TypeDefine.W2GuildUserInfo tempClassData = new TypeDefine.W2GuildUserInfo();
				tempClassData.UnSerialize(ref reader);
				m_userInfos.Add(tempClassData);
			}
		}

		public void Serialize( ref PacketWriter ar )
		{
			// A list of 70000 entries would cast to a count of 4464, and only the first 4464
			// entries would be written.
			UInt16 m_userInfosCount = (UInt16)m_userInfos.Count;
			ar.Write( m_userInfosCount );
			for(UInt16 i = 0; i < m_userInfosCount; ++i)
			{
				TypeDefine.W2GuildUserInfo tempClassData = m_userInfos[i];
				tempClassData.Serialize(ref ar);
			}
		}
	}
}
