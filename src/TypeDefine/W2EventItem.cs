/*
 * Sends a ulong event id and an int day index through a packet, followed by a nested W2SimpleItem,
 * and reads them back in that order.
 */
using PelveVio;
using UnityEngine;

namespace TypeDefine
{
	public class W2EventItem
	{
		public ulong m_eventId;
		public int m_dayIndex;
		/// <summary>
		/// Never null by default, since both methods call into this instance directly rather than
		/// creating one.
		/// </summary>
		public W2SimpleItem m_item = new W2SimpleItem();

		public virtual void Serialize(ref PacketWriter ar)
		{
			ar.Write(this.m_eventId);
			ar.Write(this.m_dayIndex);
			this.m_item.Serialize(ref ar);
		}

		public virtual void UnSerialize(ref PacketReader reader)
		{
			reader.Read(out this.m_eventId);
			reader.Read(out this.m_dayIndex);
			this.m_item.UnSerialize(ref reader);
		}
	}
}
