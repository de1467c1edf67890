/*
 * Moves three currency amounts through a packet: gold as a long first, then diamond and mileage as
 * ints. UnSerialize reads them in that same order.
 */
using PelveVio;
using UnityEngine;

namespace TypeDefine
{
	public class W2Gem
	{
		public long m_gold;
		public int m_diamond;
		public int m_mileage;

		public virtual void Serialize(ref PacketWriter ar)
		{
			ar.Write(this.m_gold);
			ar.Write(this.m_diamond);
			ar.Write(this.m_mileage);
		}

		public virtual void UnSerialize(ref PacketReader reader)
		{
			reader.Read(out this.m_gold);
			reader.Read(out this.m_diamond);
			reader.Read(out this.m_mileage);
		}
	}
}
