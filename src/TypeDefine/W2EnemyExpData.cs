/*
 * Pairs an int floor id with a long exp value, writing the int before the long and reading them
 * back the same way.
 */
using PelveVio;
using UnityEngine;

namespace TypeDefine
{
	public class W2EnemyExpData
	{
		public int m_floorID;
		public long m_exp;

		public virtual void Serialize(ref PacketWriter ar)
		{
			ar.Write(this.m_floorID);
			ar.Write(this.m_exp);
		}

		public virtual void UnSerialize(ref PacketReader reader)
		{
			reader.Read(out this.m_floorID);
			reader.Read(out this.m_exp);
		}
	}
}
