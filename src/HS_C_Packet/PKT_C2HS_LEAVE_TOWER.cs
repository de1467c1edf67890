/*
 * Message with a task id, an Int64 point value and an Int32 experience value, written and read in
 * that order.
 */
using System;
using UnityEngine;
using PelveVio;

namespace HS_C_Packet 
{
	public class PKT_C2HS_LEAVE_TOWER
	{
		public UInt32 m_taskId;
		/// <summary>
		/// This is Int64 here, while PKT_C2HS_TOWER_BATTLE_INFO carries its point as Int32.
		/// </summary>
		public Int64 m_point;
		public Int32 m_getExp;

		public PKT_C2HS_LEAVE_TOWER()
		{
		}
		public PKT_C2HS_LEAVE_TOWER( ref UInt32 taskId, ref Int64 point, ref Int32 getExp )
		{
			this.m_taskId = taskId;
			this.m_point = point;
			this.m_getExp = getExp;
		}

		public PKT_C2HS_LEAVE_TOWER( ref PacketReader reader ) : this()
		{
			reader.Read( out m_taskId );
			reader.Read( out m_point );
			reader.Read( out m_getExp );
		}

		public void Serialize( ref PacketWriter ar )
		{
			ar.Write( m_taskId );
			ar.Write( m_point );
			ar.Write( m_getExp );
		}
	}
}
