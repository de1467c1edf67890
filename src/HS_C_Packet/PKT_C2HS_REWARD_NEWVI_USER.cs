using System;
using PelveVio;

namespace HS_C_Packet
{
	/// <summary>
	/// Asks for the newcomer reward (code 506).
	/// </summary>
	public class PKT_C2HS_REWARD_NEWVI_USER
	{
		public UInt32 m_taskId;

		public PKT_C2HS_REWARD_NEWVI_USER()
		{
		}
		public PKT_C2HS_REWARD_NEWVI_USER( ref UInt32 taskId )
		{
			this.m_taskId = taskId;
		}

		/// <summary>
		/// Reads the fields in exactly the order Serialize writes them.
		/// </summary>
		public PKT_C2HS_REWARD_NEWVI_USER( ref PacketReader reader ) : this()
		{
			reader.Read( out m_taskId );
		}

		public void Serialize( ref PacketWriter ar )
		{
			ar.Write( m_taskId );
		}
	}
}
