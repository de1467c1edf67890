using System;
using PelveVio;

namespace HS_C_Packet
{
	/// <summary>
	/// Receives every mail (code 1507).
	/// </summary>
	public class PKT_C2HS_READ_ALL_MAIL
	{
		public UInt32 m_taskId;

		public PKT_C2HS_READ_ALL_MAIL()
		{
		}
		public PKT_C2HS_READ_ALL_MAIL( ref UInt32 taskId )
		{
			this.m_taskId = taskId;
		}

		/// <summary>
		/// Reads the fields in exactly the order Serialize writes them.
		/// </summary>
		public PKT_C2HS_READ_ALL_MAIL( ref PacketReader reader ) : this()
		{
			reader.Read( out m_taskId );
		}

		public void Serialize( ref PacketWriter ar )
		{
			ar.Write( m_taskId );
		}
	}
}
