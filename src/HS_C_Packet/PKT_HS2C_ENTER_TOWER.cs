/*
 * Reply holding a result byte, an Int64 start point and an Int32 remaining ticket count, in that
 * order on both paths.
 */
using System;
using UnityEngine;
using PelveVio;

namespace HS_C_Packet 
{
	public class PKT_HS2C_ENTER_TOWER
	{
		/// <summary>
		/// Read it as a Result value. TIME_OVER is 4 here but 3 in PKT_HS2C_LEAVE_TOWER, so each
		/// class's own enum must be used to decode it.
		/// </summary>
		public byte m_result;
		public Int64 m_startPoint;
		public Int32 m_remainTicketCount;
		
		public enum Result : byte
		{
			SUCCESS											= 0,
			UNKNOWN_ERROR									= 1,
			DUPULICATE_PACKET								= 2,
			ERROR_TICKET_COUNT								= 3,
			TIME_OVER										= 4,
		}
		
		public PKT_HS2C_ENTER_TOWER()
		{
		}
		public PKT_HS2C_ENTER_TOWER( ref Byte result, ref Int64 startPoint, ref Int32 remainTicketCount )
		{
			this.m_result = result;
			this.m_startPoint = startPoint;
			this.m_remainTicketCount = remainTicketCount;
		}

		public PKT_HS2C_ENTER_TOWER( ref PacketReader reader ) : this()
		{
			reader.Read( out m_result );
			reader.Read( out m_startPoint );
			reader.Read( out m_remainTicketCount );
		}

		public void Serialize( ref PacketWriter ar )
		{
			ar.Write( m_result );
			ar.Write( m_startPoint );
			ar.Write( m_remainTicketCount );
		}
	}
}
