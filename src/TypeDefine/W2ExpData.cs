/*
 * Pairs an int player level with a long exp value and writes and reads them in that order.
 */
using PelveVio;
using UnityEngine;

namespace TypeDefine
{
	public class W2ExpData
	{
		public int m_playerLevel;
		public long m_exp;

		public virtual void Serialize(ref PacketWriter ar)
		{
			ar.Write(this.m_playerLevel);
			ar.Write(this.m_exp);
		}

		public virtual void UnSerialize(ref PacketReader reader)
		{
			reader.Read(out this.m_playerLevel);
			reader.Read(out this.m_exp);
		}
	}
}
