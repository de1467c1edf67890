/*
 * Message naming a rune page and a list of rune indexes. Serialize writes the task id, the page
 * index, a UInt16 count and then that many Int32 values, and the reader constructor reads the same
 * layout back.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using PelveVio;

namespace HS_C_Packet 
{
	public class PKT_C2HS_COMBINATION_RUNE
	{
		public UInt32 m_taskId;
		public Int32 m_runePageIndex;
		public List<Int32> m_runeIndexs = new System.Collections.Generic.List<Int32>();

		public PKT_C2HS_COMBINATION_RUNE()
		{
		}
		public PKT_C2HS_COMBINATION_RUNE( ref UInt32 taskId, ref Int32 runePageIndex, ref List<Int32> runeIndexs )
		{
			this.m_taskId = taskId;
			this.m_runePageIndex = runePageIndex;
			this.m_runeIndexs = runeIndexs;
		}

		public PKT_C2HS_COMBINATION_RUNE( ref PacketReader reader ) : this()
		{
			reader.Read( out m_taskId );
			reader.Read( out m_runePageIndex );
			m_runeIndexs = new System.Collections.Generic.List<Int32>();
			UInt16 m_runeIndexsCount = 0;
			reader.Read( out m_runeIndexsCount );
			for(UInt16 i = 0; i < m_runeIndexsCount; ++i )
			{
				Int32 temp;
				reader.Read( out temp );
				m_runeIndexs.Add(temp);
			}
		}

		public void Serialize( ref PacketWriter ar )
		{
			ar.Write( m_taskId );
			ar.Write( m_runePageIndex );
			// The count is cast to UInt16 and the loop uses the cast value, so the count and the
			// entries written always agree; a list of 70000 would send 4464.
			UInt16 m_runeIndexsCount = (UInt16)m_runeIndexs.Count;
			ar.Write( m_runeIndexsCount );
			for(UInt16 i = 0; i < m_runeIndexsCount; ++i)
			{
				ar.Write( m_runeIndexs[i] );
			}
		}
	}
}
