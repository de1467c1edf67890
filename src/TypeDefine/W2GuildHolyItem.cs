/*
 * Writes a ulong guild id, an int piece type and a ulong accumulated count, and reads them back in
 * that order; the int sits between the two 64-bit values.
 */
using PelveVio;
using UnityEngine;

namespace TypeDefine
{
	public class W2GuildHolyItem
	{
		public ulong m_guildId;
		public int m_pieceType;
		public ulong m_accumPieceCount;

		public virtual void Serialize(ref PacketWriter ar)
		{
			ar.Write(this.m_guildId);
			ar.Write(this.m_pieceType);
			ar.Write(this.m_accumPieceCount);
		}

		public virtual void UnSerialize(ref PacketReader reader)
		{
			reader.Read(out this.m_guildId);
			reader.Read(out this.m_pieceType);
			reader.Read(out this.m_accumPieceCount);
		}
	}
}
