/*
 * Reply holding a result byte, then an Int64 current point and an Int64 current experience, in
 * that order on both paths.
 */
using System;
using UnityEngine;
using PelveVio;

namespace HS_C_Packet 
{
	public class PKT_HS2C_TOWER_BATTLE_INFO
	{
		public byte m_result;
		/// <summary>
		/// This is Int64 here, while PKT_C2HS_TOWER_BATTLE_INFO carries its point as Int32.
		/// </summary>
		public Int64 m_currPoint;
		public Int64 m_currExp;
		
		public enum Result : byte
		{
			SUCCESS											= 0,
			UNKNOWN_ERROR									= 1,
			DUPULICATE_PACKET								= 2,
			/// <summary>
			/// Values 3 and 4 match those in PKT_HS2C_ENTER_TOWER.
			/// </summary>
			ERROR_TICKET_COUNT								= 3,
			TIME_OVER										= 4,
		}
		
		public PKT_HS2C_TOWER_BATTLE_INFO()
		{
		}
		public PKT_HS2C_TOWER_BATTLE_INFO( ref Byte result, ref Int64 currPoint, ref Int64 currExp )
		{
			this.m_result = result;
			this.m_currPoint = currPoint;
			this.m_currExp = currExp;
		}

		public PKT_HS2C_TOWER_BATTLE_INFO( ref PacketReader reader ) : this()
		{
			reader.Read( out m_result );
			reader.Read( out m_currPoint );
			reader.Read( out m_currExp );
		}

		public void Serialize( ref PacketWriter ar )
		{
			ar.Write( m_result );
			ar.Write( m_currPoint );
			ar.Write( m_currExp );
		}
	}
}
