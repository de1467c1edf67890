using PelveVio;
using UnityEngine;

namespace TypeDefine
{
	/// <summary>
	/// Carries one mercenary row: an int index, a name string, a uint soul stone index, an int
	/// count and an int flag. The name is the only variable-length field, so it sets where the
	/// later fields fall.
	/// </summary>
	public class W2MercenaryData
	{
		public int m_idx;
		public string m_name;
		public uint m_soulStoneIndex;
		public int m_soulStoneCount;
		public int m_isBattlePet;

		public virtual void Serialize(ref PacketWriter ar)
		{
			ar.Write(this.m_idx);
			ar.Write(this.m_name);
			ar.Write(this.m_soulStoneIndex);
			ar.Write(this.m_soulStoneCount);
			ar.Write(this.m_isBattlePet);
		}

		public virtual void UnSerialize(ref PacketReader reader)
		{
			reader.Read(out this.m_idx);
			reader.Read(out this.m_name);
			reader.Read(out this.m_soulStoneIndex);
			reader.Read(out this.m_soulStoneCount);
			reader.Read(out this.m_isBattlePet);
		}
	}
}
