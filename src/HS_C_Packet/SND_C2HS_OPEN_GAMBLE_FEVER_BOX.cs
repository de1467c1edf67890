using UnityEngine;

namespace HS_C_Packet
{
	/// <summary>
	/// Fever box open request, packet ID 7503; it sends only the task ID.
	/// </summary>
	public struct SND_C2HS_OPEN_GAMBLE_FEVER_BOX : PelveVio.ISND
	{
		//the Packet to send
		public PKT_C2HS_OPEN_GAMBLE_FEVER_BOX m_pkt;

		public SND_C2HS_OPEN_GAMBLE_FEVER_BOX(uint taskId)
		{
			m_pkt = new PKT_C2HS_OPEN_GAMBLE_FEVER_BOX(ref taskId);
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
			ushort PACKET_ID = 7503;
			
			ar.Write(TRANSCEIVE_RECEIVER);		
			
			ar.Write(PACKET_ID);		
			
			m_pkt.Serialize(ref ar);			
		}
	}
}
