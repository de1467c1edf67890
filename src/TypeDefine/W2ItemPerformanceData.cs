/*
 * Writes a floor id and three int performance values (armor, accessary, weapon) and reads them
 * back in that same sequence.
 */
using PelveVio;
using UnityEngine;

namespace TypeDefine
{
	public class W2ItemPerformanceData
	{
		public int m_floorID;
		public int m_armor;
		public int m_accessary;
		public int m_weapon;

		public virtual void Serialize(ref PacketWriter ar)
		{
			ar.Write(this.m_floorID);
			ar.Write(this.m_armor);
			ar.Write(this.m_accessary);
			ar.Write(this.m_weapon);
		}

		public virtual void UnSerialize(ref PacketReader reader)
		{
			reader.Read(out this.m_floorID);
			reader.Read(out this.m_armor);
			reader.Read(out this.m_accessary);
			reader.Read(out this.m_weapon);
		}
	}
}
