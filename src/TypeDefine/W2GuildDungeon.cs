/*
 * Sends a guild dungeon record: a ulong guild id, two uint codes and an int point total, followed
 * by the nested W2InstanceWorldInfo.
 */
using PelveVio;
using UnityEngine;

namespace TypeDefine
{
	public class W2GuildDungeon
	{
		public ulong m_guildId;
		public uint m_dungeonType;
		public uint m_dungeonStatus;
		public int m_dungeonPoint;
		/// <summary>
		/// Both methods hand the same writer or reader to this nested object after the four scalar
		/// fields, so its six fields sit at the end of the record.
		/// </summary>
		public W2InstanceWorldInfo m_instanceInfo = new W2InstanceWorldInfo();

		public virtual void Serialize(ref PacketWriter ar)
		{
			ar.Write(this.m_guildId);
			ar.Write(this.m_dungeonType);
			ar.Write(this.m_dungeonStatus);
			ar.Write(this.m_dungeonPoint);
			this.m_instanceInfo.Serialize(ref ar);
		}

		public virtual void UnSerialize(ref PacketReader reader)
		{
			reader.Read(out this.m_guildId);
			reader.Read(out this.m_dungeonType);
			reader.Read(out this.m_dungeonStatus);
			reader.Read(out this.m_dungeonPoint);
			this.m_instanceInfo.UnSerialize(ref reader);
		}
	}
}
