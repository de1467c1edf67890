/*
 * Writes two int codes and then a string to a packet and reads them back in the same order; the
 * string's encoding on the wire is whatever PacketWriter and PacketReader use.
 */
using PelveVio;
using UnityEngine;

namespace TypeDefine
{
	public class W2CuponCheck
	{
		public int m_cuponGroup;
		public int m_cuponType;
		public string m_str;

		/// <summary>
		/// Serialize and UnSerialize must list the fields in matching order, since the reader has
		/// no field tags to realign by.
		/// </summary>
		public virtual void Serialize(ref PacketWriter ar)
		{
			ar.Write(this.m_cuponGroup);
			ar.Write(this.m_cuponType);
			ar.Write(this.m_str);
		}

		public virtual void UnSerialize(ref PacketReader reader)
		{
			reader.Read(out this.m_cuponGroup);
			reader.Read(out this.m_cuponType);
			reader.Read(out this.m_str);
		}
	}
}
