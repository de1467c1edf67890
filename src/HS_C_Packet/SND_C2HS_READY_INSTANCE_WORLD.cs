using UnityEngine;

namespace HS_C_Packet
{
	/// <summary>
	/// Instance ready request, packet ID 8009; it sends the same instance world ID that was used to
	/// enter.
	/// </summary>
	public struct SND_C2HS_READY_INSTANCE_WORLD : PelveVio.ISND
	{
		//the Packet to send
		public PKT_C2HS_READY_INSTANCE_WORLD m_pkt;

		public SND_C2HS_READY_INSTANCE_WORLD(uint taskId,ulong instanceWorldId)
		{
			m_pkt = new PKT_C2HS_READY_INSTANCE_WORLD(ref taskId,ref instanceWorldId);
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
			ushort PACKET_ID = 8009;
			
			ar.Write(TRANSCEIVE_RECEIVER);		
			
			ar.Write(PACKET_ID);		
			
			m_pkt.Serialize(ref ar);			
		}
	}
}
