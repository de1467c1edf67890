/*
 * Holds one full item record: a nested W2SimpleItem, three int stats, a series of flag and slot
 * bytes, an int kill count and a variable-length option list. Serialize writes the base item
 * first, then the scalars, and the options last. UnSerialize mirrors that order exactly.
 * W2EquipItem wraps this record.
 */
using System.Collections.Generic;
using PelveVio;
using UnityEngine;

namespace TypeDefine
{
	public class W2Item
	{
		/// <summary>
		/// Created at construction because both methods call into it without a null check.
		/// </summary>
		public W2SimpleItem m_itemBase = new W2SimpleItem();
		public int m_itemPerformance;
		public int m_itemPerformance2;
		public int m_itemLevel;
		/// <summary>
		/// Declared before the byte fields but sent after all of them, so wire order differs from
		/// declaration order here.
		/// </summary>
		public List<ItemOption> m_options = new List<ItemOption>();
		public byte m_isLocked;
		public int m_killedMonsterCount;
		public byte m_isAncient;
		public byte m_presetIndex;
		public byte m_equipSlot;
		public byte m_runeSlot;
		public byte m_inTravelBag;
		public byte m_inItemBook;
		public byte m_costumeFlag;

		public virtual void Serialize(ref PacketWriter ar)
		{
			this.m_itemBase.Serialize(ref ar);
			ar.Write(this.m_itemPerformance);
			ar.Write(this.m_itemPerformance2);
			ar.Write(this.m_itemLevel);
			ar.Write(this.m_isLocked);
			ar.Write(this.m_killedMonsterCount);
			ar.Write(this.m_isAncient);
			ar.Write(this.m_presetIndex);
			ar.Write(this.m_equipSlot);
			ar.Write(this.m_runeSlot);
			ar.Write(this.m_inTravelBag);
			ar.Write(this.m_inItemBook);
			ar.Write(this.m_costumeFlag);
			// A ushort count prefix allows at most 65535 options. With two options the writer
			// emits 2 and then each option's own Serialize output in list order.
			ushort arrayCount = (ushort)this.m_options.Count;
			ar.Write(arrayCount);
			for (ushort i = 0; i < arrayCount; i = (ushort)(i + 1))
			{
				ItemOption member = this.m_options[(int)i];
				member.Serialize(ref ar);
			}
		}

		public virtual void UnSerialize(ref PacketReader reader)
		{
			this.m_itemBase.UnSerialize(ref reader);
			reader.Read(out this.m_itemPerformance);
			reader.Read(out this.m_itemPerformance2);
			reader.Read(out this.m_itemLevel);
			reader.Read(out this.m_isLocked);
			reader.Read(out this.m_killedMonsterCount);
			reader.Read(out this.m_isAncient);
			reader.Read(out this.m_presetIndex);
			reader.Read(out this.m_equipSlot);
			reader.Read(out this.m_runeSlot);
			reader.Read(out this.m_inTravelBag);
			reader.Read(out this.m_inItemBook);
			reader.Read(out this.m_costumeFlag);
			// The list is rebuilt on every read. Each option is a new ItemOption filled from the
			// reader, so a count of 0 yields an empty list.
			this.m_options = new List<ItemOption>();
			ushort arrayCount = 0;
			reader.Read(out arrayCount);
			for (ushort i = 0; i < arrayCount; i = (ushort)(i + 1))
			{
				ItemOption member = new ItemOption();
				member.UnSerialize(ref reader);
				this.m_options.Add(member);
			}
		}
	}
}
