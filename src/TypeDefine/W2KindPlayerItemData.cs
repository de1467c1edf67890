/*
 * Moves an index, an int target-user value, two strings, and an item index and count through a
 * packet. Both strings sit in the middle, so the item fields come after two variable-length
 * values.
 */
using PelveVio;
using UnityEngine;

namespace TypeDefine
{
	public class W2KindPlayerItemData
	{
		public int m_idx;
		public int m_targetUser;
		public string m_type;
		public string m_class;
		public int m_itemIndex;
		public int m_itemCount;

		public virtual void Serialize(ref PacketWriter ar)
		{
			ar.Write(this.m_idx);
			ar.Write(this.m_targetUser);
			ar.Write(this.m_type);
			ar.Write(this.m_class);
			ar.Write(this.m_itemIndex);
			ar.Write(this.m_itemCount);
		}

		public virtual void UnSerialize(ref PacketReader reader)
		{
			reader.Read(out this.m_idx);
			reader.Read(out this.m_targetUser);
			reader.Read(out this.m_type);
			reader.Read(out this.m_class);
			reader.Read(out this.m_itemIndex);
			reader.Read(out this.m_itemCount);
		}
	}
}
