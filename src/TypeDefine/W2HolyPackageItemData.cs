using PelveVio;
using UnityEngine;

namespace TypeDefine
{
	/// <summary>
	/// Moves an int index, a name string and an int package index through a packet in that order,
	/// and reads them back the same way.
	/// </summary>
	public class W2HolyPackageItemData
	{
		public int m_idx;
		public string m_name;
		public int m_packageIndex;

		public virtual void Serialize(ref PacketWriter ar)
		{
			ar.Write(this.m_idx);
			ar.Write(this.m_name);
			ar.Write(this.m_packageIndex);
		}

		public virtual void UnSerialize(ref PacketReader reader)
		{
			reader.Read(out this.m_idx);
			reader.Read(out this.m_name);
			reader.Read(out this.m_packageIndex);
		}
	}
}
