using System;
using PelveVio;

namespace HS_C_Packet
{
	/// <summary>
	/// Push (code 508) that the client takes without reading anything; the body is empty.
	/// </summary>
	public class PKT_HS2C_REWARD_RECOMMANDER
	{

		public PKT_HS2C_REWARD_RECOMMANDER()
		{
		}

		/// <summary>
		/// Reads the fields in exactly the order Serialize writes them.
		/// </summary>
		public PKT_HS2C_REWARD_RECOMMANDER( ref PacketReader reader ) : this()
		{
		}

		public void Serialize( ref PacketWriter ar )
		{
		}
	}
}
