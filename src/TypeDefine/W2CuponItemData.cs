/*
 * Carries one table row of seven values through a packet: an index, two int codes, two strings,
 * then an item index and count.
 */
using PelveVio;
using UnityEngine;

namespace TypeDefine
{
	public class W2CuponItemData
	{
		public int m_idx;
		public int m_cuponGroup;
		public int m_cuponType;
		public string m_type;
		public string m_class;
		public int m_itemIndex;
		public int m_itemCount;

		/// <summary>
		/// Fields go out in declaration order, and UnSerialize reads them in the same order, so a
		/// new field must be added at the same position in both methods.
		/// </summary>
		public virtual void Serialize(ref PacketWriter ar)
		{
			ar.Write(this.m_idx);
			ar.Write(this.m_cuponGroup);
			ar.Write(this.m_cuponType);
			ar.Write(this.m_type);
			ar.Write(this.m_class);
			ar.Write(this.m_itemIndex);
			ar.Write(this.m_itemCount);
		}

		public virtual void UnSerialize(ref PacketReader reader)
		{
			reader.Read(out this.m_idx);
			reader.Read(out this.m_cuponGroup);
			reader.Read(out this.m_cuponType);
			reader.Read(out this.m_type);
			reader.Read(out this.m_class);
			reader.Read(out this.m_itemIndex);
			reader.Read(out this.m_itemCount);
		}
	}
}
