using PelveVio;
using UnityEngine;

namespace TypeDefine
{
	/// <summary>
	/// Serializes an int index, an int floor id, a long floor exp and an int honor requirement. The
	/// long in the middle means the record is not made up of uniform widths.
	/// </summary>
	public class W2LevelDungeonData
	{
		public int m_Index;
		public int m_floorId;
		public long m_floorExp;
		public int m_clearNeedHonor;

		public virtual void Serialize(ref PacketWriter ar)
		{
			ar.Write(this.m_Index);
			ar.Write(this.m_floorId);
			ar.Write(this.m_floorExp);
			ar.Write(this.m_clearNeedHonor);
		}

		public virtual void UnSerialize(ref PacketReader reader)
		{
			reader.Read(out this.m_Index);
			reader.Read(out this.m_floorId);
			reader.Read(out this.m_floorExp);
			reader.Read(out this.m_clearNeedHonor);
		}
	}
}
