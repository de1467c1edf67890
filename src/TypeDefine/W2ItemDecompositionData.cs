using PelveVio;
using UnityEngine;

namespace TypeDefine
{
	/// <summary>
	/// Carries an index, two strings, an item index and an int min/max pair through a packet.
	/// Serialize and UnSerialize use one order, and nothing here checks that min is at most max.
	/// </summary>
	public class W2ItemDecompositionData
	{
		public int m_idx;
		public string m_type;
		public string m_class;
		public int m_itemIndex;
		public int m_min;
		public int m_max;

		public virtual void Serialize(ref PacketWriter ar)
		{
			ar.Write(this.m_idx);
			ar.Write(this.m_type);
			ar.Write(this.m_class);
			ar.Write(this.m_itemIndex);
			ar.Write(this.m_min);
			ar.Write(this.m_max);
		}

		public virtual void UnSerialize(ref PacketReader reader)
		{
			reader.Read(out this.m_idx);
			reader.Read(out this.m_type);
			reader.Read(out this.m_class);
			reader.Read(out this.m_itemIndex);
			reader.Read(out this.m_min);
			reader.Read(out this.m_max);
		}
	}
}
