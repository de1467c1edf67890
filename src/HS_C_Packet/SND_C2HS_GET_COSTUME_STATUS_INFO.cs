using UnityEngine;

namespace HS_C_Packet
{
	/// <summary>
	/// Costume status request, packet ID 5506; its body holds only the task ID.
	/// </summary>
	public struct SND_C2HS_GET_COSTUME_STATUS_INFO : PelveVio.ISND
	{
		//the Packet to send
		public PKT_C2HS_GET_COSTUME_STATUS_INFO m_pkt;

		public SND_C2HS_GET_COSTUME_STATUS_INFO(uint taskId)
		{
			m_pkt = new PKT_C2HS_GET_COSTUME_STATUS_INFO(ref taskId);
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
			ushort PACKET_ID = 5506;
			
			ar.Write(TRANSCEIVE_RECEIVER);		
			
			ar.Write(PACKET_ID);		
			
			m_pkt.Serialize(ref ar);			
		}
	}
}
