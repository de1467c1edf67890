/*
 * Message with a task id, a dungeon index and a count, sent in that order and read back the same
 * way.
 */
using System;
using UnityEngine;
using PelveVio;

namespace HS_C_Packet 
{
	public class PKT_C2HS_QUICK_REWARD_LEVEL_DUNGEON
	{
		public UInt32 m_taskId;
		public Int32 m_dungeonIndex;
		/// <summary>
		/// A signed Int32 with no bound applied in this class, so zero or negative values are
		/// written exactly as given.
		/// </summary>
		public Int32 m_count;

		public PKT_C2HS_QUICK_REWARD_LEVEL_DUNGEON()
		{
		}
		public PKT_C2HS_QUICK_REWARD_LEVEL_DUNGEON( ref UInt32 taskId, ref Int32 dungeonIndex, ref Int32 count )
		{
			this.m_taskId = taskId;
			this.m_dungeonIndex = dungeonIndex;
			this.m_count = count;
		}

		public PKT_C2HS_QUICK_REWARD_LEVEL_DUNGEON( ref PacketReader reader ) : this()
		{
			reader.Read( out m_taskId );
			reader.Read( out m_dungeonIndex );
			reader.Read( out m_count );
		}

		public void Serialize( ref PacketWriter ar )
		{
			ar.Write( m_taskId );
			ar.Write( m_dungeonIndex );
			ar.Write( m_count );
		}
	}
}
