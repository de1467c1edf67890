/*
 * Moves an int index, a name string, an int item index and an int option index through a packet,
 * in that order for both writing and reading.
 */
using PelveVio;
using UnityEngine;

namespace TypeDefine
{
	public class W2ItemBookData
	{
		public int m_idx;
		public string m_name;
		public int m_itemIndex;
		public int m_optionIndex;

		public virtual void Serialize(ref PacketWriter ar)
		{
			ar.Write(this.m_idx);
			ar.Write(this.m_name);
			ar.Write(this.m_itemIndex);
			ar.Write(this.m_optionIndex);
		}

		public virtual void UnSerialize(ref PacketReader reader)
		{
			reader.Read(out this.m_idx);
			reader.Read(out this.m_name);
			reader.Read(out this.m_itemIndex);
			reader.Read(out this.m_optionIndex);
		}
	}
}
