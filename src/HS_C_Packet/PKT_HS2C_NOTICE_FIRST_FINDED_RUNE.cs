/*
 * Message with no result byte, carrying an Int32 buff index and a UInt64 mail id, written and read
 * in that order.
 */
using System;
using UnityEngine;
using PelveVio;

namespace HS_C_Packet 
{
	public class PKT_HS2C_NOTICE_FIRST_FINDED_RUNE
	{
		public Int32 m_buffIndex;
		public UInt64 m_mailId;

		public PKT_HS2C_NOTICE_FIRST_FINDED_RUNE()
		{
		}
		public PKT_HS2C_NOTICE_FIRST_FINDED_RUNE( ref Int32 buffIndex, ref UInt64 mailId )
		{
			this.m_buffIndex = buffIndex;
			this.m_mailId = mailId;
		}

		public PKT_HS2C_NOTICE_FIRST_FINDED_RUNE( ref PacketReader reader ) : this()
		{
			reader.Read( out m_buffIndex );
			reader.Read( out m_mailId );
		}

		public void Serialize( ref PacketWriter ar )
		{
			ar.Write( m_buffIndex );
			ar.Write( m_mailId );
		}
	}
}
