using UnityEngine;

namespace HS_C_Packet
{
	/// <summary>
	/// Sends the flag change under packet ID 3027; unlike most requests, this one carries no task
	/// ID.
	/// </summary>
	public struct SND_C2HS_CHANGED_MOIBIOS_FLAG : PelveVio.ISND
	{
		//the Packet to send
		public PKT_C2HS_CHANGED_MOIBIOS_FLAG m_pkt;

		public SND_C2HS_CHANGED_MOIBIOS_FLAG(int flag)
		{
			m_pkt = new PKT_C2HS_CHANGED_MOIBIOS_FLAG(ref flag);
		}

		// encryption(Y/N)
		public byte IsEncrypt ()
		{ 
			return 1;
		}
	
		//Get Buffer Size
		public int GetBufferSize()
		{
			return 2048;
		}
		
		//Send Function
		public void RPC(ref PelveVio.PacketWriter ar)
		{
			// when usingTransmit and Receive Function should be executed by Server.
			ushort TRANSCEIVE_RECEIVER=0;
	
			//PacketID
			ushort PACKET_ID = 3027;
			
			ar.Write(TRANSCEIVE_RECEIVER);		
			
			ar.Write(PACKET_ID);		
			
			m_pkt.Serialize(ref ar);			
		}
	}
}
