/*
 * Message with a point and an experience value, both Int32. Unlike the other C2HS messages here it
 * has no task id, so its first field on the wire is the point.
 */
using System;
using UnityEngine;
using PelveVio;

namespace HS_C_Packet 
{
	public class PKT_C2HS_TOWER_BATTLE_INFO
	{
		public Int32 m_point;
		public Int32 m_getExp;

		public PKT_C2HS_TOWER_BATTLE_INFO()
		{
		}
		public PKT_C2HS_TOWER_BATTLE_INFO( ref Int32 point, ref Int32 getExp )
		{
			this.m_point = point;
			this.m_getExp = getExp;
		}

		public PKT_C2HS_TOWER_BATTLE_INFO( ref PacketReader reader ) : this()
		{
			reader.Read( out m_point );
			reader.Read( out m_getExp );
		}

		public void Serialize( ref PacketWriter ar )
		{
			ar.Write( m_point );
			ar.Write( m_getExp );
		}
	}
}
