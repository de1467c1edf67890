/*
 * Packs a floor id and three int stat values into a packet and reads them back in the same order.
 * Since every field is a 32-bit int, the record always has the same width.
 */
using PelveVio;
using UnityEngine;

namespace TypeDefine
{
	public class W2GrowOptionData
	{
		public int m_floorID;
		public int m_itemStr;
		public int m_itemVit;
		public int m_itemInt;

		public virtual void Serialize(ref PacketWriter ar)
		{
			ar.Write(this.m_floorID);
			ar.Write(this.m_itemStr);
			ar.Write(this.m_itemVit);
			ar.Write(this.m_itemInt);
		}

		public virtual void UnSerialize(ref PacketReader reader)
		{
			reader.Read(out this.m_floorID);
			reader.Read(out this.m_itemStr);
			reader.Read(out this.m_itemVit);
			reader.Read(out this.m_itemInt);
		}
	}
}
