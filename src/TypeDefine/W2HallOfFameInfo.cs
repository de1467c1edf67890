using PelveVio;
using UnityEngine;

namespace TypeDefine
{
	/// <summary>
	/// Sends a ulong account id, a name string and an int type index in that order, and reads them
	/// back the same way.
	/// </summary>
	public class W2HallOfFameInfo
	{
		public ulong m_accountId;
		public string m_name;
		public int m_typeIndex;

		public virtual void Serialize(ref PacketWriter ar)
		{
			ar.Write(this.m_accountId);
			ar.Write(this.m_name);
			ar.Write(this.m_typeIndex);
		}

		public virtual void UnSerialize(ref PacketReader reader)
		{
			reader.Read(out this.m_accountId);
			reader.Read(out this.m_name);
			reader.Read(out this.m_typeIndex);
		}
	}
}
