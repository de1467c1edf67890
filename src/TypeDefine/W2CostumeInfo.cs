/*
 * Moves three costume values through a packet in one fixed order: the ulong id, then the int
 * index, then the single byte slot, with UnSerialize reading them back in that same sequence.
 */
using PelveVio;
using UnityEngine;

namespace TypeDefine
{
	public class W2CostumeInfo
	{
		public ulong m_costumeID;
		public int m_costumeIndex;
		public byte m_equipSlot;

		public virtual void Serialize(ref PacketWriter ar)
		{
			ar.Write(this.m_costumeID);
			ar.Write(this.m_costumeIndex);
			ar.Write(this.m_equipSlot);
		}

		public virtual void UnSerialize(ref PacketReader reader)
		{
			reader.Read(out this.m_costumeID);
			reader.Read(out this.m_costumeIndex);
			reader.Read(out this.m_equipSlot);
		}
	}
}
