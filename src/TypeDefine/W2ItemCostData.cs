using PelveVio;
using UnityEngine;

namespace TypeDefine
{
	/// <summary>
	/// Serializes an int index, two strings and an int unit cost, and reads them back in the same
	/// order; the cost follows both strings.
	/// </summary>
	public class W2ItemCostData
	{
		public int m_idx;
		public string m_type;
		public string m_class;
		public int m_unitCost;

		public virtual void Serialize(ref PacketWriter ar)
		{
			ar.Write(this.m_idx);
			ar.Write(this.m_type);
			ar.Write(this.m_class);
			ar.Write(this.m_unitCost);
		}

		public virtual void UnSerialize(ref PacketReader reader)
		{
			reader.Read(out this.m_idx);
			reader.Read(out this.m_type);
			reader.Read(out this.m_class);
			reader.Read(out this.m_unitCost);
		}
	}
}
