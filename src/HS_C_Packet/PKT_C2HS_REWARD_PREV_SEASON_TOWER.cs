/*
 * Message holding only a task id, written as one UInt32 by Serialize and read back by the reader
 * constructor.
 */
using System;
using UnityEngine;
using PelveVio;

namespace HS_C_Packet 
{
	public class PKT_C2HS_REWARD_PREV_SEASON_TOWER
	{
		public UInt32 m_taskId;

		public PKT_C2HS_REWARD_PREV_SEASON_TOWER()
		{
		}
		public PKT_C2HS_REWARD_PREV_SEASON_TOWER( ref UInt32 taskId )
		{
			this.m_taskId = taskId;
		}

		public PKT_C2HS_REWARD_PREV_SEASON_TOWER( ref PacketReader reader ) : this()
		{
			reader.Read( out m_taskId );
		}

		public void Serialize( ref PacketWriter ar )
		{
			ar.Write( m_taskId );
		}
	}
}
