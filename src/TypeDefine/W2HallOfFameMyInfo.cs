using PelveVio;
using UnityEngine;

namespace TypeDefine
{
	/// <summary>
	/// Serializes a single int type index and nothing else.
	/// </summary>
	public class W2HallOfFameMyInfo
	{
		public int m_typeIndex;

		public virtual void Serialize(ref PacketWriter ar)
		{
			ar.Write(this.m_typeIndex);
		}

		public virtual void UnSerialize(ref PacketReader reader)
		{
			reader.Read(out this.m_typeIndex);
		}
	}
}
