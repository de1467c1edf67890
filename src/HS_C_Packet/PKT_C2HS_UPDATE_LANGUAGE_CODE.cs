using System;
using PelveVio;

namespace HS_C_Packet
{
	/// <summary>
	/// Stores the chosen language code (code 513).
	/// </summary>
	public class PKT_C2HS_UPDATE_LANGUAGE_CODE
	{
		public UInt32 m_taskId;
		public Int32 m_languageCode;

		public PKT_C2HS_UPDATE_LANGUAGE_CODE()
		{
		}
		public PKT_C2HS_UPDATE_LANGUAGE_CODE( ref UInt32 taskId, ref Int32 languageCode )
		{
			this.m_taskId = taskId;
			this.m_languageCode = languageCode;
		}

		/// <summary>
		/// Reads the fields in exactly the order Serialize writes them.
		/// </summary>
		public PKT_C2HS_UPDATE_LANGUAGE_CODE( ref PacketReader reader ) : this()
		{
			reader.Read( out m_taskId );
			reader.Read( out m_languageCode );
		}

		public void Serialize( ref PacketWriter ar )
		{
			ar.Write( m_taskId );
			ar.Write( m_languageCode );
		}
	}
}
