/*
 * Serializes three int values (index, item index, item count) and reads them back in the same
 * order; every field is fixed width.
 */
using PelveVio;
using UnityEngine;

namespace TypeDefine
{
	public class W2EventAttendData
	{
		public int m_index;
		public int m_itemIndex;
		public int m_itemCount;

		public virtual void Serialize(ref PacketWriter ar)
		{
			ar.Write(this.m_index);
			ar.Write(this.m_itemIndex);
			ar.Write(this.m_itemCount);
		}

		public virtual void UnSerialize(ref PacketReader reader)
		{
			reader.Read(out this.m_index);
			reader.Read(out this.m_itemIndex);
			reader.Read(out this.m_itemCount);
		}
	}
}
