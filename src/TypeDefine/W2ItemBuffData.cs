using PelveVio;
using UnityEngine;

namespace TypeDefine
{
	/// <summary>
	/// Carries seven int fields of one buff row: index, item index, two condition values, buff
	/// index and two time values.
	/// </summary>
	public class W2ItemBuffData
	{
		public int m_idx;
		public int m_ItemIndex;
		public int m_condition1;
		public int m_condition2;
		public int m_buffIndex;
		public int m_timeIndex;
		public int m_timeCount;

		/// <summary>
		/// Every field is a 32-bit int, so the record always occupies the same width, and only a
		/// matching field order keeps the values in their right slots.
		/// </summary>
		public virtual void Serialize(ref PacketWriter ar)
		{
			ar.Write(this.m_idx);
			ar.Write(this.m_ItemIndex);
			ar.Write(this.m_condition1);
			ar.Write(this.m_condition2);
			ar.Write(this.m_buffIndex);
			ar.Write(this.m_timeIndex);
			ar.Write(this.m_timeCount);
		}

		public virtual void UnSerialize(ref PacketReader reader)
		{
			reader.Read(out this.m_idx);
			reader.Read(out this.m_ItemIndex);
			reader.Read(out this.m_condition1);
			reader.Read(out this.m_condition2);
			reader.Read(out this.m_buffIndex);
			reader.Read(out this.m_timeIndex);
			reader.Read(out this.m_timeCount);
		}
	}
}
