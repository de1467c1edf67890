using System;
using PelveVio;

namespace HS_C_Packet
{
	/// <summary>
	/// Asks for the account, hero, items and the rest of the login state (code 1000).
	/// </summary>
	public class PKT_C2HS_GET_MY_INFO
	{
		public UInt32 m_taskId;

		public PKT_C2HS_GET_MY_INFO()
		{
		}
		public PKT_C2HS_GET_MY_INFO( ref UInt32 taskId )
		{
			this.m_taskId = taskId;
		}

		/// <summary>
		/// Reads the fields in exactly the order Serialize writes them.
		/// </summary>
		public PKT_C2HS_GET_MY_INFO( ref PacketReader reader ) : this()
		{
			reader.Read( out m_taskId );
		}

		public void Serialize( ref PacketWriter ar )
		{
			ar.Write( m_taskId );
		}
	}
}
