using PelveVio;
using UnityEngine;

namespace TypeDefine
{
	/// <summary>
	/// Sends a ulong mail id, a ulong mail item id and a uint unit index, and reads them back in
	/// the same order; all three are fixed width.
	/// </summary>
	public class W2MailMercenary
	{
		public ulong m_mailId;
		public ulong m_mailItemId;
		public uint m_unitIndex;

		public virtual void Serialize(ref PacketWriter ar)
		{
			ar.Write(this.m_mailId);
			ar.Write(this.m_mailItemId);
			ar.Write(this.m_unitIndex);
		}

		public virtual void UnSerialize(ref PacketReader reader)
		{
			reader.Read(out this.m_mailId);
			reader.Read(out this.m_mailItemId);
			reader.Read(out this.m_unitIndex);
		}
	}
}
