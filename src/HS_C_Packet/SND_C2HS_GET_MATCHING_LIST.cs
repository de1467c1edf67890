using UnityEngine;

namespace HS_C_Packet
{
	/// <summary>
	/// PvP opponent list request, packet ID 8503; it sends only the task ID.
	/// </summary>
	public struct SND_C2HS_GET_MATCHING_LIST : PelveVio.ISND
	{
		//the Packet to send
		public PKT_C2HS_GET_MATCHING_LIST m_pkt;

		public SND_C2HS_GET_MATCHING_LIST(uint taskId)
		{
			m_pkt = new PKT_C2HS_GET_MATCHING_LIST(ref taskId);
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
			ushort PACKET_ID = 8503;
			
			ar.Write(TRANSCEIVE_RECEIVER);		
			
			ar.Write(PACKET_ID);		
			
			m_pkt.Serialize(ref ar);			
		}
	}
}
