using UnityEngine;

namespace HS_C_Packet
{
	/// <summary>
	/// Event list request, packet ID 5000; its body holds only the task ID.
	/// </summary>
	public struct SND_C2HS_GET_EVENT_LIST : PelveVio.ISND
	{
		//the Packet to send
		public PKT_C2HS_GET_EVENT_LIST m_pkt;

		public SND_C2HS_GET_EVENT_LIST(uint taskId)
		{
			m_pkt = new PKT_C2HS_GET_EVENT_LIST(ref taskId);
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
			ushort PACKET_ID = 5000;
			
			ar.Write(TRANSCEIVE_RECEIVER);		
			
			ar.Write(PACKET_ID);		
			
			m_pkt.Serialize(ref ar);			
		}
	}
}
