using PelveVio;
using UnityEngine;

namespace TypeDefine
{
	/// <summary>
	/// Pairs a ulong mail id and a ulong mail item id with one nested W2SimpleItem, which is
	/// written and read after the two ids.
	/// </summary>
	public class W2MailItem
	{
		public ulong m_mailId;
		public ulong m_mailItemId;
		public W2SimpleItem m_item = new W2SimpleItem();

		public virtual void Serialize(ref PacketWriter ar)
		{
			ar.Write(this.m_mailId);
			ar.Write(this.m_mailItemId);
			this.m_item.Serialize(ref ar);
		}

		public virtual void UnSerialize(ref PacketReader reader)
		{
			reader.Read(out this.m_mailId);
			reader.Read(out this.m_mailItemId);
			this.m_item.UnSerialize(ref reader);
		}
	}
}
