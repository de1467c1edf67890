/*
 * Wraps a full W2Item together with two int positions. The nested item's own fields come first on
 * the wire, followed by the preset and slot indexes.
 */
using PelveVio;
using UnityEngine;

namespace TypeDefine
{
	public class W2EquipItem
	{
		/// <summary>
		/// Created up front because both methods call straight into it; setting it to null would
		/// make either call throw.
		/// </summary>
		public W2Item m_item = new W2Item();
		public int m_presetIndex;
		public int m_slotIndex;

		public virtual void Serialize(ref PacketWriter ar)
		{
			this.m_item.Serialize(ref ar);
			ar.Write(this.m_presetIndex);
			ar.Write(this.m_slotIndex);
		}

		public virtual void UnSerialize(ref PacketReader reader)
		{
			this.m_item.UnSerialize(ref reader);
			reader.Read(out this.m_presetIndex);
			reader.Read(out this.m_slotIndex);
		}
	}
}
