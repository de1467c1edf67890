/*
 * Pairs a ulong id with an int entered count and serializes them in that order.
 */
using PelveVio;
using UnityEngine;

namespace TypeDefine
{
	public class W2InstanceWorldEnteredInfo
	{
		public ulong m_dragonWorldEnteredID;
		public int m_enteredCount;

		public virtual void Serialize(ref PacketWriter ar)
		{
			ar.Write(this.m_dragonWorldEnteredID);
			ar.Write(this.m_enteredCount);
		}

		public virtual void UnSerialize(ref PacketReader reader)
		{
			reader.Read(out this.m_dragonWorldEnteredID);
			reader.Read(out this.m_enteredCount);
		}
	}
}
