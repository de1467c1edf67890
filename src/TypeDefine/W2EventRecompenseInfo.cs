/*
 * Moves a ulong event id, an int day index and a received-time string through a packet in that
 * order. The time stays a plain string and is not parsed here.
 */
using PelveVio;
using UnityEngine;

namespace TypeDefine
{
	public class W2EventRecompenseInfo
	{
		public ulong m_eventId;
		public int m_dayIndex;
		public string m_recvTime;

		public virtual void Serialize(ref PacketWriter ar)
		{
			ar.Write(this.m_eventId);
			ar.Write(this.m_dayIndex);
			ar.Write(this.m_recvTime);
		}

		public virtual void UnSerialize(ref PacketReader reader)
		{
			reader.Read(out this.m_eventId);
			reader.Read(out this.m_dayIndex);
			reader.Read(out this.m_recvTime);
		}
	}
}
