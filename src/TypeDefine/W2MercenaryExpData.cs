using PelveVio;
using UnityEngine;

namespace TypeDefine
{
	/// <summary>
	/// Pairs an int index with an int soul stone count and writes and reads them in that order.
	/// </summary>
	public class W2MercenaryExpData
	{
		public int m_idx;
		public int m_soulStoneCount;

		public virtual void Serialize(ref PacketWriter ar)
		{
			ar.Write(this.m_idx);
			ar.Write(this.m_soulStoneCount);
		}

		public virtual void UnSerialize(ref PacketReader reader)
		{
			reader.Read(out this.m_idx);
			reader.Read(out this.m_soulStoneCount);
		}
	}
}
