/*
 * Reply holding a result byte, an Int64 point and an Int64 current experience, in that order on
 * both paths.
 */
using System;
using UnityEngine;
using PelveVio;

namespace HS_C_Packet 
{
	public class PKT_HS2C_LEAVE_TOWER
	{
		/// <summary>
		/// TIME_OVER is 3 here, one lower than in PKT_HS2C_ENTER_TOWER and
		/// PKT_HS2C_TOWER_BATTLE_INFO, where it is 4.
		/// </summary>
		public byte m_result;
		public Int64 m_point;
		public Int64 m_currExp;
		
		public enum Result : byte
		{
			SUCCESS											= 0,
			UNKNOWN_ERROR									= 1,
			DUPULICATE_PACKET								= 2,
			TIME_OVER										= 3,
		}
		
		public PKT_HS2C_LEAVE_TOWER()
		{
		}
		public PKT_HS2C_LEAVE_TOWER( ref Byte result, ref Int64 point, ref Int64 currExp )
		{
			this.m_result = result;
			this.m_point = point;
			this.m_currExp = currExp;
		}

		public PKT_HS2C_LEAVE_TOWER( ref PacketReader reader ) : this()
		{
			reader.Read( out m_result );
			reader.Read( out m_point );
			reader.Read( out m_currExp );
		}

		public void Serialize( ref PacketWriter ar )
		{
			ar.Write( m_result );
			ar.Write( m_point );
			ar.Write( m_currExp );
		}
	}
}
