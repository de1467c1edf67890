using UnityEngine;

namespace HS_C_Packet
{
	/// <summary>
	/// PvP waiting room entry, packet ID 8500; its body holds only the task ID.
	/// </summary>
	public struct SND_C2HS_ENTER_PVP_WAITING_ROOM : PelveVio.ISND
	{
		//the Packet to send
		public PKT_C2HS_ENTER_PVP_WAITING_ROOM m_pkt;

		public SND_C2HS_ENTER_PVP_WAITING_ROOM(uint taskId)
		{
			m_pkt = new PKT_C2HS_ENTER_PVP_WAITING_ROOM(ref taskId);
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
			ushort PACKET_ID = 8500;
			
			ar.Write(TRANSCEIVE_RECEIVER);		
			
			ar.Write(PACKET_ID);		
			
			m_pkt.Serialize(ref ar);			
		}
	}
}
