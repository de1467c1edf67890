using PelveVio;
using UnityEngine;

namespace TypeDefine
{
	/// <summary>
	/// Carries an int index, a type string, an int group index and an int target count. Serialize
	/// writes them in that order, and UnSerialize reads them back in the same order.
	/// </summary>
	public class W2HallOfFameData
	{
		public int m_idx;
		public string m_type;
		public int m_typeGroupIndex;
		public int m_targetCount;

		public virtual void Serialize(ref PacketWriter ar)
		{
			ar.Write(this.m_idx);
			ar.Write(this.m_type);
			ar.Write(this.m_typeGroupIndex);
			ar.Write(this.m_targetCount);
		}

		public virtual void UnSerialize(ref PacketReader reader)
		{
			reader.Read(out this.m_idx);
			reader.Read(out this.m_type);
			reader.Read(out this.m_typeGroupIndex);
			reader.Read(out this.m_targetCount);
		}
	}
}
