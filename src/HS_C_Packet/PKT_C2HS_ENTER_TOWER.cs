/*
 * Message holding only a task id; Serialize writes that one UInt32 and the reader constructor
 * reads it back.
 */
using System;
using UnityEngine;
using PelveVio;

namespace HS_C_Packet 
{
	public class PKT_C2HS_ENTER_TOWER
	{
		public UInt32 m_taskId;

		public PKT_C2HS_ENTER_TOWER()
		{
		}
		public PKT_C2HS_ENTER_TOWER( ref UInt32 taskId )
		{
			this.m_taskId = taskId;
		}

		public PKT_C2HS_ENTER_TOWER( ref PacketReader reader ) : this()
		{
			reader.Read( out m_taskId );
		}

		public void Serialize( ref PacketWriter ar )
		{
			ar.Write( m_taskId );
		}
	}
}
