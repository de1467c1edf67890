/*
 * Writes an int player level followed by a nested HeroStatus, and reads them in that same order.
 * The status object exists from construction, so both calls can use it directly.
 */
using PelveVio;
using UnityEngine;

namespace TypeDefine
{
	public class W2HeroGrowData
	{
		public int m_playerLevel;
		public HeroStatus m_statusInfo = new HeroStatus();

		public virtual void Serialize(ref PacketWriter ar)
		{
			ar.Write(this.m_playerLevel);
			this.m_statusInfo.Serialize(ref ar);
		}

		public virtual void UnSerialize(ref PacketReader reader)
		{
			reader.Read(out this.m_playerLevel);
			this.m_statusInfo.UnSerialize(ref reader);
		}
	}
}
