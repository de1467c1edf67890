using PelveVio;
using UnityEngine;

namespace TypeDefine
{
	/// <summary>
	/// Moves one hero row through a packet: an int index, a name string, four int stats, an int
	/// weapon value and an int bag slot count.
	/// </summary>
	public class W2HeroData
	{
		public int m_idx;
		public string m_name;
		public int m_str;
		public int m_vit;
		public int m_dex;
		public int m_int;
		public int m_weapon;
		public int m_travelBagSlotCount;

		/// <summary>
		/// The name is the only variable-length field, so it alone sets where each of the six ints
		/// after it falls in the packet.
		/// </summary>
		public virtual void Serialize(ref PacketWriter ar)
		{
			ar.Write(this.m_idx);
			ar.Write(this.m_name);
			ar.Write(this.m_str);
			ar.Write(this.m_vit);
			ar.Write(this.m_dex);
			ar.Write(this.m_int);
			ar.Write(this.m_weapon);
			ar.Write(this.m_travelBagSlotCount);
		}

		public virtual void UnSerialize(ref PacketReader reader)
		{
			reader.Read(out this.m_idx);
			reader.Read(out this.m_name);
			reader.Read(out this.m_str);
			reader.Read(out this.m_vit);
			reader.Read(out this.m_dex);
			reader.Read(out this.m_int);
			reader.Read(out this.m_weapon);
			reader.Read(out this.m_travelBagSlotCount);
		}
	}
}
