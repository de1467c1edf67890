using System;
using PelveVio;

namespace HS_C_Packet
{
	/// <summary>
	/// Selects the equipment preset (code 1023).
	/// </summary>
	public class PKT_C2HS_SELECT_PRESET_INDEX
	{
		public UInt32 m_taskId;
		public Int32 m_presetIndex;

		public PKT_C2HS_SELECT_PRESET_INDEX()
		{
		}
		public PKT_C2HS_SELECT_PRESET_INDEX( ref UInt32 taskId, ref Int32 presetIndex )
		{
			this.m_taskId = taskId;
			this.m_presetIndex = presetIndex;
		}

		/// <summary>
		/// Reads the fields in exactly the order Serialize writes them.
		/// </summary>
		public PKT_C2HS_SELECT_PRESET_INDEX( ref PacketReader reader ) : this()
		{
			reader.Read( out m_taskId );
			reader.Read( out m_presetIndex );
		}

		public void Serialize( ref PacketWriter ar )
		{
			ar.Write( m_taskId );
			ar.Write( m_presetIndex );
		}
	}
}
