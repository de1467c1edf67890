/*
 * Packs an enchant level and its two int cost counts into a packet and unpacks them in the same
 * order: level first, then gold, then stone.
 */
using PelveVio;
using UnityEngine;

namespace TypeDefine
{
	public class W2EnchantCostData
	{
		public int m_enchantLevel;
		public int m_CountEnchantGold;
		public int m_CountEnchantStone;

		public virtual void Serialize(ref PacketWriter ar)
		{
			ar.Write(this.m_enchantLevel);
			ar.Write(this.m_CountEnchantGold);
			ar.Write(this.m_CountEnchantStone);
		}

		public virtual void UnSerialize(ref PacketReader reader)
		{
			reader.Read(out this.m_enchantLevel);
			reader.Read(out this.m_CountEnchantGold);
			reader.Read(out this.m_CountEnchantStone);
		}
	}
}
