using PelveVio;
using UnityEngine;

namespace TypeDefine
{
	/// <summary>
	/// Moves a mercenary level and its two int costs, gold then soul stone, through a packet in
	/// that order.
	/// </summary>
	public class W2MercenaryGrowData
	{
		public int m_mercenaryLevel;
		public int m_needGold;
		public int m_needSoulStone;

		public virtual void Serialize(ref PacketWriter ar)
		{
			ar.Write(this.m_mercenaryLevel);
			ar.Write(this.m_needGold);
			ar.Write(this.m_needSoulStone);
		}

		public virtual void UnSerialize(ref PacketReader reader)
		{
			reader.Read(out this.m_mercenaryLevel);
			reader.Read(out this.m_needGold);
			reader.Read(out this.m_needSoulStone);
		}
	}
}
