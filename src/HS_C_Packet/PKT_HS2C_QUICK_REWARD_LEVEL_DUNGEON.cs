/*
 * Reply holding a result byte, a dungeon index, an Int64 experience gain and an Int32 level-up
 * count, in that order on both paths.
 */
using System;
using UnityEngine;
using PelveVio;

namespace HS_C_Packet 
{
	public class PKT_HS2C_QUICK_REWARD_LEVEL_DUNGEON
	{
		/// <summary>
		/// The protocol number taken from HS_C_Protocol. It is a compile-time constant, and
		/// Serialize does not write it.
		/// </summary>
		public const ushort Id = (ushort)HS_C_Protocol.HS2C_QUICK_REWARD_LEVEL_DUNGEON;
		public byte m_result;
		public Int32 m_dungeonIndex;
		/// <summary>
		/// This is Int64, while the experience fields in the C2HS tower messages are Int32.
		/// </summary>
		public Int64 m_getExp;
		public Int32 m_levelUpCount;
		
		public enum Result : byte
		{
			SUCCESS											= 0,
			UNKNOWN_ERROR									= 1,
			DUPULICATE_PACKET								= 2,
		}
		
		public PKT_HS2C_QUICK_REWARD_LEVEL_DUNGEON()
		{
		}
		public PKT_HS2C_QUICK_REWARD_LEVEL_DUNGEON( ref Byte result, ref Int32 dungeonIndex, ref Int64 getExp, ref Int32 levelUpCount )
		{
			this.m_result = result;
			this.m_dungeonIndex = dungeonIndex;
			this.m_getExp = getExp;
			this.m_levelUpCount = levelUpCount;
		}

		public PKT_HS2C_QUICK_REWARD_LEVEL_DUNGEON( ref PacketReader reader ) : this()
		{
			reader.Read( out m_result );
			reader.Read( out m_dungeonIndex );
			reader.Read( out m_getExp );
			reader.Read( out m_levelUpCount );
		}

		public void Serialize( ref PacketWriter ar )
		{
			ar.Write( m_result );
			ar.Write( m_dungeonIndex );
			ar.Write( m_getExp );
			ar.Write( m_levelUpCount );
		}
	}
}
