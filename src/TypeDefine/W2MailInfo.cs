/*
 * Sends a mail header of a ulong id, an int title index and three strings, followed by a
 * count-prefixed list of W2SimpleItem entries.
 */
using System.Collections.Generic;
using PelveVio;
using UnityEngine;

namespace TypeDefine
{
	public class W2MailInfo
	{
		public ulong m_mailId;
		public int m_titleIndex;
		public string m_mailTitle;
		public string m_sender;
		public string m_createdTime;
		public List<W2SimpleItem> m_item = new List<W2SimpleItem>();

		public virtual void Serialize(ref PacketWriter ar)
		{
			ar.Write(this.m_mailId);
			ar.Write(this.m_titleIndex);
			ar.Write(this.m_mailTitle);
			ar.Write(this.m_sender);
			ar.Write(this.m_createdTime);
			// The count is sent as a ushort, so at most 65535 items fit. For three items the
			// writer emits 3 and then each item's serialized fields in order.
			ushort arrayCount = (ushort)this.m_item.Count;
			ar.Write(arrayCount);
			for (ushort i = 0; i < arrayCount; i = (ushort)(i + 1))
			{
				W2SimpleItem member = this.m_item[(int)i];
				member.Serialize(ref ar);
			}
		}

		public virtual void UnSerialize(ref PacketReader reader)
		{
			reader.Read(out this.m_mailId);
			reader.Read(out this.m_titleIndex);
			reader.Read(out this.m_mailTitle);
			reader.Read(out this.m_sender);
			reader.Read(out this.m_createdTime);
			// A new list replaces any earlier contents. Each entry is freshly constructed and
			// filled from the reader, so items read before are never reused.
			this.m_item = new List<W2SimpleItem>();
			ushort arrayCount = 0;
			reader.Read(out arrayCount);
			for (ushort i = 0; i < arrayCount; i = (ushort)(i + 1))
			{
				W2SimpleItem member = new W2SimpleItem();
				member.UnSerialize(ref reader);
				this.m_item.Add(member);
			}
		}
	}
}
