/*
 * Moves one guild member's record, eleven values, through a packet. The ulong, int and string
 * fields are mixed, so the writer and reader must agree field by field.
 */
using PelveVio;
using UnityEngine;

namespace TypeDefine
{
	public class W2GuildUserInfo
	{
		public ulong m_heroId;
		public string m_userName;
		public int m_heroLevel;
		/// <summary>
		/// The time is kept as a string, as given; nothing here parses it.
		/// </summary>
		public string m_lastConnectdTime;
		public int m_belongToGuild;
		public int m_actionPoint;
		/// <summary>
		/// This accumulated value is a ulong, while m_currentDungeonPoint is an int, so the two are
		/// written at different widths.
		/// </summary>
		public ulong m_accumuateDungeonPoint;
		public int m_currentDungeonPoint;
		public ulong m_holyItemPoint;
		public ulong m_dungeonId;
		public int m_dungeonJoinCount;

		/// <summary>
		/// The order here, from heroId through dungeonJoinCount, is the record layout. UnSerialize
		/// repeats it line for line, and any change must be made in both places.
		/// </summary>
		public virtual void Serialize(ref PacketWriter ar)
		{
			ar.Write(this.m_heroId);
			ar.Write(this.m_userName);
			ar.Write(this.m_heroLevel);
			ar.Write(this.m_lastConnectdTime);
			ar.Write(this.m_belongToGuild);
			ar.Write(this.m_actionPoint);
			ar.Write(this.m_accumuateDungeonPoint);
			ar.Write(this.m_currentDungeonPoint);
			ar.Write(this.m_holyItemPoint);
			ar.Write(this.m_dungeonId);
			ar.Write(this.m_dungeonJoinCount);
		}

		public virtual void UnSerialize(ref PacketReader reader)
		{
			reader.Read(out this.m_heroId);
			reader.Read(out this.m_userName);
			reader.Read(out this.m_heroLevel);
			reader.Read(out this.m_lastConnectdTime);
			reader.Read(out this.m_belongToGuild);
			reader.Read(out this.m_actionPoint);
			reader.Read(out this.m_accumuateDungeonPoint);
			reader.Read(out this.m_currentDungeonPoint);
			reader.Read(out this.m_holyItemPoint);
			reader.Read(out this.m_dungeonId);
			reader.Read(out this.m_dungeonJoinCount);
		}
	}
}
