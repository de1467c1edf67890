/*
 * Describes one instance world: a ulong id, a uint type, three strings and an int
 * remaining-seconds value. W2GuildDungeon embeds it as the tail of its own record.
 */
using PelveVio;
using UnityEngine;

namespace TypeDefine
{
	public class W2InstanceWorldInfo
	{
		public ulong m_instanceWorldId;
		public uint m_instanceWorldType;
		public string m_ownerUser;
		/// <summary>
		/// Both times stay as strings as received; only m_remainSec is numeric, so nothing here
		/// derives one value from another.
		/// </summary>
		public string m_createdTime;
		public string m_endTime;
		public int m_remainSec;

		public virtual void Serialize(ref PacketWriter ar)
		{
			ar.Write(this.m_instanceWorldId);
			ar.Write(this.m_instanceWorldType);
			ar.Write(this.m_ownerUser);
			ar.Write(this.m_createdTime);
			ar.Write(this.m_endTime);
			ar.Write(this.m_remainSec);
		}

		public virtual void UnSerialize(ref PacketReader reader)
		{
			reader.Read(out this.m_instanceWorldId);
			reader.Read(out this.m_instanceWorldType);
			reader.Read(out this.m_ownerUser);
			reader.Read(out this.m_createdTime);
			reader.Read(out this.m_endTime);
			reader.Read(out this.m_remainSec);
		}
	}
}
