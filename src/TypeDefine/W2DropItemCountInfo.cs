/*
 * Sends four int drop counters through a packet and reads them back in the same order.
 */
using PelveVio;
using UnityEngine;

namespace TypeDefine
{
	public class W2DropItemCountInfo
	{
		public int m_rareItemDropCount;
		public int m_legendItemDropCount;
		public int m_setItemDropCount;
		public int m_randomBoxDropCount;

		/// <summary>
		/// Each counter is written as a 32-bit int. A reader that took any of them at another width
		/// would shift every later field.
		/// </summary>
		public virtual void Serialize(ref PacketWriter ar)
		{
			ar.Write(this.m_rareItemDropCount);
			ar.Write(this.m_legendItemDropCount);
			ar.Write(this.m_setItemDropCount);
			ar.Write(this.m_randomBoxDropCount);
		}

		public virtual void UnSerialize(ref PacketReader reader)
		{
			reader.Read(out this.m_rareItemDropCount);
			reader.Read(out this.m_legendItemDropCount);
			reader.Read(out this.m_setItemDropCount);
			reader.Read(out this.m_randomBoxDropCount);
		}
	}
}
