using PelveVio;
using UnityEngine;

namespace TypeDefine
{
	/// <summary>
	/// Serializes one mercenary instance: a ulong id, a uint unit index, a nickname string, an int
	/// level and an int equip slot, read back in the same order. The equip slot here is an int,
	/// unlike the byte used in W2Item.
	/// </summary>
	public class W2MercenaryInfo
	{
		public ulong m_mercenaryId;
		public uint m_unitIndex;
		public string m_nickName;
		public int m_level;
		public int m_equipSlot;

		public virtual void Serialize(ref PacketWriter ar)
		{
			ar.Write(this.m_mercenaryId);
			ar.Write(this.m_unitIndex);
			ar.Write(this.m_nickName);
			ar.Write(this.m_level);
			ar.Write(this.m_equipSlot);
		}

		public virtual void UnSerialize(ref PacketReader reader)
		{
			reader.Read(out this.m_mercenaryId);
			reader.Read(out this.m_unitIndex);
			reader.Read(out this.m_nickName);
			reader.Read(out this.m_level);
			reader.Read(out this.m_equipSlot);
		}
	}
}
