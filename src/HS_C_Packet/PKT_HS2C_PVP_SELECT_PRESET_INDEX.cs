/*
 * Reply holding a result byte and two Int32 preset indexes, written and read in the order result,
 * first index, second index. A change to either path must be made to the other.
 */
using System;
using PelveVio;
using UnityEngine;

namespace HS_C_Packet
{
	public class PKT_HS2C_PVP_SELECT_PRESET_INDEX
	{
		/// <summary>
		/// Codes 3 and 4, NOT_HAVE_PRESET and CURRENT_PRESET, belong only to this reply; 0 is
		/// SUCCESS.
		/// </summary>
		public byte m_result;
		public Int32 m_selectedPvPPresetIndex1;
		public Int32 m_selectedPvPPresetIndex2;

		public enum Result : byte
		{
			SUCCESS                                               = 0,
			UNKNOWN_ERROR                                         = 1,
			DUPULICATE_PACKET                                     = 2,
			NOT_HAVE_PRESET                                       = 3,
			CURRENT_PRESET                                        = 4,
		}
		
		public PKT_HS2C_PVP_SELECT_PRESET_INDEX()
		{
		}
		/// <summary>
		/// Both indexes are stored as given; nothing in this class checks them against the result
		/// code.
		/// </summary>
		public PKT_HS2C_PVP_SELECT_PRESET_INDEX( ref Byte result, ref Int32 selectedPvPPresetIndex1, ref Int32 selectedPvPPresetIndex2 )
		{
			this.m_result = result;
			this.m_selectedPvPPresetIndex1 = selectedPvPPresetIndex1;
			this.m_selectedPvPPresetIndex2 = selectedPvPPresetIndex2;
		}

		public PKT_HS2C_PVP_SELECT_PRESET_INDEX( ref PacketReader reader ) : this()
		{
			reader.Read( out m_result );
			reader.Read( out m_selectedPvPPresetIndex1 );
			reader.Read( out m_selectedPvPPresetIndex2 );
		}

		public void Serialize( ref PacketWriter ar )
		{
			ar.Write( m_result );
			ar.Write( m_selectedPvPPresetIndex1 );
			ar.Write( m_selectedPvPPresetIndex2 );
		}
	}
}
