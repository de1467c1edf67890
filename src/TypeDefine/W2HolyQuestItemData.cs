using PelveVio;
using UnityEngine;

namespace TypeDefine
{
	/// <summary>
	/// Carries a quest-item row of an index, quest index, name, item index, a min/max level pair
	/// and an int flag. All but the name are fixed-width ints.
	/// </summary>
	public class W2HolyQuestItemData
	{
		public int m_idx;
		public int m_questIndex;
		public string m_name;
		public int m_itemIndex;
		public int m_minLevel;
		public int m_maxLevel;
		public int m_isAncient;

		/// <summary>
		/// The flag is sent as an int here, while W2Item sends its field of the same name as a
		/// byte, so the two are not interchangeable on the wire.
		/// </summary>
		public virtual void Serialize(ref PacketWriter ar)
		{
			ar.Write(this.m_idx);
			ar.Write(this.m_questIndex);
			ar.Write(this.m_name);
			ar.Write(this.m_itemIndex);
			ar.Write(this.m_minLevel);
			ar.Write(this.m_maxLevel);
			ar.Write(this.m_isAncient);
		}

		public virtual void UnSerialize(ref PacketReader reader)
		{
			reader.Read(out this.m_idx);
			reader.Read(out this.m_questIndex);
			reader.Read(out this.m_name);
			reader.Read(out this.m_itemIndex);
			reader.Read(out this.m_minLevel);
			reader.Read(out this.m_maxLevel);
			reader.Read(out this.m_isAncient);
		}
	}
}
