using System;
using PelveVio;

namespace HS_C_Packet
{
	/// <summary>
	/// Asks for the new feature notices (code 1020).
	/// </summary>
	public class PKT_C2HS_NEW_FEATURE_MSG
	{
		public UInt32 m_taskId;

		public PKT_C2HS_NEW_FEATURE_MSG()
		{
		}
		public PKT_C2HS_NEW_FEATURE_MSG( ref UInt32 taskId )
		{
			this.m_taskId = taskId;
		}

		/// <summary>
		/// Reads the fields in exactly the order Serialize writes them.
		/// </summary>
		public PKT_C2HS_NEW_FEATURE_MSG( ref PacketReader reader ) : this()
		{
			reader.Read( out m_taskId );
		}

		public void Serialize( ref PacketWriter ar )
		{
			ar.Write( m_taskId );
		}
	}
}
