using System.Collections.Generic;
using PelveVio;
using UnityEngine;

namespace TypeDefine
{
	/// <summary>
	/// Sends an index, a name and a list of int buff indexes, with the list prefixed by its entry
	/// count.
	/// </summary>
	public class W2HolyBuffData
	{
		public int m_idx;
		public string m_name;
		public List<int> m_buffIndex = new List<int>();

		public virtual void Serialize(ref PacketWriter ar)
		{
			ar.Write(this.m_idx);
			ar.Write(this.m_name);
			// The count goes out as a ushort, so the list can carry at most 65535 entries. For
			// example, with [4, 9] the writer emits 2, then 4, then 9.
			ushort arrayCount = (ushort)this.m_buffIndex.Count;
			ar.Write(arrayCount);
			for (ushort i = 0; i < arrayCount; i = (ushort)(i + 1))
			{
				int member = this.m_buffIndex[(int)i];
				ar.Write(member);
			}
		}

		public virtual void UnSerialize(ref PacketReader reader)
		{
			reader.Read(out this.m_idx);
			reader.Read(out this.m_name);
			// A fresh list replaces the old one, so entries from an earlier read never carry over.
			// A count of 0 leaves it empty.
			this.m_buffIndex = new List<int>();
			ushort arrayCount = 0;
			reader.Read(out arrayCount);
			for (ushort i = 0; i < arrayCount; i = (ushort)(i + 1))
			{
				int member;
				reader.Read(out member);
				this.m_buffIndex.Add(member);
			}
		}
	}
}
