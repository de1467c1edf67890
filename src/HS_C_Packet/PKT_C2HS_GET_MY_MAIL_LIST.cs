using System;
using PelveVio;

namespace HS_C_Packet
{
	/// <summary>
	/// Asks for the mail list (code 1500).
	/// </summary>
	public class PKT_C2HS_GET_MY_MAIL_LIST
	{
		public UInt32 m_taskId;

		public PKT_C2HS_GET_MY_MAIL_LIST()
		{
		}
		public PKT_C2HS_GET_MY_MAIL_LIST( ref UInt32 taskId )
		{
			this.m_taskId = taskId;
		}

		/// <summary>
		/// Reads the fields in exactly the order Serialize writes them.
		/// </summary>
		public PKT_C2HS_GET_MY_MAIL_LIST( ref PacketReader reader ) : this()
		{
			reader.Read( out m_taskId );
		}

		public void Serialize( ref PacketWriter ar )
		{
			ar.Write( m_taskId );
		}
	}
}
