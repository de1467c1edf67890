using System;
using PelveVio;

namespace HS_C_Packet
{
	/// <summary>
	/// Reply to the first hero creation (code 505): 0 ok, 3 the nickname is refused.
	/// </summary>
	public class PKT_HS2C_INIT_NEW_VI
	{
		public Byte m_result;

		public PKT_HS2C_INIT_NEW_VI()
		{
		}
		public PKT_HS2C_INIT_NEW_VI( ref Byte result )
		{
			this.m_result = result;
		}

		/// <summary>
		/// Reads the fields in exactly the order Serialize writes them.
		/// </summary>
		public PKT_HS2C_INIT_NEW_VI( ref PacketReader reader ) : this()
		{
			reader.Read( out m_result );
		}

		public void Serialize( ref PacketWriter ar )
		{
			ar.Write( m_result );
		}
	}
}
