using System;
using PelveVio;

namespace HS_C_Packet
{
	/// <summary>
	/// Reply to a preset selection (code 1024): result, then the preset index now selected.
	/// </summary>
	public class PKT_HS2C_SELECT_PRESET_INDEX
	{
		public const ushort Id = (ushort)HS_C_Protocol.HS2C_SELECT_PRESET_INDEX;

		public Byte m_result;
		public Int32 m_presetIndex;

		/// <summary>
		/// Codes carried in m_result as a single byte; the numeric values are on the wire.
		/// </summary>
		public enum Result : byte
		{
			SUCCESS = 0,
			UNKNOWN_ERROR = 1,
			DUPULICATE_PACKET = 2,
			NOT_HAVE_PRESET = 3,
			CURRENT_PRESET = 4,
		}

		public PKT_HS2C_SELECT_PRESET_INDEX()
		{
		}
		public PKT_HS2C_SELECT_PRESET_INDEX( ref Byte result, ref Int32 presetIndex )
		{
			this.m_result = result;
			this.m_presetIndex = presetIndex;
		}

		/// <summary>
		/// Reads the fields in exactly the order Serialize writes them.
		/// </summary>
		public PKT_HS2C_SELECT_PRESET_INDEX( ref PacketReader reader ) : this()
		{
			reader.Read( out m_result );
			reader.Read( out m_presetIndex );
		}

		public void Serialize( ref PacketWriter ar )
		{
			ar.Write( m_result );
			ar.Write( m_presetIndex );
		}
	}
}
