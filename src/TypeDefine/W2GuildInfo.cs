/*
 * Sends a guild summary of ids, four strings, a member count and a long action-point total, in one
 * fixed order for both writing and reading.
 */
using PelveVio;
using UnityEngine;

namespace TypeDefine
{
	public class W2GuildInfo
	{
		public ulong m_guildId;
		public string m_guildName;
		public ulong m_guildOwnerHeroId;
		public string m_OwnerName;
		public string m_description;
		public string m_notice;
		public int m_userCount;
		public long m_totalActionPoint;

		/// <summary>
		/// The four strings are interleaved with fixed-width fields, so where each later field
		/// starts depends on the string lengths before it. Reordering any one line in only one of
		/// the two methods breaks every field that follows.
		/// </summary>
		public virtual void Serialize(ref PacketWriter ar)
		{
			ar.Write(this.m_guildId);
			ar.Write(this.m_guildName);
			ar.Write(this.m_guildOwnerHeroId);
			ar.Write(this.m_OwnerName);
			ar.Write(this.m_description);
			ar.Write(this.m_notice);
			ar.Write(this.m_userCount);
			ar.Write(this.m_totalActionPoint);
		}

		public virtual void UnSerialize(ref PacketReader reader)
		{
			reader.Read(out this.m_guildId);
			reader.Read(out this.m_guildName);
			reader.Read(out this.m_guildOwnerHeroId);
			reader.Read(out this.m_OwnerName);
			reader.Read(out this.m_description);
			reader.Read(out this.m_notice);
			reader.Read(out this.m_userCount);
			reader.Read(out this.m_totalActionPoint);
		}
	}
}
