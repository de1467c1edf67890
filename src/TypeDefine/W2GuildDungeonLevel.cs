/*
 * Moves a dungeon level and an int drop range (min, then max) through a packet in that order. No
 * check here enforces that min is at most max.
 */
using PelveVio;
using UnityEngine;

namespace TypeDefine
{
	public class W2GuildDungeonLevel
	{
		public int m_dungeonLevel;
		public int m_dropMin;
		public int m_dropMax;

		public virtual void Serialize(ref PacketWriter ar)
		{
			ar.Write(this.m_dungeonLevel);
			ar.Write(this.m_dropMin);
			ar.Write(this.m_dropMax);
		}

		public virtual void UnSerialize(ref PacketReader reader)
		{
			reader.Read(out this.m_dungeonLevel);
			reader.Read(out this.m_dropMin);
			reader.Read(out this.m_dropMax);
		}
	}
}
